// Stand-in for the device's shell and kernel calls (coredll's SHCreateShortcut, CreateEvent).
using System;
using System.IO;
using System.Threading;

namespace PInvokeCS.TopLevelUtil
{
    public static class CoreShellUnManagmentExtension
    {
        /// <summary>Writes a shortcut in the device's format: the target's length, '#', the target.</summary>
        public static bool SHCreateShortcut(string shortcut, string target)
        {
            File.WriteAllText(shortcut, target.Length + "#" + target);
            return true;
        }

        /// <summary>Gives a handle of a named event of this process.</summary>
        public static IntPtr CreateEventW(IntPtr attributes, uint manualReset, uint initialState, string name)
        {
            return new EventWaitHandle(initialState != 0, manualReset != 0 ? EventResetMode.ManualReset : EventResetMode.AutoReset).SafeWaitHandle.DangerousGetHandle();
        }
    }
}
