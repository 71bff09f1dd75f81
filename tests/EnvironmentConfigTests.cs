/*
 * Checks the environment manager against real per-user state: the gesture tool's config file under
 * the program-files folder, its registry key, and a shortcut in the user's StartUp folder. Each
 * test resets the state it reads, so the outcome does not depend on an earlier run.
 */
using System.IO;
using EnvironmentConfig;
using Microsoft.Win32;
using PInvokeLibrary;
using Xunit;

namespace Tests
{
    public class EnvironmentConfigTests
    {
        [Fact]
        public void GestureConfigGetsTheCompanionProgramsAndKeepsItsOtherLines()
        {
            // The false argument keeps the delete quiet when the key is absent.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\JalnoVex\MivaTro\Sweep", false);
            FTouchFloEnvManager manager = new FTouchFloEnvManager();
            string dir = Path.Combine(Folders.ProgramFilesFolder(), "MivaTro");
            Directory.CreateDirectory(dir);
            string config = Path.Combine(dir, "FTouchFloConfig.txt");
            // The second line is lower case with leading spaces. It shows that keys are matched
            // regardless of case and padding and rewritten in their canonical form, while lines
            // with other keys stay as they are.
            File.WriteAllLines(config, new[] { "Sensitivity:5", "  updownapp: old.exe", "DownUpApp:old2.exe", "LeftRightApp:x.exe" });

            manager.AttachToConfig();

            string[] lines = File.ReadAllLines(config);
            Assert.Equal(4, lines.Length);
            Assert.Equal("Sensitivity:5", lines[0]);
            Assert.StartsWith("UpDownApp:", lines[1]);
            Assert.EndsWith("SlideMinimize.exe", lines[1]);
            Assert.StartsWith("DownUpApp:", lines[2]);
            Assert.EndsWith("MivaTro.exe", lines[2]);
            Assert.Equal("LeftRightApp:x.exe", lines[3]);
            // The stored path is compared after turning its backslashes into forward slashes.
            Assert.Equal(config, Registry.CurrentUser.OpenSubKey(@"Software\JalnoVex\MivaTro\Sweep").GetValue("CgfPath").ToString().Replace('\\', '/'));
        }

        [Fact]
        public void StartUpShortcutIsMadeAndRemoved()
        {
            FTouchFloEnvManager manager = new FTouchFloEnvManager();
            // Removing first makes the start state known, whether or not an earlier run left the
            // shortcut behind.
            manager.RemoveAsStartUp();
            Assert.False(manager.IsAutoRunned());

            manager.SetAsStartUp();
            Assert.True(manager.IsAutoRunned());
            // The shortcut file is read as text, and its content must end with the quoted
            // executable path checked below.
            string shortcut = File.ReadAllText(Path.Combine(Folders.StartUpFolder(), "FTouchFloAutoRunner.lnk"));
            Assert.EndsWith("FTouchFlo.exe\"", shortcut);

            manager.RemoveAsStartUp();
            Assert.False(manager.IsAutoRunned());
        }
    }
}
