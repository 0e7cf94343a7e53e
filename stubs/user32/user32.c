/* Stand-in for the three functions of Windows' user32.dll that the add-in calls through
   DllImport. Under Mono on Linux no window manager focus is ours to move: each call reports
   success, and the foreground-change hook never calls back. */
int SetForegroundWindow(void *handle) { return 1; }
void *SetWinEventHook(unsigned eventMin, unsigned eventMax, void *module, void *callback,
                      int process, int thread, unsigned flags) { return (void *)1; }
int UnhookWinEvent(void *hook) { return 1; }
