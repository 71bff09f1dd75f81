// Stand-in for Microsoft.WindowsMobile.Status: the device's system state. The owner name is the
// user name of this machine; it never changes here, so Changed is never raised.
using System;

namespace Microsoft.WindowsMobile.Status
{
    public enum SystemProperty
    {
        OwnerName
    }

    public class ChangeEventArgs : EventArgs
    {
        public object NewValue { get; private set; }
    }

    public delegate void ChangeEventHandler(object sender, ChangeEventArgs args);

    public class SystemState : IDisposable
    {
        public SystemState(SystemProperty property)
        {
        }

        public event ChangeEventHandler Changed;

        public static string OwnerName
        {
            get { return Environment.UserName; }
        }

        public void Dispose()
        {
            Changed = null;
        }
    }
}
