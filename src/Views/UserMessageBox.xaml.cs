/*
 * Shows a message with one OK button that only closes the window, so callers get no choice back.
 */
using System.Windows;

namespace BravaRix.Views
{
    /// <summary>
    /// UserMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class UserMessageBox : Window
    {
        public UserMessageBox(string message)
        {
            InitializeComponent();
            this.messageText.Text = message;
        }

        private void Btn_OK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
