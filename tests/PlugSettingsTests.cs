/*
 * Drives the plugin's settings forms as a user would. GeneralSettings is built the way the
 * program's start builds it, controls are found by name and set, and the private OK and Cancel
 * menu items are clicked through reflection. The tests then read back what was written under the
 * plugin's registry key. Most tests clear that key first, so each starts from defaults or from
 * values it writes itself. Page dialogs are reached through the Pages tab, and the language is
 * reset to English because the chosen language outlives a single test.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DialogException;
using l10n;
using Microsoft.Win32;
using MivaTroEnviromentConfig;
using PlugSettings;
using Xunit;

namespace Tests
{
    public class PlugSettingsTests
    {
        /// <summary>
        /// Root of everything the forms store; each form writes under its own subkey: General,
        /// DateTime or Weather.
        /// </summary>
        private const string PluginKey = @"Software\JalnoVex\MivaTro\Plugin";

        /// <summary>
        /// The program's start as Main makes it (Localizator before the form); fresh removes the
        /// plugin's settings first.
        /// </summary>
        private static GeneralSettings OpenGeneralSettings(bool fresh)
        {
            if (fresh)
            {
                Registry.CurrentUser.DeleteSubKeyTree(PluginKey, false);
            }
            StartupClass.Localizator = new Localization("TouchPlugin-Configuration", MivaTroSuiteEnviroments.CreateSuiteInfo());
            GeneralSettings form = new GeneralSettings();
            // Show followed by DoEvents lets the form's load handling run before the test reads
            // its controls.
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            // Looks the control up by its Name through ModalDialogs.Find; the cast throws if the
            // control found has another type.
            return (T)ModalDialogs.Find(form, name);
        }

        /// <summary>
        /// The menu items are private fields, so they are fetched by reflection and clicked
        /// directly; DoEvents then lets the resulting close and dispose finish.
        /// </summary>
        private static void Menu(Form form, string field)
        {
            ((MenuItem)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).PerformClick();
            Application.DoEvents();
        }

        private static void ShowTab(GeneralSettings form, string tab)
        {
            Find<TabControl>(form, "GeneralTabControl").SelectedTab = Find<TabPage>(form, tab);
            Application.DoEvents();
        }

        private static object Stored(string subKey, string name)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(PluginKey + @"\" + subKey);
            // Returns null both when the subkey is missing and when the value is, so tests can
            // assert that nothing was written.
            return key == null ? null : key.GetValue(name);
        }

        /// <summary>
        /// Opens the settings dialog of a page through the Pages tab's Settings button.
        /// </summary>
        private static T OpenPageSettings<T>(GeneralSettings general, int page) where T : Form
        {
            ShowTab(general, "PagesTab");
            ListView pages = Find<ListView>(general, "TabsListView");
            pages.Items[page].Focused = true;
            pages.Items[page].Selected = true;
            Find<Button>(general, "SettingsButton").PerformClick();
            Application.DoEvents();
            // Returns the first open form of type T, or null when the click opened none.
            foreach (Form form in Application.OpenForms)
            {
                if (form is T)
                    return (T)form;
            }
            return null;
        }

        [Fact]
        public void GeneralSettingsOnAFreshRegistryKeepsOnePageAndOkSavesUnderGeneral()
        {
            GeneralSettings form = OpenGeneralSettings(true);
            ComboBox skins = Find<ComboBox>(form, "SkinComboBox");
            ListView pages = Find<ListView>(form, "TabsListView");
            ComboBox mainPage = Find<ComboBox>(form, "MainPageComboBox");

            // A fresh registry lists the one installed skin plus a last entry that leads to the
            // gallery of more skins.
            Assert.Equal(new object[] { "Touch Default", "More Skins..." }, skins.Items.Cast<object>());
            Assert.Equal(0, skins.SelectedIndex);
            Assert.Equal(4, mainPage.Items.Count);
            // Unchecking every page one at a time, with DoEvents between, is expected to leave the
            // last page (index 3) checked. The main-page list then holds only the pages still
            // visible.
            for (int i = 0; i < pages.Items.Count; i++)
            {
                pages.Items[i].Checked = false;
                Application.DoEvents();
            }
            Assert.True(pages.Items[3].Checked);
            Assert.Equal(new object[] { "Player" }, mainPage.Items.Cast<object>());
            ShowTab(form, "MainPageTab");
            Find<CheckBox>(form, "AfterHibCheckBox").Checked = true;
            Find<CheckBox>(form, "IACCheckBox").Checked = true;
            Find<TrackBar>(form, "IACTrackBar").Value = 20;

            Menu(form, "menuItemOK");

            Assert.True(form.IsDisposed);
            // TabsVisibility holds one bit per page, with page i at bit i: only page 3 visible
            // gives 1 << 3 = 0x08.
            Assert.Equal(new byte[] { 0x08 }, Stored("General", "TabsVisibility"));
            Assert.Equal("Touch Default", Stored("General", "SkinName"));
            Assert.Equal(MivaTroSuiteEnviroments.GenSkinsInfo()[0].skinDirectory, Stored("General", "SkinPath"));
            // MainPageIndex 0 counts within the main-page list, which now holds only Player.
            Assert.Equal(0, Stored("General", "MainPageIndex"));
            Assert.Equal(1, Stored("General", "AfterHib"));
            // AfterOver is written as 0 although it was never touched; compare the Cancel test,
            // where AfterHib stays absent.
            Assert.Equal(0, Stored("General", "AfterOver"));
            Assert.Equal(20, Stored("General", "IACDelay"));
        }

        [Fact]
        public void GeneralSettingsShowsStoredSettingsTranslatesOnALanguageChangeAndCancelSavesNothing()
        {
            Registry.CurrentUser.DeleteSubKeyTree(PluginKey, false);
            RegistryKey key = Registry.CurrentUser.CreateSubKey(PluginKey + @"\General");
            // 0x05 sets bits 0 and 2, so pages 0 and 2 show as checked and the main-page list
            // holds just those two; the stored index 1 selects the second of them.
            key.SetValue("TabsVisibility", new byte[] { 0x05 }, RegistryValueKind.Binary);
            key.SetValue("SkinName", "Touch Default");
            key.SetValue("MainPageIndex", 1);
            key.SetValue("AfterOver", 1);
            // Only a delay is stored, yet the IAC check box is expected to be ticked and its track
            // bar enabled.
            key.SetValue("IACDelay", 30);
            key.Close();
            GeneralSettings form = OpenGeneralSettings(false);
            try
            {
                ListView pages = Find<ListView>(form, "TabsListView");
                ComboBox mainPage = Find<ComboBox>(form, "MainPageComboBox");
                Assert.Equal(new[] { true, false, true, false }, pages.Items.Cast<ListViewItem>().Select(item => item.Checked));
                Assert.Equal(new object[] { "Home", "Launcher" }, mainPage.Items.Cast<object>());
                Assert.Equal(1, mainPage.SelectedIndex);
                Assert.True(Find<CheckBox>(form, "AfterOverCheckBox").Checked);
                Assert.True(Find<CheckBox>(form, "IACCheckBox").Checked);
                Assert.Equal(30, Find<TrackBar>(form, "IACTrackBar").Value);
                Assert.True(Find<TrackBar>(form, "IACTrackBar").Enabled);

                ShowTab(form, "AboutPage");
                ComboBox languages = Find<ComboBox>(form, "cbLanguage");
                // Picking Russian on the About tab is expected to change the global language at
                // once and to retranslate tab texts, list items and main-page entries without
                // reopening the form.
                languages.SelectedIndex = languages.FindStringExact("Russian");
                Application.DoEvents();
                Assert.Equal("Russian", MivaTroSuiteEnviroments.CurrentLanguage());
                Assert.Equal("Скин", Find<TabPage>(form, "SkinTab").Text);
                Assert.Equal("Главная", pages.Items[0].Text);
                Assert.Equal("Главная", mainPage.Items[0]);

                ShowTab(form, "MainPageTab");
                Find<CheckBox>(form, "AfterOverCheckBox").Checked = false;
                // Cancel leaves the stored AfterOver at 1 and writes no AfterHib value at all.
                Menu(form, "menuItemCancel");

                Assert.True(form.IsDisposed);
                Assert.Equal(1, Stored("General", "AfterOver"));
                Assert.Null(Stored("General", "AfterHib"));
            }
            finally
            {
                // The language choice is kept outside the form, so it is reset for the tests that
                // follow, even when an assertion fails.
                MivaTroSuiteEnviroments.UpdateCurrentLanguage("English");
            }
        }

        [Fact]
        public void GeneralSettingsShowsAKeyWithoutPageVisibility()
        {
            Registry.CurrentUser.DeleteSubKeyTree(PluginKey, false);
            RegistryKey key = Registry.CurrentUser.CreateSubKey(PluginKey + @"\General");
            key.SetValue("AfterOver", 1);
            key.Close();
            GeneralSettings form = OpenGeneralSettings(false);

            Assert.True(Find<CheckBox>(form, "AfterOverCheckBox").Checked);
            // With no TabsVisibility value, all four pages count as visible.
            Assert.Equal(4, Find<ComboBox>(form, "MainPageComboBox").Items.Count);
            Menu(form, "menuItemCancel");
        }

        [Fact]
        public void OkAfterMoreSkinsWithAStoredSkinNotInstalledKeepsItAndSavesTheRest()
        {
            Registry.CurrentUser.DeleteSubKeyTree(PluginKey, false);
            RegistryKey key = Registry.CurrentUser.CreateSubKey(PluginKey + @"\General");
            // 0x0F makes all four pages visible; the stored skin is one that is not installed.
            key.SetValue("TabsVisibility", new byte[] { 0x0F }, RegistryValueKind.Binary);
            key.SetValue("SkinName", "Removed");
            key.Close();
            GeneralSettings form = OpenGeneralSettings(false);
            ComboBox skins = Find<ComboBox>(form, "SkinComboBox");
            try
            {
                // The last entry is the more-skins one; choosing it may throw where no browser is
                // available, and that exception is ignored.
                skins.SelectedIndex = skins.Items.Count - 1;
            }
            catch (Exception)
            {
                // No browser here to open the gallery.
            }
            ShowTab(form, "MainPageTab");
            Find<CheckBox>(form, "AfterHibCheckBox").Checked = true;
            string error = null;

            // WhenShown catches any ExceptionForm raised during OK, keeps the text of its third
            // control and closes it so the click does not block. An error left at null means no
            // error dialog appeared.
            using (ModalDialogs.WhenShown<ExceptionForm>(delegate(ExceptionForm dialog) { error = dialog.Controls[2].Text; dialog.Close(); }))
            {
                Menu(form, "menuItemOK");
            }

            Assert.Null(error);
            // The uninstalled skin name survives OK rather than being replaced by an installed
            // skin.
            Assert.Equal("Removed", Stored("General", "SkinName"));
            Assert.Equal(1, Stored("General", "AfterHib"));
        }

        [Fact]
        public void ChoosingASkinDrawsItsPreview()
        {
            // A skin is a folder under Skins next to the assembly, with its preview at
            // Plugin/preview.jpg.
            string skin = Path.Combine(Path.GetDirectoryName(typeof(MivaTroSuiteEnviroments).Assembly.Location), "Skins", "Red");
            Directory.CreateDirectory(Path.Combine(skin, "Plugin"));
            using (Bitmap preview = new Bitmap(240, 115))
            {
                using (Graphics g = Graphics.FromImage(preview))
                {
                    g.Clear(Color.Red);
                }
                preview.Save(Path.Combine(skin, "Plugin", "preview.jpg"), ImageFormat.Jpeg);
            }
            try
            {
                GeneralSettings form = OpenGeneralSettings(true);
                ComboBox skins = Find<ComboBox>(form, "SkinComboBox");

                skins.SelectedIndex = skins.FindStringExact("Red");

                // (120, 57) is the middle of the 240 x 115 preview; the colour bounds allow for
                // JPEG compression shifting pure red.
                Color shown = ((Bitmap)Find<PictureBox>(form, "PreviewPictureBox").Image).GetPixel(120, 57);
                Assert.True(shown.R > 200 && shown.G < 60 && shown.B < 60, shown.ToString());
                form.Dispose();
            }
            finally
            {
                // The folder is removed so that the skin list in other tests holds only the
                // default skin and the more-skins entry.
                Directory.Delete(skin, true);
            }
        }

        [Fact]
        public void HomePageSettingsSaveTheDateAndTimeAndShowThemAgain()
        {
            GeneralSettings general = OpenGeneralSettings(true);
            // Page 0 opens the date and time settings; page 1 opens the weather settings.
            DateTimeSettings form = OpenPageSettings<DateTimeSettings>(general, 0);
            Find<RadioButton>(form, "TF24RadioBtn").Checked = true;
            Find<TrackBar>(form, "ColonBlinkingTrackBar").Value = 3;
            // Each asterisk stands for the separator. On save it is replaced with the SeparatorBox
            // text, so ddd, yyy*MM*dd with - becomes ddd, yyy-MM-dd. On reopening, the dialog
            // shows the asterisk form again.
            Find<ComboBox>(form, "DateFormatComboBox").Text = "ddd, yyy*MM*dd";
            Find<TextBox>(form, "SeparatorBox").Text = "-";

            Menu(form, "menuItemOK");

            Assert.Equal(1, Stored("DateTime", "TF24"));
            Assert.Equal(3, Stored("DateTime", "ColonBlinkingInterval"));
            Assert.Equal("ddd, yyy-MM-dd", Stored("DateTime", "DateFormat"));
            Assert.Equal("-", Stored("DateTime", "Separator"));

            form = OpenPageSettings<DateTimeSettings>(general, 0);
            Assert.True(Find<RadioButton>(form, "TF24RadioBtn").Checked);
            Assert.Equal(3, Find<TrackBar>(form, "ColonBlinkingTrackBar").Value);
            Assert.Equal("ddd, yyy*MM*dd", Find<ComboBox>(form, "DateFormatComboBox").Text);
            // Turning colon blinking off stores an interval of 0 rather than removing the value.
            Find<CheckBox>(form, "ColonBlinkingCheckBox").Checked = false;
            Menu(form, "menuItemOK");
            Assert.Equal(0, Stored("DateTime", "ColonBlinkingInterval"));
            // The page dialog already wrote its values on its own OK; the general form is
            // cancelled only to close it.
            Menu(general, "menuItemCancel");
        }

        [Fact]
        public void WeatherPageSettingsChooseACityFromTheShippedCodesAndShowItAgain()
        {
            GeneralSettings general = OpenGeneralSettings(true);
            WeatherSettings form = OpenPageSettings<WeatherSettings>(general, 1);
            ComboBox countries = Find<ComboBox>(form, "CountryComboBox");
            ComboBox cities = Find<ComboBox>(form, "CityComboBox");
            // The country list comes from the city-code file shipped with the program, in
            // alphabetical order, and the dialog starts on Berlin.
            Assert.Equal(new object[] { "Germany", "Russia", "United Kingdom", "Zimbabwe" }, countries.Items.Cast<object>());
            Assert.Equal("Berlin", cities.Text);

            countries.SelectedIndex = countries.FindStringExact("United Kingdom");
            cities.SelectedIndex = cities.FindStringExact("London");
            // The label shows the chosen city's code as soon as the city is picked.
            Assert.Equal("03772", Find<Label>(form, "CityCodeValueLabel").Text);
            Menu(form, "menuItemOK");

            Assert.Equal("United Kingdom", Stored("Weather", "Country"));
            Assert.Equal("London", Stored("Weather", "City"));
            Assert.Equal("03772", Stored("Weather", "CityCode"));

            form = OpenPageSettings<WeatherSettings>(general, 1);
            Assert.Equal("United Kingdom", Find<ComboBox>(form, "CountryComboBox").Text);
            Assert.Equal("London", Find<ComboBox>(form, "CityComboBox").Text);
            // Another city is picked and then cancelled, so the stored city must still be London.
            Find<ComboBox>(form, "CityComboBox").SelectedIndex = 0;
            Menu(form, "menuItemCancel");
            Assert.Equal("London", Stored("Weather", "City"));
            Menu(general, "menuItemCancel");
        }
    }
}
