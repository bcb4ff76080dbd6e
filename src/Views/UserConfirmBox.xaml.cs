/*
 * Shows a message with OK and Cancel buttons; setting DialogResult closes the window, and
 * ShowDialog returns true for OK and false for Cancel.
 */
using System.Windows;

namespace BravaRix.Views
{
    /// <summary>
    /// UserConfirmBox.xaml 的交互逻辑
    /// </summary>
    public partial class UserConfirmBox : Window
    {
        public UserConfirmBox(string message)
        {
            InitializeComponent();
            this.messageText.Text = message;
        }

        private void Btn_OK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
