// Stand-in for the Excel interop assembly (Microsoft.Office.Interop.Excel): Office can't be had here.
// It holds the types and members the card-import tool (005) calls, with cell values kept in memory;
// opening or saving a workbook file needs Excel and is refused.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlOpenXMLWorkbook = 51 }
    public enum XlSaveAsAccessMode { xlNoChange = 1 }
    public enum XlDVType { xlValidateList = 3 }
    public enum XlDVAlertStyle { xlValidAlertStop = 1 }
    public enum XlFormatConditionOperator { xlBetween = 1 }

    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public bool DisplayAlerts { get; set; } = true;
        /// <summary>
        /// Always 0 here, unlike Excel, which gives the handle of its main window.
        /// </summary>
        public int Hwnd => 0;
        public void Quit() { }
    }

    public class Workbooks
    {
        public _Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad)
        {
            throw new NotSupportedException("Excel is not available to open " + Filename);
        }
    }

    public interface _Workbook
    {
        Sheets Sheets { get; }
        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local);
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public class Sheets
    {
        readonly Dictionary<object, Worksheet> sheets = new Dictionary<object, Worksheet>();
        /// <summary>
        /// A sheet not yet used is made empty here, where Excel fails on an unknown sheet.
        /// </summary>
        public object this[object index] => sheets.TryGetValue(index, out Worksheet s) ? s : sheets[index] = new Worksheet();
    }

    public class Worksheet
    {
        internal readonly Dictionary<string, object> Cells = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public RangeIndexer Range => new RangeIndexer(this);
    }

    public class RangeIndexer
    {
        readonly Worksheet sheet;
        internal RangeIndexer(Worksheet sheet) { this.sheet = sheet; }
        /// <summary>
        /// Only cell1 is kept and cell2 is ignored, where Excel spans the rectangle between them.
        /// </summary>
        public Range this[object cell1, object cell2] => new Range(sheet, cell1.ToString());
    }

    public class Range
    {
        readonly Worksheet sheet;
        readonly string cell;
        internal Range(Worksheet sheet, string cell) { this.sheet = sheet; this.cell = cell; }
        public object Value2
        {
            get { return sheet.Cells.TryGetValue(cell, out object v) ? v : null; }
            set { sheet.Cells[cell] = value; }
        }
        public string Text => Value2 == null ? string.Empty : Value2.ToString();
        public Validation Validation { get; } = new Validation();
    }

    public class Validation
    {
        public bool IgnoreBlank { get; set; }
        public bool InCellDropdown { get; set; }
        public bool ShowInput { get; set; }
        public bool ShowError { get; set; }
        public string InputTitle { get; set; }
        public string InputMessage { get; set; }
        public string ErrorTitle { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Delete and Add keep nothing here, while Excel removes or adds the rule.
        /// </summary>
        public void Delete() { }
        public void Add(XlDVType Type, object AlertStyle, object Operator, object Formula1, object Formula2) { }
    }
}
