/*
 * Downloads a file from the given URL into the temp folder while a progress bar tracks it, then
 * runs the file and ends the program. On an error it shows the message and only closes itself. The
 * download starts from the Loaded event, so the URL is used only once the window shows.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows;

namespace BravaRix.Views
{
    /// <summary>
    /// DownloadDialog.xaml 的交互逻辑：下载安装包到临时目录，完成后运行它并退出程序
    /// </summary>
    public partial class DownloadDialog : Window
    {
        private string url;
        private string filePath;

        public DownloadDialog(string url)
        {
            InitializeComponent();
            this.url = url;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Uri uri = new Uri(this.url);
            // The saved name is the last segment of the URL path, so a path ending in setup.exe is
            // saved as setup.exe in the temp folder.
            this.filePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(uri.LocalPath));

            WebClient client = new WebClient();
            client.DownloadProgressChanged += Client_DownloadProgressChanged;
            client.DownloadFileCompleted += Client_DownloadFileCompleted;
            client.DownloadFileAsync(uri, this.filePath);
        }

        private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.progressBar.Value = e.ProgressPercentage;
        }

        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                UserMessageBox message = new UserMessageBox("下载失败: " + e.Error.Message);
                message.Owner = this;
                message.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                message.ShowDialog();
                this.Close();
                return;
            }

            Process.Start(this.filePath);
            // Exits the whole process right after starting the downloaded file.
            Environment.Exit(Environment.ExitCode);
        }
    }
}
