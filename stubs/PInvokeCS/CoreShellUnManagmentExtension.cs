// Stand-in for the device's shell and kernel calls (coredll's SHCreateShortcut, CreateEvent,
// CloseHandle; aygshell's SHFullScreen; the screen size). The screen is the primary screen, and the
// window calls act on the form whose handle is given.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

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

        /// <summary>Gives a handle of a new event of this process, as PInvokeLibrary.Windows.CreateEvent.</summary>
        public static IntPtr CreateEventW(IntPtr attributes, uint manualReset, uint initialState, string name)
        {
            return PInvokeLibrary.Windows.CreateEvent(attributes, manualReset != 0, initialState != 0, name);
        }

        /// <summary>Closes a handle that CreateEvent or CreateEventW gave.</summary>
        public static bool CloseHandle(uint handle)
        {
            return EventHandles.Close(handle);
        }

        public static int ScreenWidht
        {
            get { return Screen.PrimaryScreen.Bounds.Width; }
        }

        public static int ScreenHeight
        {
            get { return Screen.PrimaryScreen.Bounds.Height; }
        }

        /// <summary>The border and place that a form had before FullScreen.</summary>
        private class NormalState
        {
            public FormBorderStyle Border;
            public Rectangle Bounds;
        }

        private static Dictionary<Form, NormalState> normalStates = new Dictionary<Form, NormalState>();

        /// <summary>The form covers the whole screen, without its border.</summary>
        public static void FullScreen(IntPtr hwnd)
        {
            Form form = Control.FromHandle(hwnd) as Form;
            if (form == null) return;
            if (!normalStates.ContainsKey(form))
            {
                NormalState state = new NormalState();
                state.Border = form.FormBorderStyle;
                state.Bounds = form.Bounds;
                normalStates[form] = state;
            }
            form.FormBorderStyle = FormBorderStyle.None;
            form.Bounds = Screen.PrimaryScreen.Bounds;
        }

        /// <summary>The form gets back the border and place it had before FullScreen.</summary>
        public static void NormalScreen(IntPtr hwnd)
        {
            Form form = Control.FromHandle(hwnd) as Form;
            if (form == null || !normalStates.ContainsKey(form)) return;
            form.FormBorderStyle = normalStates[form].Border;
            form.Bounds = normalStates[form].Bounds;
            normalStates.Remove(form);
        }

        public static void Minimize(IntPtr hwnd)
        {
            Form form = Control.FromHandle(hwnd) as Form;
            if (form != null)
            {
                form.WindowState = FormWindowState.Minimized;
            }
        }
    }

    /// <summary>The events that PInvokeLibrary.Windows.CreateEvent made, by handle.</summary>
    internal static class EventHandles
    {
        private static Dictionary<uint, EventWaitHandle> events = new Dictionary<uint, EventWaitHandle>();
        private static uint next = 1;

        internal static IntPtr Add(EventWaitHandle ev)
        {
            lock (events)
            {
                events[next] = ev;
                return new IntPtr(next++);
            }
        }

        internal static bool Close(uint handle)
        {
            lock (events)
            {
                EventWaitHandle ev;
                if (!events.TryGetValue(handle, out ev)) return false;
                events.Remove(handle);
                ev.Close();
                return true;
            }
        }
    }
}
