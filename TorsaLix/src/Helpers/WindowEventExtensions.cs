/*
 * Holds two window helpers. One is an extension that brings the Excel or ObvaVo window forward,
 * chosen by the service's type. The other wraps a Win32 WinEvent hook on foreground changes and
 * raises ActiveWindowChanged for each callback. StartListeningForWindowChanges must run before
 * StopListeningForWindowChanges, which releases the hook handle stored at start.
 */
using System;
using System.Runtime.InteropServices;
using ExcelConnectService;
using PsService;

namespace TorsaLix.Helpers
{
    public static class WindowHelpers
    {
        /// <summary>
        /// Dispatches on the compile-time type T, not the runtime type, so a call typed as object
        /// or as a base class matches neither branch and does nothing.
        /// </summary>
        public static void BringToFront<T>(this T service) where T : class 
        {
            if (typeof(T) == typeof(ObvavoService))
                (service as ObvavoService)?.SendObvaVoToFront();

            if (typeof(T) == typeof(ExcelService))
                (service as ExcelService)?.SendExcelToFront();
        }
    }

    public class WindowsEventListeners
    {
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern IntPtr SetWinEventHook(uint eventMin, uint eventMax, IntPtr hmodWinEventProc,
            WinEventProc lpfnWinEventProc, int idProcess, int idThread, uint dwflags);

        [DllImport("user32.dll")]
        static extern int UnhookWinEvent(IntPtr hWinEventHook);

        internal delegate void WinEventProc(IntPtr hWinEventHook, uint iEvent, IntPtr hWnd, int idObject, int idChild, int dwEventThread, int dwmsEventTime);
        /// <summary>
        /// Held in a field so the delegate handed to native code stays reachable and is not garbage
        /// collected while the hook is live.
        /// </summary>
        private WinEventProc _listener;
        private IntPtr _winHook;

        const uint WineventOutofcontext = 0;
        const uint EventSystemForeground = 3;

        public void StartListeningForWindowChanges()
        {
            _listener = EventCallback;
            // Passing foreground as both min and max limits the hook to that one event; process
            // and thread 0 cover every process and thread.
            _winHook = SetWinEventHook(EventSystemForeground,
                EventSystemForeground, IntPtr.Zero, _listener, 0, 0, WineventOutofcontext);
        }

        public void StopListeningForWindowChanges()
        {
            UnhookWinEvent(_winHook);
        }

        public event EventHandler ActiveWindowChanged;
        protected virtual void OnActiveWindowChanged(WindowEventArgs e)
        {      
            ActiveWindowChanged?.Invoke(this, e);
        }

        private void EventCallback(IntPtr hWinEventHook, uint iEvent, IntPtr hWnd, int idObject, int idChild,
            int dwEventThread, int dwmsEventTime)
        {
            OnActiveWindowChanged(new WindowEventArgs(hWnd));
        }
    }

    public class WindowEventArgs : EventArgs
    {
        public WindowEventArgs(IntPtr val)
        {
            
        }
    }
}
