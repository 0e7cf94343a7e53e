/* Stand-in for the three functions of Windows' user32.dll that the add-in calls through
   DllImport. Under Mono on Linux no window manager focus is ours to move: each call reports
   success. The foreground hook's callback is kept; ForegroundChanged, which user32 does not
   have, calls it back as Windows does when the user switches windows. */
typedef void (*WinEventProc)(void *hook, unsigned event, void *window, int idObject, int idChild,
                             int thread, int time);

static WinEventProc foreground;

int SetForegroundWindow(void *handle) { return 1; }

void *SetWinEventHook(unsigned eventMin, unsigned eventMax, void *module, void *callback,
                      int process, int thread, unsigned flags)
{
    foreground = (WinEventProc)callback;
    return (void *)1;
}

int UnhookWinEvent(void *hook)
{
    foreground = 0;
    return 1;
}

/* EVENT_SYSTEM_FOREGROUND (3): another window has come to the front. */
void ForegroundChanged(void)
{
    if (foreground) foreground((void *)1, 3, 0, 0, 0, 0, 0);
}
