/*
 * Edits the page range of one file list row. It shows the row's name and page count, checks the
 * typed first and last page, and writes them back into the same UserFileInfo only when they are
 * valid.
 */
using BravaRix.DataModel;
using System.Windows;

namespace BravaRix.Views
{
    /// <summary>
    /// PdfPageChooseDialog.xaml 的交互逻辑
    /// </summary>
    public partial class PdfPageChooseDialog : Window
    {
        public UserFileInfo fileInfo;

        public PdfPageChooseDialog(UserFileInfo fileInfo)
        {
            InitializeComponent();
            this.fileInfo = fileInfo;
            this.fileName.Text = fileInfo.fileName;
            this.pageCount.Text = "共 " + fileInfo.filePageCount + " 页";
            this.firstPage.Text = fileInfo.fileFirstPage.ToString();
            this.lastPage.Text = fileInfo.fileLastPage.ToString();
        }

        private void Btn_OK_Click(object sender, RoutedEventArgs e)
        {
            int first, last;
            string error = null;
            if (!int.TryParse(this.firstPage.Text, out first) || !int.TryParse(this.lastPage.Text, out last))
            {
                error = "页码必须是整数!";
            }
            else if (first < 1 || first > last || last > this.fileInfo.filePageCount)
            {
                error = "页码范围应为 1 - " + this.fileInfo.filePageCount + "，且起始页不大于结束页!";
            }
            else
            {
                this.fileInfo.fileFirstPage = first;
                this.fileInfo.fileLastPage = last;
                // Setting DialogResult closes the dialog and makes ShowDialog return true; after
                // an error the dialog stays open once the message is closed.
                this.DialogResult = true;
                return;
            }

            UserMessageBox message = new UserMessageBox(error);
            message.Owner = this;
            message.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            message.ShowDialog();
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
