// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the device's soft input panel (on-screen
// keyboard). There is none here: the panel is a component that is never shown.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
    }
}
