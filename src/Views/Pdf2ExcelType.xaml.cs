/*
 * Lets the user pick the output format with radio buttons and stores the choice on the main
 * window.
 */
using System.Windows;
using System.Windows.Controls;

namespace BravaRix.Views
{
    /// <summary>
    /// Pdf2ExcelType.xaml 的交互逻辑：选择的输出格式写入 MainWindow.docFormat
    /// </summary>
    public partial class Pdf2ExcelType : UserControl
    {
        private MainWindow mainWindow;

        public Pdf2ExcelType(MainWindow mainWindow)
        {
            this.mainWindow = mainWindow;
            InitializeComponent();
        }

        private void Format_Checked(object sender, RoutedEventArgs e)
        {
            // The button's Content text is stored as it is, so the label set in the XAML becomes
            // the format string.
            this.mainWindow.docFormat = (sender as RadioButton).Content.ToString();
        }
    }
}
