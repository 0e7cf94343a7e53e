// Stand-in for Excel's own program (Excel can't be had here), as one short example: it creates the
// Excel stand-in, loads the add-in as Excel loads it (by its registered class), and reads typed
// commands, each a user's act in Excel; "focus" is the user coming back to Excel from another
// window, "closejob" is ObvaVo's user closing the job. The add-in's prompts and forms are its real
// windows.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public static class Program
    {
        private const string Help = "new | open PATH | select A1 | type TEXT | clear | copy | cut | paste | insert row|column | " +
            "delete row|column | sheet add|delete | ribbon [LABEL] | menu [CAPTION] | focus | save | saveas PATH | close | show | closejob | quit";

        /// <summary>The user switching windows (user32's stand-in calls the foreground hook).</summary>
        [DllImport("user32.dll")]
        private static extern void ForegroundChanged();

        [STAThread]
        public static void Main()
        {
            var excel = new Excel.Application();
            var addIn = (AddInBase)Activator.CreateInstance(Type.GetType("TorsaLix.ThisAddIn, TorsaLix", true), new ApplicationFactory(excel), null);
            addIn.Load();
            Console.WriteLine(Help);
            for (var line = Prompt(); line != null && line.Trim() != "quit"; line = Prompt())
            {
                var words = line.Trim().Split(new[] { ' ' }, 2);
                var argument = words.Length > 1 ? words[1].Trim() : string.Empty;
                try
                {
                    Run(excel, (RibbonBase)addIn.Ribbons.Single(), words[0], argument);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            addIn.Unload();
        }

        private static string Prompt()
        {
            Console.Write("> ");
            return Console.ReadLine();
        }

        private static void Run(Excel.Application excel, RibbonBase ribbon, string command, string argument)
        {
            var cell = excel.ActiveCell;
            var popup = (CommandBarPopup)excel.CommandBars["Cell"].FindControl(Tag: "ObvaVo Takeoff", Recursive: true);
            switch (command)
            {
                case "new": excel.Workbooks.Add(); break;
                case "open": excel.Workbooks.Open(argument); break;
                case "select": excel.ActiveSheet.Range[argument].Select(); break;
                case "type": cell.Formula = argument; break;
                case "clear": cell.ClearContents(); break;
                case "copy": cell.Copy(); break;
                case "cut": cell.Cut(); break;
                case "paste": excel.ActiveSheet.Paste(); break;
                case "insert": (argument == "column" ? cell.EntireColumn : cell.EntireRow).Insert(); break;
                case "delete":
                    ((CommandBarButton)excel.CommandBars[argument == "column" ? "Column" : "Row"].FindControl(Id: argument == "column" ? 294 : 293)).Execute();
                    break;
                case "sheet":
                    if (argument == "add") excel.ActiveWorkbook.Sheets.Add();
                    else excel.ActiveSheet.Delete();
                    break;
                case "ribbon":
                    foreach (var button in ribbon.Buttons.Where(b => argument == string.Empty || b.Label == argument))
                        if (argument == string.Empty) Console.WriteLine($"{button.Label}{(button.Enabled ? "" : " (disabled)")}");
                        else button.PerformClick();
                    Console.WriteLine($"[{ribbon.Tabs[1].Label}]");
                    break;
                case "menu":
                    foreach (var button in popup.Controls.Cast<CommandBarButton>().Where(b => b.Visible && (argument == string.Empty || b.Caption == argument)))
                        if (argument == string.Empty) Console.WriteLine($"{button.Caption}{(button.Enabled ? "" : " (disabled)")}");
                        else button.Execute();
                    break;
                case "focus": ForegroundChanged(); break;
                case "save": excel.ActiveWorkbook.Save(); break;
                case "saveas": excel.ActiveWorkbook.SaveAs(argument); break;
                case "close": excel.ActiveWorkbook.Close(); break;
                case "show":
                    Console.WriteLine($"{excel.ActiveWorkbook.FullName} [{excel.ActiveSheet.Name}] {cell.get_Address()}");
                    foreach (Excel.Range c in excel.ActiveSheet.UsedRange.Cells)
                        if (c.Value2 != null || c.Comment != null)
                            Console.WriteLine($"{c.get_Address()}\t{c.Value2}\t{c.Comment?.Text().Replace("\n", "; ")}");
                    break;
                case "closejob": new ObvaVo9.ObvaVo().CloseJob(); break;
                default: Console.WriteLine(Help); break;
            }
        }
    }
}
