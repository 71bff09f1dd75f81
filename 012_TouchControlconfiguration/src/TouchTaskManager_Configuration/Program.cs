using System;
using System.Windows.Forms;

namespace TouchTaskManager_Configuration
{
  static class Program
  {
    /// <summary>
    /// Runs the configuration window.
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.Run( new MainForm() );
    }
  }
}
