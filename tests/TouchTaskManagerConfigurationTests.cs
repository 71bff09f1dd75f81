/*
 * Drives the task manager's configuration window through reflection: Field reaches its private
 * controls and Call its private handlers. The constructor runs the host program's install, so
 * every test starts from the registry state that install writes. The tests check that the window
 * shows the stored state and that exclusions are kept by bare file name without duplicates. They
 * also check that OK saves while Cancel discards, and that a language picked in the About dialog
 * retranslates the window.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EnvironmentConfig.DataValue;
using Microsoft.Win32;
using MivaTroEnviromentConfig;
using TouchTaskManager_Configuration;
using Xunit;

namespace Tests
{
    public class TouchTaskManagerConfigurationTests
    {
        public TouchTaskManagerConfigurationTests()
        {
            // The state the host's installer leaves: AppPath and ShowFooter, no exclusions.
            HostProgram.Program.Main(new string[] { "install", TouchTaskManagerRegistryInfo.SubKey });
            // Earlier tests leave exclusions and an autostart entry behind, and install does not
            // remove them.
            Registry.CurrentUser.DeleteSubKeyTree(TouchTaskManagerRegistryInfo.RegistryKeyPath + "Exclusions", false);
            Configuration.RemoveAppFromAutorun();
        }

        private static T Field<T>(object form, string name)
        {
            // Reads a non-public instance field by name and casts it; a wrong name gives a null
            // FieldInfo and so an exception on GetValue.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static void Call(object form, string method, params object[] args)
        {
            // Invokes a non-public instance method; event handlers get their sender and EventArgs
            // through args.
            form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        [Fact]
        public void WindowOpensWithTheStoredState()
        {
            Configuration.SetShowFooter(false);
            Configuration.SetCloseOnXButtonClick(true);
            Configuration.PutAppInAutorun();

            using (MainForm form = new MainForm())
            {
                Assert.True(Field<RadioButton>(form, "enableRadioButton").Checked);
                Assert.False(Field<RadioButton>(form, "disableRadioButton").Checked);
                Assert.False(Field<CheckBox>(form, "showFooterCheckBox").Checked);
                Assert.True(Field<CheckBox>(form, "closeOnClickCheckBox").Checked);
            }
        }

        [Fact]
        public void ExclusionsAreAddedByNameOnceAndDeleted()
        {
            using (MainForm form = new MainForm())
            {
                ListBox list = Field<ListBox>(form, "excludeListBox");
                // Folders and extensions are stripped, so both calc paths become "calc", which is
                // kept once, and "notes" is kept as it is.
                Call(form, "AddByFilename", "/usr/local/bin/calc.exe");
                Call(form, "AddByFilename", "/opt/calc.exe");
                Call(form, "AddByFilename", "notes");
                Assert.Equal(new object[] { "calc", "notes" }, list.Items.Cast<object>());

                list.SelectedIndex = 0;
                // With index 0 selected, the delete handler removes "calc".
                Call(form, "deleteButton_Click", null, EventArgs.Empty);
                Assert.Equal(new object[] { "notes" }, list.Items.Cast<object>());
            }
        }

        [Fact]
        public void OkSavesTheSettingsAndAutostartAndCancelSavesNothing()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                Field<CheckBox>(form, "showFooterCheckBox").Checked = false;
                Field<CheckBox>(form, "closeOnClickCheckBox").Checked = true;
                Call(form, "AddByFilename", "calc.exe");
                Field<RadioButton>(form, "enableRadioButton").Checked = true;
                Field<MenuItem>(form, "okMenuItem").PerformClick();
            }
            // The settings are read after the form is disposed, so OK must already have written
            // them to the registry.
            Assert.False(Configuration.ShowFooter());
            Assert.True(Configuration.IsCloseOnXButtonClick());
            Assert.Equal("calc", Configuration.GetExcludeList().ExApps[0].Path);
            Assert.True(Configuration.IsAppInAutorun());

            // Cancel throws away every change: the footer stays off, notes.exe is not added, and
            // autostart stays on.
            using (MainForm form = new MainForm())
            {
                form.Show();
                Field<CheckBox>(form, "showFooterCheckBox").Checked = true;
                Call(form, "AddByFilename", "notes.exe");
                Field<RadioButton>(form, "disableRadioButton").Checked = true;
                Field<MenuItem>(form, "cancelMenuItem").PerformClick();
            }
            Assert.False(Configuration.ShowFooter());
            Assert.Single(Configuration.GetExcludeList().ExApps);
            Assert.True(Configuration.IsAppInAutorun());

            using (MainForm form = new MainForm())
            {
                form.Show();
                // Choosing disable and pressing OK removes the autostart entry.
                Field<RadioButton>(form, "disableRadioButton").Checked = true;
                Field<MenuItem>(form, "okMenuItem").PerformClick();
            }
            Assert.False(Configuration.IsAppInAutorun());
        }

        [Fact]
        public void LanguageChosenInAboutTranslatesTheWindow()
        {
            using (MainForm form = new MainForm())
            {
                try
                {
                    // ModalDialogs.Find gets the language box from the About dialog. Picking
                    // Russian there must retitle the X button tab at once, and the finally puts
                    // English back for the other tests.
                    ComboBox languages = (ComboBox)ModalDialogs.Find(form, "cbLanguage");
                    languages.SelectedItem = languages.Items.Cast<ProductLangInfo>().First(l => l.CurrentLang == "Russian");
                    Assert.Equal("Кнопка X", Field<TabPage>(form, "xButtonTabPage").Text);
                }
                finally
                {
                    MivaTroSuiteEnviroments.UpdateCurrentLanguage("English");
                }
            }
        }
    }
}
