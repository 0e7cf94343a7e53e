/*
 * Drives ExcelService against a live Excel instance and a SwiftTokens list. The tests check that
 * added tokens write their cells and tagged comments, that saved links come back after a save and
 * reopen, that the active cell's token is matched by both address and sheet, and that old
 * workbooks are converted. Each test gets a fresh Excel application with one blank workbook and a
 * service that has already run LoadComments(false), so every token is added after that first load.
 * The conversion tests answer the windows shown by LoadComments(true) with Dialogs, queued in the
 * order the windows appear.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExcelConnectService;
using PsTokenService;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    public class ExcelServiceTests
    {
        /// <summary>
        /// Static, so every test instance shares one random temp folder; Directory.CreateDirectory
        /// in the constructor does nothing when the folder already exists.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts its own Excel application
        /// through COM and no two tests share a workbook.
        /// </summary>
        private readonly Excel.Application _excel = new Excel.Application();
        private readonly SwiftTokens _tokens = new SwiftTokens();
        private readonly ExcelService _service;

        public ExcelServiceTests()
        {
            Directory.CreateDirectory(Folder);
            _excel.Workbooks.Add();
            _service = new ExcelService(_excel, _tokens);
            // The first load runs on the empty workbook with false; the conversion tests pass true
            // to get the conversion windows, and all tokens in these tests are added after this
            // call.
            _service.LoadComments(false);
        }

        /// <summary>
        /// Resolves the address on whichever sheet is active at call time, so after Sheets.Add it
        /// points at the newly added sheet.
        /// </summary>
        private Excel.Range Cell(string address) => _excel.ActiveSheet.Range[address];

        /// <summary>
        /// Every helper token names the item Slab and the property Qty, which produces the comment
        /// text checked below; sheet defaults to Sheet1, the first sheet of a new workbook.
        /// </summary>
        private static SwiftToken Token(string range, string value, string sheet = "Sheet1") =>
            new SwiftToken { Name = "Slab", PropertyName = "Qty", SheetName = sheet, Range = range, Value = value };

        [Fact]
        public void SavedLinksComeBackWhenTheWorkbookIsOpenedAgain()
        {
            var token = Token("$B$3", "1250");
            _tokens.Add(token);
            _service.SaveLinkedData("Sample Job", @"\Job");
            var file = Path.Combine(Folder, "Linked.xlsx");
            _excel.ActiveWorkbook.SaveAs(file);
            _excel.ActiveWorkbook.Close();

            _excel.Workbooks.Open(file);
            // Reloading the reopened file must rebuild the list from what SaveLinkedData stored:
            // the same TokenGuid, the job name and path, the cell value, and the comment.
            _service.LoadComments(false);

            Assert.Equal(token.TokenGuid, _tokens.Tokens.Single().TokenGuid);
            Assert.Equal(new[] { "Sample Job", @"\Job" }, new[] { _service.LinkedObvavoJobName, _service.LinkedObvaVoPath });
            // The value "1250" comes back as the number 1250.0, since Value2 returns numbers as
            // double; compare the text value kept as text below.
            Assert.Equal(1250.0, Cell("$B$3").Value2);
            Assert.Equal("Item Name: Slab\nProperty: Qty", Cell("$B$3").Comment.Text());
            // The token's link lives in the comment shape's AlternativeText, hidden from the
            // visible comment text.
            Assert.Equal($"TokenGuid={token.TokenGuid}", Cell("$B$3").Comment.Shape.AlternativeText);
        }

        [Fact]
        public void AnAddedTokenWritesTextAsTextAndAnEmptyValueClearsTheCell()
        {
            // Prior content shows that an empty token value clears the cell; the cell still gets
            // its token comment.
            Cell("$C$3").Value2 = "old";
            _tokens.Add(Token("$B$3", "Concrete"));
            _tokens.Add(Token("$C$3", ""));

            Assert.Equal("Concrete", Cell("$B$3").Value2);
            Assert.Null(Cell("$C$3").Value2);
            Assert.NotNull(Cell("$C$3").Comment);
        }

        [Fact]
        public void RemoveCellCommentClearsOnlyTaggedComments()
        {
            // A comment without the token tag belongs to the user and must survive
            // RemoveCellComment.
            Cell("$A$1").AddComment("the user's own note");
            _tokens.Add(Token("$B$3", "1"));

            _service.RemoveCellComment(Cell("$A$1"));
            _service.RemoveCellComment(Cell("$B$3"));

            Assert.NotNull(Cell("$A$1").Comment);
            Assert.Null(Cell("$B$3").Comment);
        }

        [Fact]
        public void TheActiveCellsTokenIsFoundByAddressAndSheet()
        {
            var token = Token("$B$3", "1");
            _tokens.Add(token);
            _tokens.Add(Token("$B$4", "1", "Sheet2"));

            Cell("$B$3").Select();
            Assert.True(_service.ActiveCellHasToken);
            Assert.Same(token, _service.ActiveCellToken);
            // $B$4 has a token only on Sheet2, so selecting it on the active Sheet1 must find
            // nothing.
            Cell("$B$4").Select();
            Assert.False(_service.ActiveCellHasToken);
            Assert.Null(_service.ActiveCellToken);
        }

        private void OpenAsOldWorkbook(string file)
        {
            _excel.ActiveWorkbook.SaveAs(file);
            _excel.ActiveWorkbook.Close();
            _excel.Workbooks.Open(file);
        }

        [Fact]
        public void AnOldWorkbooksNotesBecomeLinksInAConvertedCopy()
        {
            var file = Path.Combine(Folder, "Legacy.xls");
            Cell("$C$5").Value2 = 3;
            // The old format keeps the link as Name=value lines in AlternativeText; conversion
            // maps DigitizerType 2 to Segment and Folder to TargetFolder, and fills PropertyName
            // and PropertyFormula with Qty and [Takeoff].
            Cell("$C$5").AddComment("Wall").Shape.AlternativeText = "Name=Wall\nDigitizerType=2\nColor=255\nFolder=Walls\nDescription=H=3\n";
            _excel.ActiveWorkbook.Sheets.Add();
            // A name-only note on the sheet Sheets.Add made active shows that sheet and
            // coordinates come from where the comment sits: $AB$7 gives column 28, row 7.
            Cell("$AB$7").AddComment("Door").Shape.AlternativeText = "Name=Door";
            OpenAsOldWorkbook(file);

            // Answers in window order: Yes to the first window, titled Convert File Type; a click
            // on the button labelled Save in the second; OK to the third, titled New Features Now
            // Exist!.
            using (var dialogs = new Dialogs(DialogResult.Yes, Dialogs.Click("Save"), DialogResult.OK))
            {
                Assert.True(_service.LoadComments(true));
                Assert.Equal("Convert File Type", dialogs.Shown[0]);
                Assert.Equal("New Features Now Exist!", dialogs.Shown[2]);
            }

            var token = _tokens.Tokens.Single(t => t.Name == "Wall");
            Assert.Equal(new[] { "Segment", "$C$5", "Walls", "Qty", "[Takeoff]", "H=3", "Sheet1" },
                new[] { token.DigitizerType, token.Range, token.TargetFolder, token.PropertyName, token.PropertyFormula, token.Description, token.SheetName });
            // Coords is column then row: $C$5 gives 3 and 5.
            Assert.Equal(new[] { 3, 5 }, token.Coords);
            var door = _tokens.Tokens.Single(t => t.Name == "Door");
            Assert.Equal(new[] { "Sheet2", "$AB$7" }, new[] { door.SheetName, door.Range });
            Assert.Equal(new[] { 28, 7 }, door.Coords);
            Assert.True(_excel.DisplayAlerts);
            // The converted copy sits next to the old file, with (Converted) added to its name and
            // the .xlsx extension, and becomes the active workbook.
            Assert.Equal(Path.Combine(Folder, "Legacy (Converted).xlsx"), _excel.ActiveWorkbook.FullName);
            Assert.True(File.Exists(_excel.ActiveWorkbook.FullName));
            // The old-format tag is emptied from the note once it has been converted.
            Assert.Equal(string.Empty, Cell("$C$5").Comment.Shape.AlternativeText);
        }

        [Fact]
        public void ACancelledConversionSavesNothingAndSetsTheAlertsBack()
        {
            OpenAsOldWorkbook(Path.Combine(Folder, "Kept.xls"));

            // Yes to the first window, then Cancel: the active workbook stays the original .xls
            // file.
            using (new Dialogs(DialogResult.Yes, DialogResult.Cancel))
                Assert.True(_service.LoadComments(true));

            Assert.Equal(Path.Combine(Folder, "Kept.xls"), _excel.ActiveWorkbook.FullName);
            Assert.True(_excel.DisplayAlerts);
        }

        [Fact]
        public void ClearSelectionSelectsTheActiveCellAgainOnAnyRow()
        {
            // Row 20000 is a row far down the sheet, where the reselect must still land.
            Cell("$B$20000").Select();

            _service.ClearSelection(true);

            Assert.Equal("$B$20000", _excel.ActiveCell.get_Address());
        }
    }
}
