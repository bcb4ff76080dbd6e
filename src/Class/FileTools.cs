/*
 * Reads a file's length in bytes and turns a byte count into text, using steps of 1024 between
 * units.
 */
using System.IO;

namespace BravaRix.Class
{
    public class FileTools
    {
        public static long GetFileSize(string path)
        {
            return new FileInfo(path).Length;
        }

        public static string FileSizeFormat(long size)
        {
            // Each larger unit divides by 1024 and keeps two decimals, so 1536 gives 1.50 KB;
            // below 1024 the count prints whole, as in 1023 B.
            if (size < 1024)
            {
                return size + " B";
            }
            else if (size < 1024 * 1024)
            {
                return (size / 1024.0).ToString("0.00") + " KB";
            }
            else if (size < 1024 * 1024 * 1024)
            {
                return (size / 1024.0 / 1024).ToString("0.00") + " MB";
            }
            return (size / 1024.0 / 1024 / 1024).ToString("0.00") + " GB";
        }
    }
}
