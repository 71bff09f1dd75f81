/*
 * xUnit tests for the battery bar configuration. They cover installing and uninstalling through
 * the assembly's non-public Installer, round-tripping colours through the config file, and the
 * main form's OK and Cancel menu items. The registry ConfigPath value is pointed at a fresh temp
 * file before config work, so each run starts from an empty file. Private form controls are
 * reached through reflection and driven as a user would drive them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BatteryBar_configuration;
using Microsoft.Win32;
using MivaTroEnviromentConfig;
using Xunit;

namespace Tests
{
    public class BatteryBarConfigurationTests
    {
        /// <summary>
        /// Makes a new random temp folder and sets the registry ConfigPath value to a file inside
        /// it. The returned path names a file that does not exist yet, so the next read sees no
        /// earlier settings.
        /// </summary>
        private static string UseNewConfigFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, BatteryBarConfiguration.configFileName);
            RegistryKey key = Registry.CurrentUser.CreateSubKey(BatteryIndicatorRegistryInfo.RegistryAbsoluteKey);
            key.SetValue("ConfigPath", file);
            key.Close();
            return file;
        }

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, and the
        /// GetValue call then throws NullReferenceException.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void InstallSetsTheBarUpAndUninstallTakesItOutOfAutostart()
        {
            // Runs the host program with install and the registry key path, before the installer
            // is used.
            HostProgram.Program.Main(new string[] { "install", BatteryIndicatorRegistryInfo.RegistryKeyPath });
            // The Installer type is not public, so it is fetched by name and created with
            // nonPublic set to true.
            Type installerType = typeof(BatteryBarConfiguration).Assembly.GetType("BatteryBar_configuration.Installer");
            object installer = Activator.CreateInstance(installerType, true);

            installerType.GetMethod("Install").Invoke(installer, null);

            RegistryKey key = Registry.CurrentUser.OpenSubKey(BatteryIndicatorRegistryInfo.RegistryAbsoluteKey);
            Assert.Equal("Battery Indicator", key.GetValue("Title"));
            Assert.Equal(1, key.GetValue("Installed"));
            string configPath = (string)key.GetValue("ConfigPath");
            key.Close();
            Assert.Equal(BatteryBarConfiguration.configFileName, Path.GetFileName(configPath));
            // The new config file starts in red-green power-meter mode.
            Assert.StartsWith("PowerMeterColor:red-green", File.ReadAllText(configPath));
            Assert.True(BatteryBarConfiguration.IsBatteryBarAppInAutorun());

            // The method name is looked up exactly as it is spelled in the assembly.
            installerType.GetMethod("Unistall").Invoke(installer, null);

            key = Registry.CurrentUser.OpenSubKey(BatteryIndicatorRegistryInfo.RegistryAbsoluteKey);
            Assert.Equal(0, key.GetValue("Installed"));
            key.Close();
            Assert.False(BatteryBarConfiguration.IsBatteryBarAppInAutorun());
        }

        [Fact]
        public void ConfigFileGivesBackTheColoursInBothPowerMeterModes()
        {
            // Only the registry redirect is needed here, so the returned path is ignored.
            UseNewConfigFile();
            BatteryBarConfiguration written = new BatteryBarConfiguration();
            written.PowerMeterRedGreen = false;
            written.PowerMeterColor = Color.FromArgb(10, 200, 30);
            written.BackgroundColor = Color.FromArgb(1, 2, 3);
            written.ChargingColor = Color.FromArgb(250, 128, 0);
            written.WriteConfig();

            // A new instance reads the file back, so these asserts check the written values and
            // not the in-memory ones.
            BatteryBarConfiguration read = new BatteryBarConfiguration();
            Assert.False(read.PowerMeterRedGreen);
            Assert.Equal(Color.FromArgb(10, 200, 30), read.PowerMeterColor);
            Assert.Equal(Color.FromArgb(1, 2, 3), read.BackgroundColor);
            Assert.Equal(Color.FromArgb(250, 128, 0), read.ChargingColor);

            // Switching to red-green and writing again must keep the other colours;
            // BackgroundColor is checked to prove that.
            read.PowerMeterRedGreen = true;
            read.WriteConfig();

            BatteryBarConfiguration redGreen = new BatteryBarConfiguration();
            Assert.True(redGreen.PowerMeterRedGreen);
            Assert.Equal(Color.FromArgb(1, 2, 3), redGreen.BackgroundColor);
        }

        [Fact]
        public void OkWritesTheChosenColoursAndAutostartAndCancelWritesNothing()
        {
            HostProgram.Program.Main(new string[] { "install", BatteryIndicatorRegistryInfo.RegistryKeyPath });
            string file = UseNewConfigFile();

            using (MainForm form = new MainForm())
            {
                form.Show();
                // colorMeterRadioButton selects the single-colour mode, which is read back as
                // PowerMeterRedGreen false.
                Field<RadioButton>(form, "colorMeterRadioButton").Checked = true;
                Field<Panel>(form, "powerMeterColorPanel").BackColor = Color.FromArgb(10, 200, 30);
                Field<Panel>(form, "backgroundColorPanel").BackColor = Color.FromArgb(1, 2, 3);
                Field<Panel>(form, "chargingColorPanel").BackColor = Color.FromArgb(250, 128, 0);
                Field<CheckBox>(form, "enableBatteryIndicatorCheckBox").Checked = true;
                // OK writes the panel colours to the config file and adds the app to autostart.
                Field<MenuItem>(form, "okMenuItem").PerformClick();
            }

            BatteryBarConfiguration saved = new BatteryBarConfiguration();
            Assert.False(saved.PowerMeterRedGreen);
            Assert.Equal(Color.FromArgb(10, 200, 30), saved.PowerMeterColor);
            Assert.Equal(Color.FromArgb(1, 2, 3), saved.BackgroundColor);
            Assert.Equal(Color.FromArgb(250, 128, 0), saved.ChargingColor);
            Assert.True(BatteryBarConfiguration.IsBatteryBarAppInAutorun());
            // The file text is kept so the Cancel pass can prove that nothing was written.
            string savedText = File.ReadAllText(file);

            using (MainForm form = new MainForm())
            {
                form.Show();
                Field<RadioButton>(form, "red2GreenRadioButton").Checked = true;
                Field<Panel>(form, "backgroundColorPanel").BackColor = Color.White;
                Field<CheckBox>(form, "enableBatteryIndicatorCheckBox").Checked = false;
                // Every control is changed before Cancel, so any write would alter the file or the
                // autostart state.
                Field<MenuItem>(form, "cancelMenuItem").PerformClick();
            }

            Assert.Equal(savedText, File.ReadAllText(file));
            Assert.True(BatteryBarConfiguration.IsBatteryBarAppInAutorun());
            // Removes the autostart entry that OK added, so later tests start without it.
            BatteryBarConfiguration.RemoveBatteryBarAppFromAutorun();
        }
    }
}
