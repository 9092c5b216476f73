// Stand-in for CSharpJExcel (not the real library): the workbook, cell and column view members
// that GetSpec calls, over an NPOI HSSF workbook read from or written to a .xls file.
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using CSharpJExcel.Jxl.Write;

namespace CSharpJExcel.Jxl
{
    /// <summary>A workbook read from a file.</summary>
    public class Workbook
    {
        internal readonly HSSFWorkbook book;

        internal Workbook(HSSFWorkbook book) { this.book = book; }

        public static Workbook getWorkbook(FileInfo file)
        {
            using (FileStream stream = file.OpenRead()) return new Workbook(new HSSFWorkbook(stream));
        }

        /// <summary>A new, empty workbook that write() saves to the file.</summary>
        public static WritableWorkbook createWorkbook(FileInfo file) => new WritableWorkbook(file, new HSSFWorkbook());

        /// <summary>A workbook to be saved to the file, starting as a copy of the one read.</summary>
        public static WritableWorkbook createWorkbook(FileInfo file, Workbook copy)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                copy.book.Write(stream, true);
                stream.Position = 0;
                return new WritableWorkbook(file, new HSSFWorkbook(stream));
            }
        }

        public void close() => book.Close();
    }

    /// <summary>A cell of a sheet; an empty one where nothing was written.</summary>
    public class Cell
    {
        readonly ICell cell;

        internal Cell(ICell cell) { this.cell = cell; }

        /// <summary>The cell's text as Excel shows it.</summary>
        public string getContents() => cell == null ? "" : new DataFormatter().FormatCellValue(cell);
    }

    /// <summary>The view of a column.</summary>
    public class CellView
    {
        internal bool autosize;

        public void setAutosize(bool autosize) { this.autosize = autosize; }
    }
}
