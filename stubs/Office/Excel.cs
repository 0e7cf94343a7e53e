// Stand-in for Excel (a host program that can't be had here): a plain in-memory Excel with the
// members of Microsoft.Office.Interop.Excel that the project calls. Workbooks open from and save to
// an XML file of the stand-in's own, whose extension gives the FileFormat. As in Excel, inserting
// or deleting rows and columns moves cells and comments, paste copies value and comment (a cut also
// clears the source), typing or clearing ends a pending copy or cut, and what a user does (typing
// through Formula, ClearContents, Paste, Insert, Delete, the command bars' buttons, opening, saving
// and closing) raises the Application's events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using XlRange = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlWorkbookNormal = -4143, xlTemplate = 17, xlIntlMacro = 25, xlOpenXMLWorkbook = 51, xlOpenXMLWorkbookMacroEnabled = 52, xlOpenXMLTemplateMacroEnabled = 53, xlOpenXMLTemplate = 54 }

    public enum XlReferenceStyle { xlR1C1 = -4150, xlA1 = 1 }

    public enum XlCutCopyMode { xlCopy = 1, xlCut = 2 }

    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }

    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookBeforeSaveEventHandler(Workbook Wb, bool SaveAsUI, ref bool Cancel);
    public delegate void AppEvents_WorkbookAfterSaveEventHandler(Workbook Wb, bool Success);
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);
    public delegate void AppEvents_SheetChangeEventHandler(object Sh, XlRange Target);
    public delegate void AppEvents_SheetSelectionChangeEventHandler(object Sh, XlRange Target);
    public delegate void AppEvents_SheetBeforeDeleteEventHandler(object Sh);

    public abstract class _Application
    {
        public Application Application => (Application)this;
    }

    public class Application : _Application
    {
        private XlCutCopyMode _cutCopyMode;

        public Application()
        {
            Workbooks = new WorkbooksClass(this);
            // The Cell menu's Delete removes whole rows here, while Excel asks whether to shift
            // cells up or left or to delete entire rows or columns.
            CommandBars = new CommandBars(new CommandBar("Cell", 292, () => Selection.EntireRow.Delete()),
                new CommandBar("Column", 294, () => Selection.EntireColumn.Delete()),
                new CommandBar("Row", 293, () => Selection.EntireRow.Delete()));
        }

        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;
        public event AppEvents_WorkbookAfterSaveEventHandler WorkbookAfterSave;
        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        public event AppEvents_SheetChangeEventHandler SheetChange;
        public event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
        public event AppEvents_SheetBeforeDeleteEventHandler SheetBeforeDelete;

        public Workbooks Workbooks { get; }
        public CommandBars CommandBars { get; }
        public Workbook ActiveWorkbook { get; internal set; }
        public Worksheet ActiveSheet => ActiveWorkbook?.ActiveSheet;
        public XlRange Selection => ActiveSheet?.Selection;
        public XlRange ActiveCell => Selection?[1, 1];
        public bool ScreenUpdating { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        public int Hwnd => 0;

        /// <summary>The pending copy or cut; setting it, to any value, cancels that, as in Excel.</summary>
        public XlCutCopyMode CutCopyMode
        {
            get => _cutCopyMode;
            set => Clip(null, 0);
        }

        internal XlRange Clipboard { get; private set; }

        internal void Clip(XlRange range, XlCutCopyMode mode)
        {
            Clipboard = range;
            _cutCopyMode = mode;
        }

        /// <summary>A save dialog holding the proposed name: the chosen path, or false on cancel.</summary>
        public dynamic GetSaveAsFilename(object InitialFilename = null, object FileFilter = null, object FilterIndex = null, object Title = null, object ButtonText = null)
        {
            // Title, FilterIndex and ButtonText are ignored, while Excel titles its dialog and
            // starts on the indexed filter.
            var filter = ((string)FileFilter).Replace(", ", "|");
            var extension = filter.Substring(filter.LastIndexOf('*') + 1);
            using (var dialog = new SaveFileDialog { FileName = (string)InitialFilename, Filter = filter })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return false;
                return dialog.FileName.EndsWith(extension) ? dialog.FileName : dialog.FileName + extension;
            }
        }

        public void Quit() => Workbooks.Close();

        internal void OnWorkbookActivate(Workbook wb)
        {
            ActiveWorkbook = wb;
            WorkbookActivate?.Invoke(wb);
        }

        internal bool OnWorkbookBeforeSave(Workbook wb)
        {
            var cancel = false;
            WorkbookBeforeSave?.Invoke(wb, false, ref cancel);
            return !cancel;
        }

        internal void OnWorkbookAfterSave(Workbook wb) => WorkbookAfterSave?.Invoke(wb, true);

        internal bool OnWorkbookBeforeClose(Workbook wb)
        {
            var cancel = false;
            WorkbookBeforeClose?.Invoke(wb, ref cancel);
            return !cancel;
        }

        internal void OnSheetChange(XlRange target) => SheetChange?.Invoke(target.Worksheet, target);
        internal void OnSheetSelectionChange(XlRange target) => SheetSelectionChange?.Invoke(target.Worksheet, target);
        internal void OnSheetBeforeDelete(Worksheet sheet) => SheetBeforeDelete?.Invoke(sheet);
    }

    public class WorkbooksClass : Workbooks
    {
        private readonly List<Workbook> _workbooks = new List<Workbook>();
        private readonly Application _application;

        internal WorkbooksClass(Application application)
        {
            _application = application;
        }

        public Workbook this[object Index] => Index is int i ? _workbooks[i - 1] : _workbooks.First(x => x.Name == (string)Index);

        /// <summary>
        /// Names here follow the count of open workbooks, so closing Book2 of three and adding
        /// gives 2 + 1, a second Book3; Excel keeps counting up within a session.
        /// </summary>
        public Workbook Add(object Template = null) => Opened(new Workbook(_application, "Book" + (_workbooks.Count + 1)));

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad) => Opened(Workbook.Load(_application, Path.GetFullPath(Filename)));

        public void Close() => _workbooks.ToList().ForEach(wb => wb.Close(false));

        internal void Remove(Workbook wb)
        {
            _workbooks.Remove(wb);
            if (_application.ActiveWorkbook != wb) return;
            _application.ActiveWorkbook = null;
            _workbooks.LastOrDefault()?.Activate();
        }

        private Workbook Opened(Workbook wb)
        {
            _workbooks.Add(wb);
            wb.Activate();
            return wb;
        }

        public IEnumerator GetEnumerator() => _workbooks.GetEnumerator();
    }

    public class Workbook : _Workbook
    {
        internal Workbook(Application application, string fullName, bool addSheet = true)
        {
            Application = application;
            FullName = fullName;
            Sheets = new Sheets(this);
            if (addSheet) Sheets.Add();
        }

        public Application Application { get; }
        public string FullName { get; private set; }
        public string Name => Path.GetFileName(FullName);
        public Sheets Sheets { get; }
        public Worksheet ActiveSheet { get; internal set; }
        public dynamic CustomDocumentProperties { get; } = new DocumentProperties();
        public CustomXMLParts CustomXMLParts { get; } = new CustomXMLParts();
        public bool CheckCompatibility { get; set; }

        /// <summary>The extension gives the format; a workbook never saved is a workbook.</summary>
        public XlFileFormat FileFormat
        {
            get
            {
                switch (Path.GetExtension(FullName).ToLowerInvariant())
                {
                    case ".xls": return XlFileFormat.xlWorkbookNormal;
                    case ".xlt": return XlFileFormat.xlTemplate;
                    case ".xlsm": return XlFileFormat.xlOpenXMLWorkbookMacroEnabled;
                    case ".xltx": return XlFileFormat.xlOpenXMLTemplate;
                    case ".xltm": return XlFileFormat.xlOpenXMLTemplateMacroEnabled;
                    default: return XlFileFormat.xlOpenXMLWorkbook;
                }
            }
        }

        public void Activate() => Application.OnWorkbookActivate(this);

        public void Save() => SaveAs(FullName);

        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            if (!Application.OnWorkbookBeforeSave(this)) return;
            FullName = Path.GetFullPath((string)Filename);
            new XElement("Workbook",
                ((DocumentProperties)CustomDocumentProperties).Cast<DocumentProperty>().Select(p => new XElement("Property", new XAttribute("Name", p.Name), new XAttribute("Value", p.Value))),
                CustomXMLParts.Cast<CustomXMLPart>().Select(p => new XElement("Part", new XAttribute("Id", p.Id), p.XML)),
                Sheets.Cast<Worksheet>().Select(s => s.ToXml())).Save(FullName);
            Application.OnWorkbookAfterSave(this);
        }

        internal static Workbook Load(Application application, string fullName)
        {
            var xml = XElement.Load(fullName);
            var wb = new Workbook(application, fullName, false);
            // Each property comes back as a string, so a Boolean saved as true reads back as
            // "true"; Excel keeps a property's number, date or Boolean type.
            foreach (var p in xml.Elements("Property"))
                ((DocumentProperties)wb.CustomDocumentProperties).Add((string)p.Attribute("Name"), false, MsoDocProperties.msoPropertyTypeString, (string)p.Attribute("Value"));
            foreach (var p in xml.Elements("Part"))
                wb.CustomXMLParts.Add((string)p.Attribute("Id"), p.Value);
            foreach (var s in xml.Elements("Sheet"))
                wb.Sheets.Add((string)s.Attribute("Name")).FromXml(s);
            wb.ActiveSheet = wb.Sheets[1];
            return wb;
        }

        /// <summary>Closes the workbook, saving it first (to Filename when given) when SaveChanges is true.</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (!Application.OnWorkbookBeforeClose(this)) return;
            // When SaveChanges is left out, Excel asks whether to save a changed workbook; here
            // the workbook just closes unsaved.
            if (SaveChanges is true) SaveAs(Filename as string ?? FullName);
            ((WorkbooksClass)Application.Workbooks).Remove(this);
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly List<Worksheet> _sheets = new List<Worksheet>();
        private readonly Workbook _workbook;

        internal Sheets(Workbook workbook)
        {
            _workbook = workbook;
        }

        public int Count => _sheets.Count;

        public Worksheet this[object Index] => Index is int i ? _sheets[i - 1]
            : _sheets.FirstOrDefault(x => x.Name == (string)Index) ?? throw new COMException("No sheet " + Index);

        /// <summary>
        /// The first argument is the new sheet's name here, while in Excel it is Before; new sheets
        /// here always go last instead of ahead of the active sheet.
        /// </summary>
        public Worksheet Add(object Name = null)
        {
            var sheet = new Worksheet(_workbook, Name as string ?? "Sheet" + (_sheets.Count + 1));
            _sheets.Add(sheet);
            _workbook.ActiveSheet = sheet;
            return sheet;
        }

        internal void Remove(Worksheet sheet)
        {
            _sheets.Remove(sheet);
            if (_workbook.ActiveSheet == sheet) _workbook.ActiveSheet = _sheets.FirstOrDefault();
        }

        public IEnumerator GetEnumerator() => _sheets.GetEnumerator();
    }

    /// <summary>Worksheet.Range[Cell1, Cell2]: an address such as "$B$3", "B3:C4", "3:4" or "C:D".</summary>
    public class RangeIndexer
    {
        private static readonly Regex Address = new Regex(@"^\$?([A-Za-z]*)\$?(\d*)(?::\$?([A-Za-z]*)\$?(\d*))?$");
        private readonly Worksheet _sheet;

        internal RangeIndexer(Worksheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>
        /// Cell2 is ignored here, where Excel spans from Cell1 to Cell2, and only one A1 area
        /// parses, so names and comma-separated areas fail.
        /// </summary>
        public XlRange this[object Cell1, object Cell2 = null]
        {
            get
            {
                var m = Address.Match((string)Cell1);
                if (!m.Success) throw new COMException("Not an address: " + Cell1);
                int Number(int group, Func<string, int> parse, int missing) => m.Groups[group].Value == string.Empty ? missing : parse(m.Groups[group].Value);
                var row = Number(2, int.Parse, 1);
                var column = Number(1, XlRange.ColumnNumber, 1);
                var lastRow = m.Groups[4].Success ? Number(4, int.Parse, XlRange.MaxRow) : Number(2, int.Parse, XlRange.MaxRow);
                var lastColumn = m.Groups[3].Success ? Number(3, XlRange.ColumnNumber, XlRange.MaxColumn) : Number(1, XlRange.ColumnNumber, XlRange.MaxColumn);
                return new XlRange(_sheet, row, column, lastRow, lastColumn);
            }
        }
    }

    internal class Cell
    {
        public object Value;
        public Comment Comment;
    }

    public class Worksheet
    {
        internal Dictionary<(int Row, int Column), Cell> CellMap = new Dictionary<(int, int), Cell>();

        internal Worksheet(Workbook parent, string name)
        {
            Parent = parent;
            Name = name;
            Selection = new XlRange(this, 1, 1, 1, 1);
        }

        public string Name { get; set; }
        public Workbook Parent { get; }
        public Application Application => Parent.Application;
        public RangeIndexer Range => new RangeIndexer(this);
        public XlRange Cells => new XlRange(this, 1, 1, XlRange.MaxRow, XlRange.MaxColumn);
        internal XlRange Selection { get; set; }

        /// <summary>The cells from A1 to the last one that holds a value or a comment.</summary>
        public XlRange UsedRange => new XlRange(this, 1, 1, CellMap.Keys.Select(k => k.Row).DefaultIfEmpty(1).Max(), CellMap.Keys.Select(k => k.Column).DefaultIfEmpty(1).Max());
        public Comments Comments => new Comments(CellMap.Values.Select(c => c.Comment).Where(c => c != null).ToList());

        public void Delete()
        {
            // Deleting the last sheet leaves no active sheet and nothing is asked; Excel refuses
            // to delete a workbook's only visible sheet.
            Application.OnSheetBeforeDelete(this);
            Parent.Sheets.Remove(this);
        }

        /// <summary>Pastes what was copied or cut onto the destination, or the selection: values and comments.</summary>
        public void Paste(object Destination = null, object Link = null)
        {
            var source = Application.Clipboard;
            if (source == null) return;
            var target = (Destination as XlRange ?? Selection)[1, 1];
            var copies = source.Cells.Cast<XlRange>().Select(c => (c.Row - source.Row, c.Column - source.Column, c.Value2, c.Comment)).ToList();
            if (Application.CutCopyMode == XlCutCopyMode.xlCut)
            {
                source.Clear();
                Application.CutCopyMode = 0;
            }
            foreach (var (row, column, value, comment) in copies)
            {
                var cell = target[row + 1, column + 1];
                cell.Value2 = value;
                cell.ClearComments();
                if (comment != null) cell.AddComment(comment.Text()).Shape.AlternativeText = comment.Shape.AlternativeText;
            }
            Application.OnSheetChange(new XlRange(this, target.Row, target.Column, target.Row + source.Rows.Count - 1, target.Column + source.Columns.Count - 1));
        }

        /// <summary>Moves the cells at or after index (rows, or columns) by count; a negative count deletes.</summary>
        internal void Shift(bool rows, int index, int count)
        {
            int Of((int Row, int Column) key) => rows ? key.Row : key.Column;
            CellMap = CellMap.Where(x => count > 0 || Of(x.Key) < index || Of(x.Key) >= index - count)
                .ToDictionary(x => Of(x.Key) < index ? x.Key : rows ? (x.Key.Row + count, x.Key.Column) : (x.Key.Row, x.Key.Column + count), x => x.Value);
        }

        internal XElement ToXml() => new XElement("Sheet", new XAttribute("Name", Name), CellMap.Select(x => new XElement("Cell",
            new XAttribute("Row", x.Key.Row), new XAttribute("Column", x.Key.Column),
            x.Value.Value == null ? null : new XAttribute(x.Value.Value is double ? "Number" : "Text", x.Value.Value),
            x.Value.Comment == null ? null : new XElement("Comment", new XAttribute("AlternativeText", x.Value.Comment.Shape.AlternativeText), x.Value.Comment.Text()))));

        internal void FromXml(XElement sheet)
        {
            foreach (var c in sheet.Elements("Cell"))
            {
                var comment = c.Element("Comment");
                CellMap[((int)c.Attribute("Row"), (int)c.Attribute("Column"))] = new Cell
                {
                    Value = (double?)c.Attribute("Number") ?? (object)(string)c.Attribute("Text"),
                    Comment = comment == null ? null : new Comment(this, comment.Value) { Shape = { AlternativeText = (string)comment.Attribute("AlternativeText") } }
                };
            }
        }
    }

    /// <summary>Range.Address[...]: the absolute A1 address, also as a plain string.</summary>
    public class RangeAddress
    {
        private readonly XlRange _range;

        internal RangeAddress(XlRange range)
        {
            _range = range;
        }

        public string this[object RowAbsolute, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1] => _range.get_Address();

        public static implicit operator string(RangeAddress address) => address._range.get_Address();
    }

    public class Range : IEnumerable
    {
        internal const int MaxRow = 1048576;
        internal const int MaxColumn = 16384;
        private readonly int _lastRow;
        private readonly int _lastColumn;
        private readonly int? _count;

        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn, int? count = null)
        {
            Worksheet = sheet;
            Row = row;
            Column = column;
            _lastRow = lastRow;
            _lastColumn = lastColumn;
            _count = count;
        }

        public Worksheet Worksheet { get; }
        public Application Application => Worksheet.Application;
        public int Row { get; }
        public int Column { get; }
        public int Count => _count ?? Rows.Count * Columns.Count;
        public XlRange Rows => new XlRange(Worksheet, Row, Column, _lastRow, _lastColumn, _lastRow - Row + 1);
        public XlRange Columns => new XlRange(Worksheet, Row, Column, _lastRow, _lastColumn, _lastColumn - Column + 1);
        public XlRange Cells => this;
        public XlRange EntireRow => new XlRange(Worksheet, Row, 1, _lastRow, MaxColumn);
        public XlRange EntireColumn => new XlRange(Worksheet, 1, Column, MaxRow, _lastColumn);
        /// <summary>A cell relative to this range; one beyond the sheet's last row or column throws, as in Excel.</summary>
        public XlRange this[int RowIndex, int ColumnIndex] => Row + RowIndex - 1 > MaxRow || Column + ColumnIndex - 1 > MaxColumn
            ? throw new COMException("No cell at row " + (Row + RowIndex - 1) + ", column " + (Column + ColumnIndex - 1))
            : new XlRange(Worksheet, Row + RowIndex - 1, Column + ColumnIndex - 1, Row + RowIndex - 1, Column + ColumnIndex - 1);
        public RangeAddress Address => new RangeAddress(this);
        private bool WholeRows => Column == 1 && _lastColumn == MaxColumn;
        private bool WholeColumns => Row == 1 && _lastRow == MaxRow;
        private Cell Cell => Worksheet.CellMap.TryGetValue((Row, Column), out var cell) ? cell : null;

        private Cell MakeCell() => Cell ?? (Worksheet.CellMap[(Row, Column)] = new Cell());

        internal static int ColumnNumber(string letters) => letters.ToUpperInvariant().Aggregate(0, (n, c) => n * 26 + c - 'A' + 1);

        private static string ColumnLetters(int column) => column == 0 ? string.Empty : ColumnLetters((column - 1) / 26) + (char)('A' + (column - 1) % 26);

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            if (WholeRows) return $"${Row}:${_lastRow}";
            if (WholeColumns) return $"${ColumnLetters(Column)}:${ColumnLetters(_lastColumn)}";
            var first = $"${ColumnLetters(Column)}${Row}";
            return Row == _lastRow && Column == _lastColumn ? first : $"{first}:${ColumnLetters(_lastColumn)}${_lastRow}";
        }

        /// <summary>The first cell's value: a number as a double, text as a string, an empty cell as null.</summary>
        public dynamic Value2
        {
            // A range of several cells reads and writes only its first cell here; Excel reads a
            // two-dimensional array and writes the one value into every cell.
            get => Cell?.Value;
            set => MakeCell().Value = value is string text && text.Length == 0 ? null : value is int number ? (double)number : value;
        }

        public void set_Value(object RangeValueDataType, object RHS) => Value2 = RHS;

        /// <summary>
        /// What typing does: a number or text in each cell (empty text clears it), the end of a
        /// pending copy or cut, then SheetChange.
        /// </summary>
        public string Formula
        {
            get => Convert.ToString(Value2);
            set
            {
                // No formula is evaluated: =1+2 is stored as that text and read back as the value,
                // where Excel keeps the formula and shows 3.
                foreach (XlRange cell in Cells) cell.Value2 = double.TryParse(value, out var number) ? number : (object)value;
                Application.CutCopyMode = 0;
                Application.OnSheetChange(this);
            }
        }

        public Comment Comment => Cell?.Comment;

        /// <summary>
        /// A cell that already has a comment gets a new one here, while Excel's AddComment fails on
        /// such a cell.
        /// </summary>
        public Comment AddComment(object Text = null) => MakeCell().Comment = new Comment(Worksheet, (string)Text);

        public void ClearComments()
        {
            foreach (XlRange cell in Cells) if (cell.Cell != null) cell.Cell.Comment = null;
        }

        public void ClearContents() => Formula = string.Empty;

        internal void Clear()
        {
            foreach (XlRange cell in Cells) Worksheet.CellMap.Remove((cell.Row, cell.Column));
        }

        public void Select()
        {
            Worksheet.Parent.ActiveSheet = Worksheet;
            Worksheet.Selection = this;
            Application.OnSheetSelectionChange(this);
        }

        public void Copy() => Application.Clip(this, XlCutCopyMode.xlCopy);

        public void Cut() => Application.Clip(this, XlCutCopyMode.xlCut);

        /// <summary>Inserts whole rows (or whole columns) at this range, then SheetChange.</summary>
        public void Insert(object Shift = null, object CopyOrigin = null) => Move(1);

        /// <summary>Deletes its whole rows (or whole columns), then SheetChange.</summary>
        public void Delete(object Shift = null) => Move(-1);

        /// <summary>
        /// Shift and CopyOrigin are ignored, so a range always moves whole rows or columns; Excel's
        /// Insert and Delete on part of a sheet shift only that range's cells, down or right, up or
        /// left.
        /// </summary>
        private void Move(int sign)
        {
            var range = WholeColumns ? EntireColumn : EntireRow;
            if (WholeColumns) Worksheet.Shift(false, Column, sign * Columns.Count);
            else Worksheet.Shift(true, Row, sign * Rows.Count);
            Application.OnSheetChange(range);
        }

        public IEnumerator GetEnumerator()
        {
            for (var row = Row; row <= _lastRow; row++)
                for (var column = Column; column <= _lastColumn; column++)
                    yield return this[row - Row + 1, column - Column + 1];
        }
    }

    public class Comments : IEnumerable
    {
        private readonly List<Comment> _comments;

        internal Comments(List<Comment> comments)
        {
            _comments = comments;
        }

        public int Count => _comments.Count;
        public IEnumerator GetEnumerator() => _comments.GetEnumerator();
    }

    public class Comment
    {
        private readonly Worksheet _sheet;
        private string _text;

        internal Comment(Worksheet sheet, string text)
        {
            _sheet = sheet;
            _text = text;
        }

        public Shape Shape { get; } = new Shape();

        public XlRange Parent
        {
            get
            {
                var key = _sheet.CellMap.First(x => x.Value.Comment == this).Key;
                return new XlRange(_sheet, key.Row, key.Column, key.Row, key.Column);
            }
        }

        /// <summary>
        /// Start and Overwrite are ignored and any given text replaces the comment's; Excel places
        /// the text at Start, inserting unless Overwrite is true.
        /// </summary>
        public string Text(object Text = null, object Start = null, object Overwrite = null) => _text = Text as string ?? _text;
    }

    public class Shape
    {
        public string AlternativeText { get; set; } = string.Empty;
    }
}
