// Stand-in for the host programs that the suite's configurators set up, start and stop: the battery
// bar (BatteryIndicator), Touch Task Manager (TouchTaskManager), the Today plugin (Plugin) and the
// gesture tool (Sweep). They are not part of this repository. Run with `install NAME`, it writes
// what the real host's own installer writes under the suite's root key + NAME and the suite reads:
// its own path as AppPath, ShowFooter for Touch Task Manager, and for the gesture tool CgfPath, its
// config file FTouchFloConfig.txt beside it. Run otherwise, it exits at once.
using System.IO;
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
                if (args[1] == "Sweep")
                {
                    key.SetValue("CgfPath", Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "FTouchFloConfig.txt"));
                }
                key.Close();
            }
        }
    }
}
