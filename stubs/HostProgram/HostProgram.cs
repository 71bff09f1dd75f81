// Stand-in for the host programs that the suite's configurators set up, start and stop: the battery
// bar (BatteryIndicator), Touch Task Manager (TouchTaskManager) and the Today plugin (Plugin). They
// are not part of this repository. Run with `install NAME`, it writes what the real host's own
// installer writes under the suite's root key + NAME and the configurators read: its own path as
// AppPath, and ShowFooter for Touch Task Manager. Run otherwise, it exits at once.
using System.Reflection;
using Microsoft.Win32;

namespace HostProgram
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "install")
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\JalnoVex\MivaTro\" + args[1]);
                key.SetValue("AppPath", Assembly.GetExecutingAssembly().Location);
                if (args[1] == "TouchTaskManager")
                {
                    key.SetValue("ShowFooter", 1, RegistryValueKind.DWord);
                }
                key.Close();
            }
        }
    }
}
