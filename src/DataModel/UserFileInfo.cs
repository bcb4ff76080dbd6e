/*
 * Holds one row of the file list: its seq, name, folder, size text, page count and the page range
 * to convert.
 */
namespace BravaRix.DataModel
{
    /// <summary>
    /// 文件列表的一行
    /// </summary>
    public class UserFileInfo
    {
        public int seq { get; set; }
        public string fileName { get; set; }
        public string filePath { get; set; }
        public string fileSize { get; set; }
        public int filePageCount { get; set; }
        /// <summary>
        /// fileFirstPage and fileLastPage form an inclusive range that PdfPageChooseDialog edits
        /// and PdfConvertFile copies; seq names the row in the main window callbacks.
        /// </summary>
        public int fileFirstPage { get; set; }
        public int fileLastPage { get; set; }

        public UserFileInfo(int seq, string fileName, string filePath, string fileSize, int filePageCount, int fileFirstPage, int fileLastPage)
        {
            this.seq = seq;
            this.fileName = fileName;
            this.filePath = filePath;
            this.fileSize = fileSize;
            this.filePageCount = filePageCount;
            this.fileFirstPage = fileFirstPage;
            this.fileLastPage = fileLastPage;
        }
    }
}
