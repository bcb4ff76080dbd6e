// Stand-in for Aspose.Pdf's Document, which no registry here serves: only the members that BravaRix calls.
// PdfPig reads the pages and their words; NPOI writes the workbook, one sheet a page, a row a line, a cell a word.
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.IO;
using System.Linq;
using UglyToad.PdfPig;

namespace Aspose.Pdf
{
    public enum SaveFormat
    {
        Excel
    }

    public class Document
    {
        public PageCollection Pages { get; } = new PageCollection();

        public Document()
        {
        }

        public Document(string path)
        {
            using (PdfDocument pdf = PdfDocument.Open(path))
            {
                foreach (UglyToad.PdfPig.Content.Page page in pdf.GetPages())
                {
                    //同一基线上的词为一行，自上而下；行内自左而右
                    Pages.Add(new Page(page.GetWords()
                        .GroupBy(w => Math.Round(w.Letters[0].StartBaseLine.Y))
                        .OrderByDescending(g => g.Key)
                        .Select(g => g.OrderBy(w => w.BoundingBox.Left).Select(w => w.Text).ToArray())
                        .ToList()));
                }
            }
        }

        public void Save(string path, SaveFormat format)
        {
            IWorkbook book = path.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase)
                ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            int n = 0;
            foreach (Page page in Pages)
            {
                ISheet sheet = book.CreateSheet("Page" + (++n));
                for (int r = 0; r < page.Lines.Count; r++)
                {
                    IRow row = sheet.CreateRow(r);
                    for (int c = 0; c < page.Lines[r].Length; c++)
                    {
                        row.CreateCell(c).SetCellValue(page.Lines[r][c]);
                    }
                }
            }
            using (FileStream stream = File.Create(path))
            {
                book.Write(stream);
            }
        }
    }
}
