// Stand-in for Microsoft.WindowsCE.Forms.InputPanel: the device's on-screen keyboard (SIP). There
// is none here; Enabled only keeps whether it would be shown.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public bool Enabled { get; set; }
    }
}
