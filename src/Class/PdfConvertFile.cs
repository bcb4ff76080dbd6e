/*
 * Converts the chosen page range of one listed file to a spreadsheet on a background thread that
 * the constructor starts. It reports start, then either failure or finish, to the main window,
 * naming the row by its seq. Exactly one of the failure and finish callbacks follows the start
 * callback.
 */
using Aspose.Pdf;
using BravaRix.DataModel;
using System;
using System.IO;
using System.Threading;

namespace BravaRix.Class
{
    /// <summary>
    /// 在自己的后台线程里把一个文件的页码范围转换为 Excel
    /// </summary>
    public class PdfConvertFile
    {
        private MainWindow mainWindow;
        private UserFileInfo info;
        private string outputDir;
        private string docFormat;

        public PdfConvertFile(MainWindow mainWindow, UserFileInfo info, string outputDir, string docFormat)
        {
            this.mainWindow = mainWindow;
            this.info = info;
            this.outputDir = outputDir;
            this.docFormat = docFormat;

            // As a background thread, a running conversion does not keep the process alive when
            // the program exits.
            Thread convertThread = new Thread(new ThreadStart(this.ConvertThreadFunc));
            convertThread.IsBackground = true;
            convertThread.Start();
        }

        private void ConvertThreadFunc()
        {
            this.mainWindow.CallBackUIConvertStart(this.info.seq);
            try
            {
                Document doc = new Document(this.info.filePath + "\\" + this.info.fileName);
                Document newDoc = new Document();
                // Both ends of the range are included, so first 2 and last 4 copy pages 2, 3 and 4
                // into the new document.
                for (int i = this.info.fileFirstPage; i <= this.info.fileLastPage; i++)
                {
                    newDoc.Pages.Add(doc.Pages[i]);
                }
                string name = Path.GetFileNameWithoutExtension(this.info.fileName);
                // The output is always saved in Excel format; docFormat only sets the extension of
                // the file name.
                newDoc.Save(this.outputDir + "\\" + name + "." + this.docFormat, SaveFormat.Excel);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                this.mainWindow.CallBackUIConvertFailed(this.info.seq);
                return;
            }
            this.mainWindow.CallBackUIConvertFinsh(this.info.seq);
        }
    }
}
