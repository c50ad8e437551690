/*
 * Stand-in for Syncfusion.XlsIO (not served): the members that CadIOPdf's Cutlist2Excel calls,
 * handing the work on to ClosedXML. A range is an address on its sheet, as in Excel: after rows
 * are deleted it names the cells that moved into that place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ClosedXML.Excel;
using Syncfusion.XlsIO.Implementation;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// Only two members in this stub; Syncfusion's enum lists the whole Excel palette.
    /// </summary>
    public enum ExcelKnownColors
    {
        None = 0,
        White = 9
    }

    public class ExcelEngine : IDisposable
    {
        public ExcelEngine()
        {
            Excel = new ApplicationImpl();
        }

        public IApplication Excel { get; private set; }

        /// <summary>
        /// Closes the workbooks that the engine opened.
        /// </summary>
        public void Dispose()
        {
            ((ApplicationImpl)Excel).Dispose();
        }
    }

    public interface IApplication
    {
        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        /// <summary>
        /// Opens the workbook that the stream holds; Save writes it back into that stream, which must still be open.
        /// </summary>
        IWorkbook Open(Stream stream);
    }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }

        void Save();
    }

    public interface IWorksheets
    {
        /// <summary>
        /// The sheet of that name, or null.
        /// </summary>
        IWorksheet this[string name] { get; }
    }

    public interface IWorksheet
    {
        IRanges Range { get; }
        INames Names { get; }
        IRange UsedRange { get; }

        void DeleteRow(int index);
        void DeleteRow(int index, int count);
        void Activate();
    }

    public interface IRanges
    {
        /// <summary>
        /// The range that a name of the sheet, else of the workbook, points at; null when none.
        /// </summary>
        IRange this[string name] { get; }
        IRange this[int row, int column] { get; }
        IRange this[int row, int column, int lastRow, int lastColumn] { get; }
    }

    public interface INames
    {
        bool Contains(string name);

        /// <summary>
        /// Names the range; a name already there moves to it.
        /// </summary>
        void Add(string name, IRange range);
    }

    public interface IRange : IEnumerable<IRange>
    {
        /// <summary>
        /// The first cell's text as shown, or null when it is blank.
        /// </summary>
        string Text { get; set; }
        /// <summary>
        /// Write-only in this stub; Syncfusion's IRange.Number can also be read.
        /// </summary>
        double Number { set; }
        string NumberFormat { get; set; }
        IStyle CellStyle { get; set; }
        double RowHeight { get; set; }
        int Row { get; }
        int Column { get; }
        int LastRow { get; }
        IRange[] Rows { get; }

        void AutofitColumns();
    }

    public interface IStyle
    {
        Color Color { get; set; }
        ExcelKnownColors ColorIndex { get; set; }
        IFont Font { get; }
    }

    public interface IFont
    {
        /// <summary>
        /// Both are write-only in this stub; Syncfusion's IFont also lets them be read.
        /// </summary>
        bool Bold { set; }
        string FontName { set; }
    }
}

namespace Syncfusion.XlsIO.Implementation
{
    internal class ApplicationImpl : IApplication, IWorkbooks, IDisposable
    {
        private readonly List<XLWorkbook> opened = new List<XLWorkbook>();

        public IWorkbooks Workbooks
        {
            get { return this; }
        }

        public IWorkbook Open(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            XLWorkbook workbook = new XLWorkbook(copy);
            opened.Add(workbook);
            return new WorkbookImpl(workbook, stream);
        }

        public void Dispose()
        {
            opened.ForEach(workbook => workbook.Dispose());
            opened.Clear();
        }
    }

    internal class WorkbookImpl : IWorkbook, IWorksheets
    {
        private readonly XLWorkbook workbook;
        private readonly Stream stream;

        public WorkbookImpl(XLWorkbook workbook, Stream stream)
        {
            this.workbook = workbook;
            this.stream = stream;
        }

        public IWorksheets Worksheets
        {
            get { return this; }
        }

        public IWorksheet this[string name]
        {
            get
            {
                IXLWorksheet sheet;
                return workbook.Worksheets.TryGetWorksheet(name, out sheet) ? new WorksheetImpl(sheet) : null;
            }
        }

        public void Save()
        {
            stream.SetLength(0);
            workbook.SaveAs(stream);
            stream.Flush();
        }
    }

    internal class WorksheetImpl : IWorksheet, IRanges, INames
    {
        private readonly IXLWorksheet sheet;

        public WorksheetImpl(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public IRanges Range
        {
            get { return this; }
        }

        public INames Names
        {
            get { return this; }
        }

        public IRange UsedRange
        {
            get { return new RangeImpl(sheet, sheet.RangeUsed().RangeAddress); }
        }

        public IRange this[string name]
        {
            get
            {
                IXLDefinedName defined;
                if (!sheet.DefinedNames.TryGetValue(name, out defined) && !sheet.Workbook.DefinedNames.TryGetValue(name, out defined))
                {
                    return null;
                }
                foreach (IXLRange range in defined.Ranges)
                {
                    return new RangeImpl(range.Worksheet, range.RangeAddress);
                }
                return null;
            }
        }

        public IRange this[int row, int column]
        {
            get { return this[row, column, row, column]; }
        }

        public IRange this[int row, int column, int lastRow, int lastColumn]
        {
            get { return new RangeImpl(sheet, sheet.Range(row, column, lastRow, lastColumn).RangeAddress); }
        }

        public bool Contains(string name)
        {
            return sheet.DefinedNames.Contains(name);
        }

        public void Add(string name, IRange range)
        {
            if (sheet.DefinedNames.Contains(name))
            {
                sheet.DefinedNames.Delete(name);
            }
            sheet.DefinedNames.Add(name, ((RangeImpl)range).Cells);
        }

        public void DeleteRow(int index)
        {
            DeleteRow(index, 1);
        }

        public void DeleteRow(int index, int count)
        {
            sheet.Rows(index, index + count - 1).Delete();
        }

        public void Activate()
        {
            sheet.SetTabActive();
        }
    }

    internal class RangeImpl : IRange, IStyle, IFont
    {
        /// <summary>
        /// The codes of the built-in number formats, which a file gives by id alone (ECMA-376 Part 1, 18.8.30).
        /// </summary>
        private static readonly Dictionary<int, string> BuiltInNumberFormats = new Dictionary<int, string>
        {
            { 0, "General" }, { 1, "0" }, { 2, "0.00" }, { 3, "#,##0" }, { 4, "#,##0.00" },
            { 9, "0%" }, { 10, "0.00%" }, { 11, "0.00E+00" }, { 12, "# ?/?" }, { 13, "# ??/??" },
            { 14, "mm-dd-yy" }, { 15, "d-mmm-yy" }, { 16, "d-mmm" }, { 17, "mmm-yy" }, { 18, "h:mm AM/PM" },
            { 19, "h:mm:ss AM/PM" }, { 20, "h:mm" }, { 21, "h:mm:ss" }, { 22, "m/d/yy h:mm" },
            { 37, "#,##0 ;(#,##0)" }, { 38, "#,##0 ;[Red](#,##0)" }, { 39, "#,##0.00;(#,##0.00)" }, { 40, "#,##0.00;[Red](#,##0.00)" },
            { 45, "mm:ss" }, { 46, "[h]:mm:ss" }, { 47, "mmss.0" }, { 48, "##0.0E+0" }, { 49, "@" }
        };

        private readonly IXLWorksheet sheet;
        private readonly int row;
        private readonly int column;
        private readonly int lastRow;
        private readonly int lastColumn;

        public RangeImpl(IXLWorksheet sheet, IXLRangeAddress address)
        {
            this.sheet = sheet;
            row = address.FirstAddress.RowNumber;
            column = address.FirstAddress.ColumnNumber;
            lastRow = address.LastAddress.RowNumber;
            lastColumn = address.LastAddress.ColumnNumber;
        }

        internal IXLRange Cells
        {
            get { return sheet.Range(row, column, lastRow, lastColumn); }
        }

        private IXLCell First
        {
            get { return sheet.Cell(row, column); }
        }

        public string Text
        {
            get { return First.IsEmpty() ? null : First.GetFormattedString(); }
            set { Cells.Value = value; }
        }

        public double Number
        {
            set { Cells.Value = value; }
        }

        public string NumberFormat
        {
            get
            {
                IXLNumberFormat format = First.Style.NumberFormat;
                string code;
                return format.Format.Length == 0 && BuiltInNumberFormats.TryGetValue(format.NumberFormatId, out code) ? code : format.Format;
            }
            set { Cells.Style.NumberFormat.Format = value; }
        }

        public IStyle CellStyle
        {
            get { return this; }
            set { Cells.Style = ((RangeImpl)value).First.Style; }
        }

        public double RowHeight
        {
            get { return sheet.Row(row).Height; }
            set { sheet.Rows(row, lastRow).Height = value; }
        }

        public int Row
        {
            get { return row; }
        }

        public int Column
        {
            get { return column; }
        }

        public int LastRow
        {
            get { return lastRow; }
        }

        public IRange[] Rows
        {
            get
            {
                IRange[] rows = new IRange[lastRow - row + 1];
                for (int i = 0; i < rows.Length; i++)
                {
                    rows[i] = new RangeImpl(sheet, sheet.Range(row + i, column, row + i, lastColumn).RangeAddress);
                }
                return rows;
            }
        }

        public void AutofitColumns()
        {
            sheet.Columns(column, lastColumn).AdjustToContents();
        }

        public Color Color
        {
            get
            {
                XLColor color = First.Style.Fill.BackgroundColor;
                return color.ColorType == XLColorType.Theme ? Color.Empty : color.Color;
            }
            set { Cells.Style.Fill.BackgroundColor = XLColor.FromColor(value); }
        }

        public ExcelKnownColors ColorIndex
        {
            get { return Color.ToArgb() == Color.White.ToArgb() ? ExcelKnownColors.White : ExcelKnownColors.None; }
            set { Color = value == ExcelKnownColors.White ? Color.White : Color.Empty; }
        }

        public IFont Font
        {
            get { return this; }
        }

        public bool Bold
        {
            set { Cells.Style.Font.Bold = value; }
        }

        public string FontName
        {
            set { Cells.Style.Font.FontName = value; }
        }

        public IEnumerator<IRange> GetEnumerator()
        {
            for (int r = row; r <= lastRow; r++)
            {
                for (int c = column; c <= lastColumn; c++)
                {
                    yield return new RangeImpl(sheet, sheet.Cell(r, c).AsRange().RangeAddress);
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
