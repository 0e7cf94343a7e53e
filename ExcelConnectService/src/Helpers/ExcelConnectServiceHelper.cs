/*
 * Brings Excel's main window to the foreground by passing the application's Hwnd to the Win32
 * SetForegroundWindow function.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace ExcelConnectService.Helpers
{
    public static class ExcelConnectServiceHelper
    {
        [DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr handle);

        public static void BringExcelToFront(this Application excelApp)
        {
            SetForegroundWindow(new IntPtr(excelApp.Hwnd));
        }
    }
}
