/*
 * Lets the user queue PDF files and sends each one off to conversion in the background, with only
 * one copy of the program allowed to run at a time. Files added through the open dialog or by drag
 * and drop become UserFileInfo rows that sit both in the list view and in fileList, keyed by a
 * running seq number. The Convert button copies those seq numbers into taskList. A background loop
 * moves them into busyList, at most three at a time, and builds a PdfConvertFile for each. The
 * start, finish and failed callbacks update the row icons on the UI thread, drop the task from
 * busyList and turn the button back on once both queues are empty. A second thread checks once for
 * a newer version at startup.
 */
using BravaRix.DataModel;
using BravaRix.Views;
using BravaRix.Class;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Windows.Threading;
using Aspose.Pdf;
using System.Linq;
using Image = System.Windows.Controls.Image;


namespace BravaRix
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>

    public partial class MainWindow : Window
    {
        public const string APP_NAME = "BravaRix";
        public const string APP_VERSION = "1.0.0";

        /// <summary>
        /// Next id to give an added file. It only ever goes up, so it also equals the position the
        /// next file will take in fileList.
        /// </summary>
        private int seq;
        /// <summary>
        /// Output format passed to every PdfConvertFile the task loop creates. The constructor sets
        /// it to "xls".
        /// </summary>
        public string docFormat;

        [DllImport("User32.dll")]
        static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "SwitchToThisWindow")]  // API函数
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);


        /// <summary>
        /// Every file ever added, in seq order. Entries are only appended or replaced in place, so
        /// fileList[seq] is always the file with that seq, and the task loop depends on this.
        /// </summary>
        private List<UserFileInfo> fileList = new List<UserFileInfo>();
        /// <summary>
        /// Seq numbers waiting to be converted, in the order Convert added them.
        /// </summary>
        private List<UserTask> taskList = new List<UserTask>();
        /// <summary>
        /// Tasks handed to PdfConvertFile whose finish or failed callback has not yet arrived. Its
        /// size caps work in progress at three.
        /// </summary>
        private List<UserTask> busyList = new List<UserTask>();
        /// <summary>
        /// Guards fileList, taskList and busyList, which both the UI thread and the task thread
        /// change.
        /// </summary>
        private object listLock = new object();

        public MainWindow()
        {
            // The result includes this process too, so a count above one means another copy is
            // running. This window's handle is still zero because InitializeComponent has not run,
            // so only another copy's window can match. That copy is brought to the front and this
            // process exits before building any UI.
            Process[] processes = Process.GetProcessesByName(APP_NAME);
            if (processes.Length > 1)
            {
                foreach (Process p in processes)
                {
                    if (p.MainWindowHandle != IntPtr.Zero)
                    {
                        ShowWindowAsync(p.MainWindowHandle, 5);
                        SetForegroundWindow(p.MainWindowHandle);
                        SwitchToThisWindow(p.MainWindowHandle, true);
                        Environment.Exit(Environment.ExitCode);
                    }
                }
            }

            InitializeComponent();

            // Replaces whatever the tab held with a single Pdf2ExcelType view that is given this
            // window.
            this.ConvertTypeTab.Children.Clear();
            this.ConvertTypeTab.Children.Add(new Pdf2ExcelType(this));

            seq = 0;
            docFormat = "xls";
          


            // An empty setting falls back to a BravaRix folder under the user's Documents folder.
            // The folder is created if needed and the chosen path is written back to config, so
            // later reads in the task loop always see a value.
            String outputDir = ConfigTools.GetInstance().GetValue("Config.outputDir");
            if (outputDir.Length == 0)
            {
                
                    outputDir = Environment.GetFolderPath(
               Environment.SpecialFolder.Personal);
                    outputDir += "\\" + "BravaRix";
                
            }
            if (!Directory.Exists(outputDir))
            {
                Directory.CreateDirectory(outputDir);
            }
            ConfigTools.GetInstance().SetValue("Config.outputDir", outputDir);
            this.outputDir.Text = outputDir;

            // Both threads are background threads, so they do not keep the process alive once the
            // window closes.
            Thread taskThread = new Thread(new ThreadStart(this.TaskThreadFunc));
            taskThread.IsBackground = true;
            taskThread.Start();



            Thread upgradeThread = new Thread(new ThreadStart(this.UpgradeThread));
            upgradeThread.IsBackground = true;
            upgradeThread.Start();

        }

        /// <summary>
        /// Typed delegates used with Dispatcher.Invoke to run the matching handlers on the UI
        /// thread.
        /// </summary>
        private delegate void UpdateUIWeixinLoginInfoDelegate();

        private delegate void UpdateUIPersonCenterInfoDelegate();

        private delegate void UpdateUIConvertStartDelegate(int taskID);

        private delegate void UpdateUIConvertFinshDelegate(int taskID);

        private delegate void UpdateUIConvertFailedDelegate(int taskID);

        private delegate void UpdateUIUpgradeDelegate(int force,string url);


        /// <summary>
        /// Runs on the UI thread. A force value of 1 shows a notice and then always opens the
        /// download dialog. Any other value asks first and downloads only if the user confirms.
        /// </summary>
        private void UpgradeAction(int force, string url)
        {
            
            if (force == 1)
            {
                Window owner = Window.GetWindow(this);
                UserMessageBox message = new UserMessageBox("发现新版本啦!");
                message.Owner = owner;
                message.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                message.ShowDialog();
                DownloadDialog downloaddialog = new DownloadDialog(url);
                downloaddialog.Owner = owner;
                downloaddialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                downloaddialog.ShowDialog();

            }
            else
            {
                Window owner = Window.GetWindow(this);
                UserConfirmBox confirmbox = new UserConfirmBox("发现新版本啦!");
                confirmbox.Owner = owner;
                confirmbox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                bool isConfirm = (bool)confirmbox.ShowDialog();
                if (isConfirm)
                {
                    DownloadDialog downloaddialog = new DownloadDialog(url);
                    downloaddialog.Owner = owner;
                    downloaddialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    downloaddialog.ShowDialog();
                }

            }
        }

        /// <summary>
        /// Dispatcher.Invoke is synchronous, so the upgrade thread waits here until the dialogs
        /// close.
        /// </summary>
        private void UpgradeMessageBox(int force, string url)
        {
            this.Dispatcher.Invoke(new UpdateUIUpgradeDelegate(this.UpgradeAction), new object[] { force, url });
        }

        /// <summary>
        /// Posts the app name as JSON and compares the version in the reply with APP_VERSION. Only
        /// a newer server version shows the upgrade prompt.
        /// </summary>
        private void UpgradeThread()
        {

            HttpClient client = new HttpClient();
            string url = "http://www.converter-vendor.example/v1/upgrade_check";
            string json = "{\"app_name\":\"BravaRix\"}";

            string r_body = "";
            // Post returns the HTTP status code and writes the response body into r_body.
            int r_code = client.Post(url, json, out r_body);

            System.Console.WriteLine("response: " + r_body);

            if (r_code == 404)
            {
                return;
            }
            else if (r_code == 200
                    || r_code == 403
                    || r_code == 201)
            {

                try
                {
                    // The reply must have ret equal to 0. Any missing field, bad number or
                    // malformed JSON throws, is caught below and only logged.
                    JObject jsonObj = (JObject)JsonConvert.DeserializeObject(r_body);
                    if (int.Parse(jsonObj["ret"].ToString()) == 0)
                    {
                        string app_version = jsonObj["data"]["app_version"].ToString();
                        string download_url = jsonObj["data"]["download_url"].ToString();
                        int forceupgrade = int.Parse(jsonObj["data"]["force_upgrade"].ToString());


                        string[] app_parts = app_version.Split('.');
                        int app_major = int.Parse(app_parts[0]);
                        int app_minor = int.Parse(app_parts[1]);
                        int app_patch = int.Parse(app_parts[2]);

                        string[] self_parts = APP_VERSION.Split('.');
                        int self_major = int.Parse(self_parts[0]);
                        int self_minor = int.Parse(self_parts[1]);
                        int self_patch = int.Parse(self_parts[2]);

                        // Compares major, then minor, then patch. For example, a server version of
                        // 1.2.0 against 1.0.0 has equal majors and minor 2 > 0, so the prompt is
                        // shown. A server version of 1.0.0 or 0.9.9 shows nothing.
                        if (app_major > self_major)
                        {
                            UpgradeMessageBox(forceupgrade, download_url);
                        }
                        else if (app_major == self_major)
                        {
                            if (app_minor > self_minor)
                            {
                                UpgradeMessageBox(forceupgrade, download_url);
                            }
                            else if (app_minor == self_minor)
                            {
                                if (app_patch > self_patch)
                                {
                                    UpgradeMessageBox(forceupgrade, download_url);
                                }
                            }
                        }


                    }
                    else
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                    return;
                }

            }
            else
            {
                return;
            }



            return;
        }

        private void Btn_Minimized_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void Btn_Closed_Click(object sender, RoutedEventArgs e)
        {
            // Environment.Exit ends the whole process even if other windows are still open.
            this.Close();
            Environment.Exit(Environment.ExitCode);
        }

        /// <summary>
        /// DragMove is only allowed while the left button is down. Marking the event handled keeps
        /// it from bubbling further.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
            e.Handled = true;
        }

        private void Btn_Home_Site_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.converter-vendor.example");
        }


        /// <summary>
        /// Polls once a second while nothing is queued or three tasks are already busy. Otherwise
        /// it takes the oldest queued seq, moves it into busyList, and starts a PdfConvertFile for
        /// the matching file and the current output folder.
        /// </summary>
        public void TaskThreadFunc()
        {
            while (true)
            {

                if (this.taskList.Count == 0 || this.busyList.Count >= 3)
                {
                    Thread.Sleep(1000);
                    continue;
                }

                lock (this.listLock)
                {
                    // The task is added to busyList before it leaves taskList. Under the lock this
                    // means no other thread can ever see the task in neither list.
                    UserTask task = this.taskList.First();
                    this.busyList.Add(task);

                    for (int i = 0; i < taskList.Count; i++)
                    {
                        if (task.taskID == taskList[i].taskID)
                        {
                            taskList.RemoveAt(i);
                            System.Console.WriteLine("taskList size: " + taskList.Count.ToString());
                            break;
                        }
                    }

                    // Indexing by taskID works because taskID is the file's seq, and fileList
                    // positions equal seq.
                    UserFileInfo info = this.fileList[task.taskID];
                    string outputDir = ConfigTools.GetInstance().GetValue("Config.outputDir");
                    new PdfConvertFile(this, info,outputDir, docFormat);
                }
            }

        }

        /// <summary>
        /// Searches depth first. Children that are not T are searched recursively, but a T whose
        /// name does not match is not descended into. An empty name returns the first T found, and
        /// a null parent returns null.
        /// </summary>
        public static T FindChildByName<T>(DependencyObject parent, string childName)
            where T : DependencyObject
        {

            if (parent == null) return null;

            T foundChild = null;


            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                if (!(child is T))
                {
                    foundChild = FindChildByName<T>(child, childName);

                    if (foundChild != null)
                        break;

                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    // If the child's name is set for search
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        // if the child's name is of the request name
                        foundChild = (T)child;
                        break;
                    }
                }
                else
                {
                    foundChild = (T)child;
                    break;
                }
            }

            return foundChild;
        }


        /// <summary>
        /// Returns the first ChildType in depth-first order, checking each child before its own
        /// children, or null if there is none.
        /// </summary>
        private ChildType FindVisualChild<ChildType> (DependencyObject obj) where ChildType : DependencyObject {  

            
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++) {  
                
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);  
                
                if (child != null && child is ChildType) {  
                    return child as ChildType;  
                } else {  
                    
                    ChildType childOfChild = FindVisualChild<ChildType>(child);  
                    
                    if (childOfChild != null) {  
                        return childOfChild;  
                    }  
                }  
            }  

            return null;  
        }

        /// <summary>
        /// Dispatcher.Invoke runs the update on the UI thread and blocks the caller until it
        /// finishes, so these three can be called from any thread.
        /// </summary>
        public void CallBackUIConvertStart(int taskID )
        {
            System.Console.WriteLine(taskID);
            this.Dispatcher.Invoke(new UpdateUIConvertStartDelegate(this.UpdateUIConvertStartAction), new object[] { taskID });
        }

        public void CallBackUIConvertFinsh(int taskID)
        {
            System.Console.WriteLine(taskID);
            this.Dispatcher.Invoke(new UpdateUIConvertFinshDelegate(this.UpdateUIConvertFinshAction), new object[] { taskID });
        }

        public void CallBackUIConvertFailed(int taskID)
        {
            System.Console.WriteLine(taskID);
            this.Dispatcher.Invoke(new UpdateUIConvertFailedDelegate(this.UpdateUIConvertFailedAction), new object[] { taskID });
        }

        /// <summary>
        /// Finds the row whose seq equals taskID and shows only the in-progress icon. If no row
        /// matches, for example after it was removed, nothing happens.
        /// </summary>
        public void UpdateUIConvertStartAction(int taskID)
        {
            UserFileInfo info = null;
            bool has_find = false;
            for (int i = 0; i < this.listView.Items.Count; i++)
            {
                info = (UserFileInfo)this.listView.Items[i];
                if (taskID == info.seq)
                {
                    has_find = true;
                    break;
                }
            }

            if (has_find)
            { 
                // ContainerFromItem returns null when no container exists for the row.
                // FindChildByName then returns null too, so the container check below also
                // protects the three images.
                ListViewItem container = this.listView.ItemContainerGenerator.ContainerFromItem(info) as ListViewItem;
                Image img = FindChildByName<Image>(container, "ConvertStatus");
                Image img_success = FindChildByName<Image>(container, "ConvertStatusSuccess");
                Image img_failed = FindChildByName<Image>(container, "ConvertStatusFailed");


                if (container != null)
                {
                    img_success.Visibility = Visibility.Hidden;
                    img_failed.Visibility = Visibility.Hidden;
                    img.Visibility = Visibility.Visible;
                }
            }
        }


        /// <summary>
        /// Shows only the success icon and removes the task from busyList, which frees a slot for
        /// the task loop. The Convert button comes back only when nothing is queued or busy.
        /// </summary>
        public void UpdateUIConvertFinshAction(int taskID)
        {
            UserFileInfo info = null;
            bool has_find = false;
            for (int i = 0; i < this.listView.Items.Count; i++)
            {
                info = (UserFileInfo)this.listView.Items[i];
                if (taskID == info.seq)
                {
                    has_find = true;
                    break;
                }
            }

            if (has_find)
            {
                ListViewItem container = this.listView.ItemContainerGenerator.ContainerFromItem(info) as ListViewItem;
                Image img = FindChildByName<Image>(container, "ConvertStatus");
                Image img_success = FindChildByName<Image>(container, "ConvertStatusSuccess");
                Image img_failed = FindChildByName<Image>(container, "ConvertStatusFailed");


                if (container != null)
                {
                    img.Visibility = Visibility.Hidden;
                    img_failed.Visibility = Visibility.Hidden;
                    img_success.Visibility = Visibility.Visible;
                }

                lock (this.listLock)
                {
                    for (int i = 0; i < this.busyList.Count; i++)
                    {
                        if (taskID == this.busyList[i].taskID)
                        {
                            this.busyList.RemoveAt(i);
                            break;
                        }
                    }
                }
                System.Console.WriteLine("busyList size: " + this.busyList.Count.ToString());

            }

            if (this.taskList.Count == 0 && this.busyList.Count == 0)
            {
               this.ConvertBtn.IsEnabled = true;
            }
    

        }



        /// <summary>
        /// Same flow as the finish handler, but it shows the failed icon. A failure still frees the
        /// busy slot.
        /// </summary>
        public void UpdateUIConvertFailedAction(int taskID)
        {
            UserFileInfo info = null;
            bool has_find = false;
            for (int i = 0; i < this.listView.Items.Count; i++)
            {
                info = (UserFileInfo)this.listView.Items[i];
                if (taskID == info.seq)
                {
                    has_find = true;
                    break;
                }
            }

            if (has_find)
            {
                ListViewItem container = this.listView.ItemContainerGenerator.ContainerFromItem(info) as ListViewItem;
                Image img = FindChildByName<Image>(container, "ConvertStatus");
                Image img_success = FindChildByName<Image>(container, "ConvertStatusSuccess");
                Image img_failed = FindChildByName<Image>(container, "ConvertStatusFailed");


                if (container != null)
                {
                    img.Visibility = Visibility.Hidden;
                    img_success.Visibility = Visibility.Hidden;
                    img_failed.Visibility = Visibility.Visible;
                }

                lock (this.listLock)
                {
                    for (int i = 0; i < this.busyList.Count; i++)
                    {
                        if (taskID == this.busyList[i].taskID)
                        {
                            this.busyList.RemoveAt(i);
                            break;
                        }
                    }
                }
                System.Console.WriteLine("busyList size: " + this.busyList.Count.ToString());

            }
            if (this.taskList.Count == 0 && this.busyList.Count == 0)
            {
                this.ConvertBtn.IsEnabled = true;
            }
              
        }

        private void Drop_file_event(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The chosen folder is created if it does not exist and saved to config. The task loop
        /// reads that config value, so the choice applies to tasks started after this point.
        /// </summary>
        private void Choose_Folder_Click(object sender, RoutedEventArgs e)
        {

            CommonOpenFileDialog dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;

            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {


                this.outputDir.Text = dialog.FileName;

                if (!Directory.Exists(dialog.FileName))
                {
                    Directory.CreateDirectory(dialog.FileName);
                }
                ConfigTools.GetInstance().SetValue("Config.outputDir", dialog.FileName);



            }
        }


        private void Open_Folder_Click(object sender, RoutedEventArgs e)
        {

            //直接用系统外壳的explorer打开此文件  
            if (Directory.Exists(outputDir.Text))
            {
                Process.Start(outputDir.Text);
            }


        }

        /// <summary>
        /// Each selected file gets the current seq, a page count read by opening it as an Aspose
        /// Document, and a default range from page 1 to the last page. It is then added to the view
        /// and to fileList before seq advances.
        /// </summary>
        private void Add_PDF_File_Click (object sender, RoutedEventArgs e)
        {

            
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
            fileDialog.Filter = "支持文件|*.pdf"; //设置要选择的文件的类型
            fileDialog.Multiselect = true;   //允许选择多个文件
            fileDialog.AddExtension = true;  //允许用户不带扩展名输入时，自动追加扩展名
            fileDialog.DereferenceLinks = true; //允许返回.lnk的目标文件


            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                String[] filesPath = fileDialog.FileNames;

                if (filesPath.Length == 0)
                {
                    return;
                }

                for (int i = 0; i < filesPath.Length; i++)
                {
                    //文件名，带后缀的
                    int index = filesPath[i].LastIndexOf('\\');
                    string filename = filesPath[i].Substring(index + 1);
                    string filepath = filesPath[i].Substring(0, index);

                    Document doc = new Document(filesPath[i]);
                    int pageCount = doc.Pages.Count();

                    string filesize = FileTools.FileSizeFormat(FileTools.GetFileSize(filesPath[i]));

                    int pageFirst = 1;
                    int pageEnd = pageCount;

                   

                    UserFileInfo info = new UserFileInfo(this.seq, filename, filepath, filesize, pageCount, pageFirst, pageEnd);
                    this.listView.Items.Add(info);
                    lock (this.listLock)
                    {
                        this.fileList.Add(info);
                    }
                    this.seq++;

                  

                }


                this.DropArea.Visibility = Visibility.Collapsed;
                this.DataListView.Visibility = Visibility.Visible;
            }
            
            
        }

        /// <summary>
        /// The dialog returns an edited UserFileInfo. The item with the same seq is replaced in
        /// both the view and fileList, so the task loop reads the new page range. Refresh redraws
        /// the rows.
        /// </summary>
        private void Choose_PDF_Page_Click(object sender, RoutedEventArgs e)
        {
            Window owner = Window.GetWindow(this);
            var btn = sender as Button;
            UserFileInfo fileInfo = btn.DataContext as UserFileInfo;
          
            PdfPageChooseDialog dialog = new PdfPageChooseDialog(fileInfo);
            dialog.Owner = owner;
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            bool re = (bool)dialog.ShowDialog();

            if (re)
            {
                fileInfo = dialog.fileInfo;
                for (int i = 0; i < this.listView.Items.Count; i++)
                {

                    UserFileInfo info = (this.listView.Items[i] as UserFileInfo);
                    if (fileInfo.seq == info.seq)
                    {

                        this.listView.Items[i] = fileInfo;
                        break;
                    }
                }

                lock (this.listLock)
                {
                    for (int i = 0; i < this.fileList.Count; i++)
                    {

                        UserFileInfo info = this.fileList[i];
                        if (fileInfo.seq == info.seq)
                        {

                            this.fileList[i] = fileInfo;
                            break;
                        }
                    }
                }

                this.listView.Items.Refresh();
   
            }
        }

        private void Open_Dir_PDF_File_Click(object sender, RoutedEventArgs e)
        {

            //直接用系统外壳的explorer打开此文件  
            if (Directory.Exists(outputDir.Text))
            {
                Process.Start(outputDir.Text);
            }
        }

        /// <summary>
        /// Removal is refused while anything is queued or busy. Only the view item is removed and
        /// fileList keeps its entry, so fileList positions still match seq.
        /// </summary>
        private void Remove_PDF_File_Click(object sender, RoutedEventArgs e)
        {
            if (this.taskList.Count == 0 && this.busyList.Count == 0)
            {
                var btn = sender as Button;
                UserFileInfo info = btn.DataContext as UserFileInfo;

                this.listView.Items.Remove(info);

                if (this.listView.Items.IsEmpty)
                {
                    this.DataListView.Visibility = Visibility.Collapsed;
                    this.DropArea.Visibility = Visibility.Visible;
                }
            }
            else
            {
                Window owner = Window.GetWindow(this);
                UserMessageBox message = new UserMessageBox("当前有任务正在处理!");
                message.Owner = owner;
                message.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                message.ShowDialog();
            }
           
        }

        /// <summary>
        /// Clears only the view, and only when no work is pending. The seq counter and fileList
        /// keep growing.
        /// </summary>
        private void Clear_PDF_File_Click(object sender, RoutedEventArgs e)
        {
            if (this.taskList.Count == 0 && this.busyList.Count == 0)
            {
                this.listView.Items.Clear();
                this.DataListView.Visibility = Visibility.Collapsed;
                this.DropArea.Visibility = Visibility.Visible;
            }
            else
            {
                Window owner = Window.GetWindow(this);
                UserMessageBox message = new UserMessageBox("当前有任务正在处理!");
                message.Owner = owner;
                message.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                message.ShowDialog();
            }
        }

        /// <summary>
        /// Disables the button and queues every listed file's seq that is not already waiting in
        /// taskList. A seq already in busyList is not checked, so it can be queued again.
        /// </summary>
        private void PDF_Convert_Click(object sender, RoutedEventArgs e)
        {
            if (this.listView.Items.Count == 0)
            {
                Window owner = Window.GetWindow(this);
                UserMessageBox message = new UserMessageBox("请先添加文件!");
                message.Owner = owner;
                message.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                message.ShowDialog();

                return;
            }
            else if (this.listView.Items.Count > 0)
            {
                this.ConvertBtn.IsEnabled = false;

                lock (this.listLock)
                {
                    for (int i = 0; i < this.listView.Items.Count; i++)
                    {
                        UserFileInfo info = (UserFileInfo)this.listView.Items[i];

                        bool exist = false;
                        UserTask task = new UserTask();
                        task.taskID = info.seq;

                        for (int j = 0; j < this.taskList.Count; j++)
                        {
                            if (this.taskList[j].taskID == task.taskID)
                            {
                                exist = true;
                                break;
                            }
                        }

                        if (exist == false)
                        {
                            this.taskList.Add(task);
                        }

                    }
                }
               
            }
           
        }
        /// <summary>
        /// Checks each dropped path's extension without regard to case, so a.PDF is accepted. A
        /// name with no dot makes LastIndexOf return -1, so the whole name is compared and is
        /// skipped unless it is exactly "pdf". The list becomes visible only if at least one PDF
        /// was added.
        /// </summary>
        private void Button_Drop(object sender, DragEventArgs e)
        {

            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            int validNum = 0;
            foreach (string file in files)
            {
                //文件名，带后缀的
                int index = file.LastIndexOf('\\');
                string filename = file.Substring(index + 1);
                string filepath = file.Substring(0, index);

                index = filename.LastIndexOf('.');
                string filetype = filename.Substring(index + 1);

                if (filetype.ToLower() == "pdf")
                {
                    validNum++;
                    Document doc = new Document(file);
                    int pageCount = doc.Pages.Count();

                    string filesize = FileTools.FileSizeFormat(FileTools.GetFileSize(file));

                    int pageFirst = 1;
                    int pageEnd = pageCount;

                    UserFileInfo info = new UserFileInfo(this.seq, filename, filepath, filesize, pageCount,pageFirst,pageEnd);
                    this.listView.Items.Add(info);
                    lock (this.listLock)
                    {
                        this.fileList.Add(info);
                    }
             

                    this.seq++;
                }
                else
                {
                    continue;
                }


            }
            if (validNum > 0)
            {
                this.DropArea.Visibility = Visibility.Collapsed;
                this.DataListView.Visibility = Visibility.Visible;
            }

        }

       
    }

    
}
