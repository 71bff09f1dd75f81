/*
 * Drives the grid window's main menu, from page settings to exit, and checks that each choice
 * changes the live grid and survives a fresh start. Start loads a new shell and a shown form on
 * every call and records it in started, so that Dispose can put the shared menu texts back into
 * English, dispose every form and reload the default settings; the constructor only resets the
 * stores. Dialogs are answered by ModalDialogs.WhenShown handlers registered before Choose clicks
 * a main menu item by its exact text. A few tests build dialogs or a SmartListView on their own,
 * and Background is a one-key IImageDrawerProvider for those.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CommonDialog;
using DialogException;
using Microsoft.Win32;
using MivaTroEnviromentConfig;
using SmartControls;
using SmartControls.DataValue;
using SmartControls.Interfaces;
using SpeedDial;
using SpeedDial.Controls;
using SpeedDial.Model.Setting;
using SpeedDial.QuickCommand;
using SpeedDial.QuickCommand.Menu;
using SpeedDial.QuickCommand.Menu.DataValue;
using SpeedDial.Shell;
using SpeedDial.Shell.Imaging;
using Xunit;
using static Tests.SpeedDialTesting;

namespace Tests
{
    /// <summary>
    /// The grid window's page properties, default page properties, settings, registration, about
    /// and exit, chosen from its main menu. Each test starts from the shipped defaults alone.
    /// </summary>
    public class SpeedDialSettingsTests : IDisposable
    {
        /// <summary>
        /// Serves a single drawer under the key "background" and null for any other key, which is
        /// enough for a grid whose BackGroundImageKey is set to that key.
        /// </summary>
        class Background : IImageDrawerProvider
        {
            public IDrawer Picture;

            public IDrawer GetDrawerByKey(string key)
            {
                return key == "background" ? Picture : null;
            }
        }

        /// <summary>
        /// Holds every form that Start showed, including those from second starts.
        /// </summary>
        readonly List<Form> started = new List<Form>();

        public SpeedDialSettingsTests()
        {
            SpeedDialTesting.ResetStores();
        }

        public void Dispose()
        {
            // Switches the suite language back before the forms are reset and disposed.
            MivaTroSuiteEnviroments.UpdateCurrentLanguage("English");
            foreach (GridViewForm form in started)
            {
                // Gives the menu texts, which are shared, their English back.
                typeof(GridViewForm).GetMethod("UpdateCurrentLanguage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { "English" });
                form.Dispose();
            }
            // Puts the in-memory settings back to their defaults, so changes such as GridActions
            // do not reach the next test.
            SettingsProvider.LoadDefault();
        }

        /// <summary>
        /// Loads the stores and shows the grid window on its first page, as a start does.
        /// </summary>
        GridViewForm Start(out QuickCallerShell shell)
        {
            GridStarter starter = new GridStarter();
            shell = new QuickCallerShell();
            Assert.True(shell.Load(starter));
            starter.Form.Show();
            started.Add(starter.Form);
            return starter.Form;
        }

        static SmartListView Grid(GridViewForm form)
        {
            return Field<SmartListView>(form, "smartListView");
        }

        static void Choose(GridViewForm form, string text)
        {
            // Exact text match among the sub-items of the menuItemMainMenu field; Assert.Fail
            // reports an item that is missing.
            foreach (MenuItem item in Field<MenuItem>(form, "menuItemMainMenu").MenuItems)
            {
                if (item.Text == text)
                {
                    item.PerformClick();
                    return;
                }
            }
            Assert.Fail("No menu item " + text);
        }

        static void Ok(Form dialog)
        {
            // The second item of the dialog's menu confirms it.
            dialog.Menu.MenuItems[1].PerformClick();
        }

        static void ChooseLanguage(Form about, string language)
        {
            ComboBox list = (ComboBox)ModalDialogs.Find(about, "cbLanguage");
            // FindStringExact returns -1 for a missing language, and SelectedIndex -1 clears the
            // selection.
            list.SelectedIndex = list.FindStringExact(language);
            // The first menu item closes About with the chosen language.
            about.Menu.MenuItems[0].PerformClick();
        }

        [Fact]
        public void CurrentPagePropertiesSetTheGridAndLookOfThePageAndAreKept()
        {
            QuickCallerShell shell;
            GridViewForm form = Start(out shell);
            ModalDialogs.WhenShown<CallTreeItemAppearanceForm>(delegate(CallTreeItemAppearanceForm dialog)
            {
                // Four columns, two rows, and both the text and image boxes cleared.
                dialog.SelectedGridColumCount = 4;
                dialog.SelectedGridRowCount = 2;
                ((CheckBox)ModalDialogs.Find(dialog, "cbShow")).Checked = false;
                ((CheckBox)ModalDialogs.Find(dialog, "cbShowImage")).Checked = false;
                Ok(dialog);
            });

            Choose(form, "Current page properties");

            SmartListView grid = Grid(form);
            Assert.Equal(4, grid.MaxColumCount);
            Assert.Equal(2, grid.MaxRowCount);
            // These two values are how the cell reflects the cleared boxes.
            Assert.True(grid[0, 0].ImageDisablingText);
            Assert.Null(grid[0, 0].UpImageKey);

            // A second Start reloads the stores, so the same values here show that the page saved
            // them.
            grid = Grid(Start(out shell));
            Assert.Equal(4, grid.MaxColumCount);
            Assert.Equal(2, grid.MaxRowCount);
            // Tools is still at (0,0) in the new grid.
            Assert.Equal("Tools", grid[0, 0].Title);
            Assert.True(grid[0, 0].ImageDisablingText);
            Assert.Null(grid[0, 0].UpImageKey);
        }

        [Fact]
        public void CurrentPagePropertiesOfAPageWithoutItsOwnGridSizeShowAndKeepTheGridOfTheSettings()
        {
            QuickCallerShell shell;
            GridViewForm form = Start(out shell);
            int columns = 0, rows = 0;
            ModalDialogs.WhenShown<CallTreeItemAppearanceForm>(delegate(CallTreeItemAppearanceForm dialog)
            {
                columns = dialog.SelectedGridColumCount;
                rows = dialog.SelectedGridRowCount;
                Ok(dialog);
            });

            Choose(form, "Current page properties");

            // The page has no grid size of its own, so the dialog shows the settings' 3 by 3, and
            // OK without changes leaves 3 by 3.
            Assert.Equal(3, columns);
            Assert.Equal(3, rows);
            Assert.Equal(3, Grid(form).MaxColumCount);
            Assert.Equal(3, Grid(form).MaxRowCount);
        }

        [Fact]
        public void DefaultPagePropertiesApplyToTheGridAndAreKept()
        {
            QuickCallerShell shell;
            GridViewForm form = Start(out shell);
            ModalDialogs.WhenShown<PageEditForm>(delegate(PageEditForm dialog)
            {
                dialog.IsShowGrid = false;
                dialog.SelectedFontName = FontFamily.GenericSerif.Name;
                dialog.SelectedFontSize = 12;
                dialog.SelectedTextColor = Color.Blue;
                dialog.SelecedBackGroundColor = Color.Yellow;
                Ok(dialog);
            });

            Choose(form, "Default page properties");

            // The same checks run on the live form and on a fresh start.
            foreach (SmartListView grid in new SmartListView[] { Grid(form), Grid(Start(out shell)) })
            {
                Assert.False(grid.ShowGrid);
                Assert.Equal(FontFamily.GenericSerif.Name, grid.Font.Name);
                Assert.Equal(12, grid.Font.Size);
                Assert.Equal(Color.Blue.ToArgb(), grid.ForeColor.ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), grid.BackColor.ToArgb());
                // The grid is drawn anew: a grid line's place shows the background.
                Assert.Equal(Color.Yellow.ToArgb(), ((Bitmap)grid.BackBuffer).GetPixel(grid.CellWidth - 1, grid.Height - 2).ToArgb());
            }
        }

        [Fact]
        public void ASizeTypedIntoDefaultPagePropertiesApplies()
        {
            QuickCallerShell shell;
            GridViewForm form = Start(out shell);
            ModalDialogs.WhenShown<PageEditForm>(delegate(PageEditForm dialog)
            {
                // A typed size rather than one picked from the list.
                ModalDialogs.Find(dialog, "cbFontSize").Text = "50";
                Ok(dialog);
            });

            Choose(form, "Default page properties");

            Assert.Equal(50, Grid(form).Font.Size);
        }

        static string SaveBluePicture(string name)
        {
            // Overwritten on every run.
            string file = Path.Combine(Path.GetTempPath(), name);
            using (Bitmap picture = new Bitmap(8, 8))
            {
                using (Graphics g = Graphics.FromImage(picture))
                {
                    // Solid blue, so B > R tells it apart from grey, where R equals B.
                    g.Clear(Color.Blue);
                }
                picture.Save(file, ImageFormat.Png);
            }
            return file;
        }

        [Fact]
        public void ChoosingTheSystemBackgroundAfterACustomPictureDrawsItAtOnce()
        {
            string file = SaveBluePicture("custom.png");
            // Saved before Start, so the first load takes the picture, with grid lines off.
            SettingsProvider.GridBackGroundImageSettings.ImageFileName = file;
            SettingsProvider.IsGridShow = false;
            SettingsProvider.Save();
            QuickCallerShell shell;
            GridViewForm form = Start(out shell);
            SmartListView grid = Grid(form);
            // A place of the grid line, which shows the background through the cell's colour.
            Func<Color> background = () => ((Bitmap)grid.BackBuffer).GetPixel(grid.CellWidth - 1, grid.Height - 2);
            // The custom picture loads on the loader thread.
            for (int i = 0; i < 100 && background().B == background().R; i++)
            {
                // Up to 100 rounds of 50 ms while the loader works.
                System.Threading.Thread.Sleep(50);
                Application.DoEvents();
            }
            // The blue picture is drawn.
            Assert.True(background().B > background().R);
            ModalDialogs.WhenShown<PageEditForm>(delegate(PageEditForm dialog)
            {
                ((RadioButton)ModalDialogs.Find(dialog, "rbSystemBgSettings")).Checked = true;
                // Switching to the system background is confirmed here.
                Ok(dialog);
            });

            Choose(form, "Default page properties");

            // The skin's SystemWaterMark.png is grey.
            Assert.Equal(background().R, background().B);
        }

        [Fact]
        public void ABackgroundPictureDrawnAnewForOneCellLeavesTheOtherCells()
        {
            string file = SaveBluePicture("background.png");
            // A grid on its own, 90 by 30, in three cells of 30 by 30.
            SmartListView grid = new SmartListView(new Container());
            grid.Size = new Size(90, 30);
            grid.MaxColumCount = 3;
            grid.MaxRowCount = 1;
            // The drawer is made from the blue picture.
            grid.ImageDrawerProvider = new Background { Picture = new DrawerFactory().CreateDrawer(file) };
            grid.BackGroundImageKey = "background";
            CellItem red = new CellItem();
            // Cell 0 is drawn red over the background.
            red.upColor = Color.Red;
            grid[0] = red;

            // Setting cell 1 redraws only that cell.
            grid[1] = new CellItem();

            // (15,15) is the centre of cell 0, which must still be red.
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)grid.BackBuffer).GetPixel(15, 15).ToArgb());
        }

        [Fact]
        public void ABackgroundPictureAndTheSettingsAfterItComeBackAsSaved()
        {
            // Save, reset to defaults, then Load: the reset in between proves the values come back
            // from the file.
            SettingsProvider.GridBackGroundImageSettings.ImageFileName = "picture.png";
            SettingsProvider.GridActions.AutoHide = false;
            SettingsProvider.Save();
            SettingsProvider.LoadDefault();

            SettingsProvider.Load();

            Assert.Equal("picture.png", SettingsProvider.GridBackGroundImageSettings.ImageFileName);
            Assert.False(SettingsProvider.GridActions.AutoHide);
        }

        [Fact]
        public void DefaultPagePropertiesShowTheirBackgroundTab()
        {
            PageEditForm dialog = new PageEditForm();
            dialog.Show();
            try
            {
                TabControl tabs = (TabControl)ModalDialogs.Find(dialog, "tabControl");
                // Tab 1 is the background tab; its header's centre is turned from tab control
                // coordinates into dialog client coordinates.
                Rectangle tab = tabs.GetTabRect(1);
                Point centre = dialog.PointToClient(tabs.PointToScreen(new Point(tab.X + tab.Width / 2, tab.Y + tab.Height / 2)));

                // The child found at that point must be panelTabCtrl.
                Assert.Same(ModalDialogs.Find(dialog, "panelTabCtrl"), dialog.GetChildAtPoint(centre));
            }
            finally
            {
                dialog.Dispose();
            }
        }

        [Fact]
        public void APictureThatFailsToLoadLeavesTheBackgroundPictureBefore()
        {
            string file = Path.Combine(Path.GetTempPath(), "picked.bmp");
            using (Bitmap picture = new Bitmap(8, 8))
            {
                picture.Save(file, ImageFormat.Bmp);
            }
            PageEditForm dialog = new PageEditForm();
            dialog.DrawerFactory = new DrawerFactory();
            // Calls the private loader directly, first with a good file.
            MethodInfo pick = typeof(PageEditForm).GetMethod("loadThumbImageByFileName", BindingFlags.Instance | BindingFlags.NonPublic);
            pick.Invoke(dialog, new object[] { file });
            // The answer for the error dialog is registered before the failing load; its first
            // menu item closes it.
            ModalDialogs.WhenShown<ExceptionForm>(delegate(ExceptionForm error) { error.Menu.MenuItems[0].PerformClick(); });

            // The missing file makes this load fail.
            pick.Invoke(dialog, new object[] { Path.Combine(Path.GetTempPath(), "missing.bmp") });

            // Width 8 and the file name remain from the first load.
            Assert.Equal(8, dialog.BackGroundImageDrawer.Width);
            Assert.Equal(file, dialog.BackGroundFileName);
            dialog.Dispose();
        }

        [Fact]
        public void AMainMenuItemWithoutItsCommandDoesNothing()
        {
            // A MenuInfo naming a command that no service provides; the click must not throw.
            MenuItem item = new MenuItemFactory().CreateMenuItem(new MenuInfo("Gone", "NoSuchCommand"), new UICommandService());

            item.PerformClick();
        }

        [Fact]
        public void SettingsApplyAreKeptAndRestoreBringsBackTheDefaults()
        {
            QuickCallerShell shell;
            GridViewForm form = Start(out shell);
            // Removing Web leaves two children, which Restore all must bring back to three.
            shell.RemoveCallItem(shell.RootItem.Childs[0].Childs[2]);
            bool doubleTapAfterRestore = true;
            ModalDialogs.WhenShown<OptionForm>(delegate(OptionForm dialog)
            {
                CheckBox doubleTap = (CheckBox)ModalDialogs.Find(dialog, "cbDoubleTap");
                // Checked, then reset by Restore all on tab 1, and the reset state is captured.
                doubleTap.Checked = true;
                ((TabControl)ModalDialogs.Find(dialog, "tabControl")).SelectedIndex = 1;
                ((Button)ModalDialogs.Find(dialog, "btnRestoreAll")).PerformClick();
                doubleTapAfterRestore = doubleTap.Checked;
                // Checked again, with auto hide on, before OK.
                doubleTap.Checked = true;
                ((CheckBox)ModalDialogs.Find(dialog, "cbAutoHide")).Checked = true;
                Ok(dialog);
            });

            Choose(form, "Settings...");

            Assert.False(doubleTapAfterRestore);
            // Restore all brought Web back.
            Assert.Equal(3, shell.RootItem.Childs[0].Childs.Count);
            // With auto hide on, the form has an _autoHideTimer.
            Assert.NotNull(Field<object>(form, "_autoHideTimer"));
            SmartListView grid = Grid(form);
            // Selects (0,0), the folder.
            grid.SelectedColIndx = 0;
            grid.SelectedRowIndx = 0;
            object folder = grid[0, 0].Value;
            // With double tap on, the single click handler no longer opens the folder.
            typeof(GridViewForm).GetMethod("smartListView_CellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { grid, new CellClickEventArgs() });
            Assert.NotSame(folder, shell.CurrentLevelItem);
            // The double click handler opens it.
            typeof(GridViewForm).GetMethod("smartListView_DoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { grid, EventArgs.Empty });
            Assert.Same(folder, shell.CurrentLevelItem);

            // A fresh start also has the timer, since the setting was kept.
            Assert.NotNull(Field<object>(Start(out shell), "_autoHideTimer"));
            Assert.True(SettingsProvider.GridActions.ActionByDoubleClick);
        }

        [Fact]
        public void RegistrationAndAboutOpenTheSuiteDialogsAndALanguageChosenInAboutTranslatesEveryMenuItem()
        {
            QuickCallerShell shell;
            GridViewForm form = Start(out shell);
            bool registration = false;
            ModalDialogs.WhenShown<RegisterForm>(delegate(RegisterForm dialog)
            {
                registration = true;
                // The first menu item closes the registration dialog.
                dialog.Menu.MenuItems[0].PerformClick();
            });
            Choose(form, "Registration...");
            Assert.True(registration);

            Dictionary<MenuItem, string> english = new Dictionary<MenuItem, string>();
            // Records the English text of every MenuItem field that is not a separator and not
            // empty.
            foreach (FieldInfo field in typeof(GridViewForm).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                MenuItem item = field.GetValue(form) as MenuItem;
                if (item != null && item.Text != "-" && item.Text != "")
                {
                    english[item] = item.Text;
                }
            }
            ModalDialogs.WhenShown<AboutForm>(delegate(AboutForm dialog) { ChooseLanguage(dialog, "Russian"); });

            Choose(form, "About...");

            foreach (KeyValuePair<MenuItem, string> item in english)
            {
                // Every recorded text has changed since Russian was chosen.
                Assert.NotEqual(item.Value, item.Key.Text);
            }
            Menu.MenuItemCollection mainMenu = Field<MenuItem>(form, "menuItemMainMenu").MenuItems;
            // The last main menu item's Russian text, the same text ExitSaves uses to exit.
            Assert.Equal("Выход", mainMenu[mainMenu.Count - 1].Text);
        }

        [Fact]
        public void ExitSavesAndTheNextStartShowsEveryChange()
        {
            // Removes IsFirstAppRun, so Run starts without a stored value for it.
            RegistryKey runState = Registry.LocalMachine.CreateSubKey(@"Software\JalnoVex\MivaTro");
            runState.DeleteValue("IsFirstAppRun", false);
            runState.Close();
            ModalDialogs.WhenShown<OptionForm>(delegate(OptionForm dialog)
            {
                ((CheckBox)ModalDialogs.Find(dialog, "cbDoubleTap")).Checked = true;
                Ok(dialog);
            });
            // Nested handlers: these answers are registered only once the GridViewForm shows
            // inside Run.
            ModalDialogs.WhenShown<GridViewForm>(delegate(GridViewForm form)
            {
                ModalDialogs.WhenShown<CallTreeItemAppearanceForm>(delegate(CallTreeItemAppearanceForm dialog)
                {
                    dialog.SelectedGridColumCount = 4;
                    Ok(dialog);
                });
                Choose(form, "Current page properties");
                ModalDialogs.WhenShown<PageEditForm>(delegate(PageEditForm dialog)
                {
                    dialog.SelectedTextColor = Color.Blue;
                    Ok(dialog);
                });
                Choose(form, "Default page properties");
                ModalDialogs.WhenShown<AboutForm>(delegate(AboutForm dialog) { ChooseLanguage(dialog, "Russian"); });
                Choose(form, "About...");
                // The exit item is chosen by its Russian text, because the language was switched
                // just before; Run returns after it.
                Choose(form, "Выход");
            });

            // Runs the program's own start path, which returns after the exit above.
            QuickCallerShell.Run(new ReflectorCreator(false), new string[0]);

            // Reset in memory, so the next check can only pass on the saved value.
            SettingsProvider.GridActions.ActionByDoubleClick = false;
            QuickCallerShell shell;
            GridViewForm next = Start(out shell);
            // The contact info file was written on exit.
            Assert.True(File.Exists(SettingsProvider.contactInfFileName));
            Assert.True(SettingsProvider.GridActions.ActionByDoubleClick);
            Assert.Equal(4, Grid(next).MaxColumCount);
            Assert.Equal(Color.Blue.ToArgb(), Grid(next).ForeColor.ToArgb());
            // The Up item keeps the Russian language on the next start.
            Assert.Equal("Вверх", Field<MenuItem>(next, "menuItemUp").Text);
        }
    }
}
