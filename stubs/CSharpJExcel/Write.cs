// Stand-in for CSharpJExcel (not the real library): the writable workbook, sheet, cells and cell
// format that GetSpec uses, kept in an NPOI HSSF workbook and saved as a .xls file.
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using CSharpJExcel.Jxl.Format;

namespace CSharpJExcel.Jxl.Write
{
    /// <summary>A workbook that write() saves to its file.</summary>
    public class WritableWorkbook
    {
        readonly FileInfo file;
        internal readonly HSSFWorkbook book;
        internal readonly Dictionary<WritableCellFormat, ICellStyle> styles = new Dictionary<WritableCellFormat, ICellStyle>();

        internal WritableWorkbook(FileInfo file, HSSFWorkbook book)
        {
            this.file = file;
            this.book = book;
        }

        /// <summary>Creates a sheet with the name at the index.</summary>
        public WritableSheet createSheet(string name, int index)
        {
            book.CreateSheet(name);
            book.SetSheetOrder(name, index);
            return getSheet(index);
        }

        public WritableSheet getSheet(int index) => new WritableSheet(this, book.GetSheetAt(index));

        public void write()
        {
            using (FileStream stream = new FileStream(file.FullName, FileMode.Create, FileAccess.Write)) book.Write(stream);
        }

        public void close() => book.Close();
    }

    public class WritableSheet
    {
        readonly WritableWorkbook workbook;
        readonly ISheet sheet;

        internal WritableSheet(WritableWorkbook workbook, ISheet sheet)
        {
            this.workbook = workbook;
            this.sheet = sheet;
        }

        /// <summary>Writes the cell at its column and row, replacing what was there.</summary>
        public void addCell(WritableCell cell)
        {
            ICell target = (sheet.GetRow(cell.row) ?? sheet.CreateRow(cell.row)).GetCell(cell.column, MissingCellPolicy.CREATE_NULL_AS_BLANK);
            cell.SetValue(target);
            if (cell.format != null)
            {
                if (!workbook.styles.TryGetValue(cell.format, out ICellStyle style))
                    workbook.styles[cell.format] = style = cell.format.Style(workbook.book);
                target.CellStyle = style;
            }
        }

        public Cell getCell(int column, int row) => new Cell(sheet.GetRow(row)?.GetCell(column));

        public CellView getColumnView(int column) => new CellView();

        /// <summary>An autosized view fits the column to its contents.</summary>
        public void setColumnView(int column, CellView view)
        {
            if (view.autosize) sheet.AutoSizeColumn(column);
        }
    }

    public class WritableCellFormat
    {
        BorderLineStyle? border;
        bool shrinkToFit;
        Colour background;

        public void setBorder(Border border, BorderLineStyle style) { this.border = style; }

        public void setShrinkToFit(bool shrink) { shrinkToFit = shrink; }

        public void setBackground(Colour colour) { background = colour; }

        internal ICellStyle Style(IWorkbook book)
        {
            ICellStyle style = book.CreateCellStyle();
            if (border != null)
                style.BorderTop = style.BorderBottom = style.BorderLeft = style.BorderRight = (BorderStyle)border.Value;
            style.ShrinkToFit = shrinkToFit;
            if (background != null)
            {
                style.FillForegroundColor = background.index;
                style.FillPattern = FillPattern.SolidForeground;
            }
            return style;
        }
    }

    /// <summary>A cell to write: its column, row and format.</summary>
    public abstract class WritableCell
    {
        internal readonly int column, row;
        internal readonly WritableCellFormat format;

        protected WritableCell(int column, int row, WritableCellFormat format)
        {
            this.column = column;
            this.row = row;
            this.format = format;
        }

        internal abstract void SetValue(ICell cell);
    }

    /// <summary>A text cell.</summary>
    public class Label : WritableCell
    {
        readonly string text;

        public Label(int column, int row, string text, WritableCellFormat format) : base(column, row, format) { this.text = text; }

        internal override void SetValue(ICell cell) => cell.SetCellValue(text);
    }

    /// <summary>A number cell.</summary>
    public class Number : WritableCell
    {
        readonly double value;

        public Number(int column, int row, double value, WritableCellFormat format) : base(column, row, format) { this.value = value; }

        internal override void SetValue(ICell cell) => cell.SetCellValue(value);
    }
}

namespace CSharpJExcel.Jxl.Write.Biff
{
    /// <summary>The file format that write() saves: Excel 97-2003 (BIFF8), as NPOI's HSSF writes it.</summary>
    static class Biff8 { }
}
