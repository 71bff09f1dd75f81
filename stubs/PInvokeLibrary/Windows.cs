// Stand-in for the device's window and kernel calls (PInvokeLibrary.Windows over coredll). The
// device's windows (task bar, host programs) are not here: FindWindow and FindChildWindowByTitle
// find none, SendMessage and PostMessage do nothing. CreateEvent gives a handle of a new event
// of this process, which CoreShellUnManagmentExtension.CloseHandle closes.
using System;
using System.Threading;
using PInvokeCS.TopLevelUtil;

namespace PInvokeLibrary
{
    public static class Windows
    {
        public static IntPtr FindWindow(string className, string windowName)
        {
            return IntPtr.Zero;
        }

        public static IntPtr FindChildWindowByTitle(IntPtr parent, string title)
        {
            return IntPtr.Zero;
        }

        public static int SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam)
        {
            return 0;
        }

        public static bool PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam)
        {
            return false;
        }

        public static IntPtr CreateEvent(IntPtr attributes, bool manualReset, bool initialState, string name)
        {
            return EventHandles.Add(new EventWaitHandle(initialState, manualReset ? EventResetMode.ManualReset : EventResetMode.AutoReset));
        }
    }
}
