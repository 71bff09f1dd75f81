/*
 * Exercises each kind of tile through the grid's context menus. The constructor writes a
 * one-contact device file and a picture under HOME, resets the stores, loads the shell, shows the
 * form, and then redirects Console, where dialling and SMS appear as lines the tests assert on.
 * Press calls Control's protected mouse handlers on the grid: the right button selects a cell and
 * sets cells.ContextMenu, the left taps it, and Menu then clicks a path in that menu. A dialog
 * opened by a menu item is answered ahead of time through ModalDialogs.WhenShown, so each test
 * registers its answer before the press that opens it. Programs are shell scripts that write to a
 * file, which Ran polls.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SmartControls;
using SmartControls.DataValue;
using SpeedDial;
using SpeedDial.Controls;
using SpeedDial.DataValue;
using SpeedDial.Model.Setting;
using SpeedDial.Shell;
using SpeedDial.View;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SpeedDial's tiles of contacts, programs, links and folders, driven through the grid's
    /// menus as a user does: a press on a cell selects it and sets its menu, then an item runs.
    /// The device's contacts hold Anna, with a picture and three numbers.
    /// </summary>
    public class SpeedDialItemsTests : IDisposable
    {
        /// <summary>
        /// Every file these tests write lives under HOME; Path.Combine throws if the variable is
        /// unset.
        /// </summary>
        static readonly string Home = Environment.GetEnvironmentVariable("HOME");
        /// <summary>
        /// WriteContact writes this file, and EditSavesTheContact reads it back to see that the
        /// device copy changed.
        /// </summary>
        static readonly string ContactsFile = Path.Combine(Home, "Device/contacts.xml");
        static readonly string Picture = Path.Combine(Home, "anna.png");

        private QuickCallerShell shell = new QuickCallerShell();
        private GridViewForm grid;
        private SmartListView cells;
        /// <summary>
        /// Collects everything written to Console from the end of the constructor on.
        /// </summary>
        private StringWriter console = new StringWriter();
        /// <summary>
        /// Taken when the instance is built, before SetOut, and restored in Dispose.
        /// </summary>
        private TextWriter oldConsole = Console.Out;

        public SpeedDialItemsTests()
        {
            SpeedDialTesting.ResetStores();
            // CreateDirectory does nothing if the directory already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(ContactsFile));
            using (Bitmap bitmap = new Bitmap(40, 40))
            {
                // A blank 40 by 40 PNG, used as the contact's picture and as the folder image.
                bitmap.Save(Picture, ImageFormat.Png);
            }
            // The mobile number 111 is what TappingAContact expects to be dialled.
            WriteContact("111");
            // A single tap acts, as by default (another test keeps its double tap in the settings).
            SettingsProvider.GridActions = GridActions.CreateEmpty();
            GridStarter creator = new GridStarter();
            Assert.True(shell.Load(creator));
            grid = creator.Form;
            grid.Show();
            Application.DoEvents();
            // Reads the form's private smartListView field.
            cells = SpeedDialTesting.Field<SmartListView>(grid, "smartListView");
            // Redirected last, so that anything written while loading and showing stays out of the
            // captured text.
            Console.SetOut(console);
        }

        public void Dispose()
        {
            // Console is restored before the form is disposed.
            Console.SetOut(oldConsole);
            grid.Dispose();
        }

        static void WriteContact(string mobile)
        {
            // Id 7 with mobile, home and business numbers; the tests expect Home to give 222 and
            // Work 333.
            File.WriteAllText(ContactsFile, "<Contacts><Contact Id=\"7\"><FirstName>Anna</FirstName><LastName>Petrova</LastName>" +
                "<MobileTelephoneNumber>" + mobile + "</MobileTelephoneNumber><HomeTelephoneNumber>222</HomeTelephoneNumber>" +
                "<BusinessTelephoneNumber>333</BusinessTelephoneNumber><Picture>" + Picture + "</Picture></Contact></Contacts>");
        }

        /// <summary>Presses and lets go on a cell: the right button selects it, the left taps it.</summary>
        void Press(int col, int row, MouseButtons button)
        {
            // Five pixels into the cell's top-left corner: for (2,1) with cells 80 by 60, that is
            // (165, 65).
            MouseEventArgs e = new MouseEventArgs(button, 1, col * cells.CellWidth + 5, row * cells.CellHeight + 5, 0);
            // Down and up use the same arguments, so there is no movement between them.
            foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
            {
                // Invoking Control's virtual methods through reflection dispatches to the grid's
                // overrides.
                typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cells, new object[] { e });
            }
            // Pumps messages so that anything queued by the press runs before the test goes on.
            Application.DoEvents();
        }

        /// <summary>The item along the path of texts (each the start of an item's text).</summary>
        static MenuItem Item(Menu menu, params string[] path)
        {
            MenuItem item = null;
            foreach (string text in path)
            {
                // Matches by prefix, and each step descends into the item found: ("Call to",
                // "Home") picks Call to, then its Home child. First throws when nothing matches,
                // which fails the test.
                item = menu.MenuItems.Cast<MenuItem>().First(i => i.Text.StartsWith(text));
                menu = item;
            }
            return item;
        }

        /// <summary>Runs an item of the menu that the selected cell has.</summary>
        void Menu(params string[] path)
        {
            // cells.ContextMenu is the menu set by the latest right press.
            Item(cells.ContextMenu, path).PerformClick();
            Application.DoEvents();
        }

        AbstractTreeItem Tile(int col, int row)
        {
            return (AbstractTreeItem)cells[col, row].Value;
        }

        /// <summary>Chooses the file of the next file dialog.</summary>
        static void PickFile(string file)
        {
            // Recognises the file dialog by its title, types the path into its editable ComboBox
            // and clicks Open.
            ModalDialogs.WhenShown(form => form.Text == "Open", form =>
            {
                All(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                All(form).OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
        }

        static Control[] All(Control parent)
        {
            // Flattens the tree depth first, with each control listed before its descendants.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }

        static void Ok(Form form)
        {
            // Finds Ok by prefix in the dialog's menu.
            Item(form.Menu, "Ok").PerformClick();
        }

        ContactTreeItem AddContact()
        {
            // Index 0 is Anna, the only contact; setting DialogResult closes the modal dialog.
            ModalDialogs.WhenShown(form => form.Text == "Choose contact", form =>
            {
                form.Controls.OfType<ListBox>().Single().SelectedIndex = 0;
                form.DialogResult = DialogResult.OK;
            });
            // (2,1) is empty on Page 1, so the right press gives the add menu.
            Press(2, 1, MouseButtons.Right);
            Menu("Add contact");
            // The new tile sits at the pressed cell.
            return (ContactTreeItem)Tile(2, 1);
        }

        [Fact]
        public void AddContactPlacesTheChosenContactAtTheCell()
        {
            ContactTreeItem tile = AddContact();

            // ExternalId comes from the contact's Id attribute, 7.
            Assert.Equal("Anna", tile.ContactInf.Name);
            Assert.Equal(7, tile.ContactInf.ExternalId);
            AbstractTreeItemList page = shell.RootItem.Childs[0].Childs;
            // The tile is appended as Page 1's last child.
            Assert.Same(tile, page[page.Count - 1]);
        }

        [Fact]
        public void TappingAContactCallsItsDefaultNumber()
        {
            AddContact();
            Press(2, 1, MouseButtons.Left);

            // The console must hold exactly this one line.
            Assert.Equal("Dialling 111", console.ToString().Trim());
        }

        [Fact]
        public void CallToDialsTheChosenNumberWhichTheCallAndSmsItemsThenShow()
        {
            AddContact();
            Press(2, 1, MouseButtons.Right);
            // Call to, Home dials 222 and makes it the number that the Call and SMS items show
            // once the next right press rebuilds the menu.
            Menu("Call to", "Home");
            Press(2, 1, MouseButtons.Right);

            Assert.Equal("Dialling 222", console.ToString().Trim());
            Assert.Equal("Call 222", Item(cells.ContextMenu, "Call ").Text);
            Assert.Equal("SMS 222", Item(cells.ContextMenu, "SMS ").Text);
        }

        [Fact]
        public void SmsWritesToTheNumberItsItemShows()
        {
            AddContact();
            Press(2, 1, MouseButtons.Right);
            Menu("Call to", "Work");
            // Pressing another cell and then back rebuilds the menu, so the SMS item carries 333.
            Press(1, 1, MouseButtons.Right);
            Press(2, 1, MouseButtons.Right);
            Menu("SMS ");

            // EndsWith, because the Work call has already written a Dialling line.
            Assert.EndsWith("SMS compose form to 333:", console.ToString().Trim());
        }

        [Fact]
        public void SmsToWritesToTheChosenNumber()
        {
            AddContact();
            Press(2, 1, MouseButtons.Right);
            Menu("SMS to", "Home");

            Assert.Equal("SMS compose form to 222:", console.ToString().Trim());
        }

        [Fact]
        public void EditSavesTheContactInTheDeviceAndTheTile()
        {
            ContactTreeItem tile = AddContact();
            ModalDialogs.WhenShown(form => form.Text == "Contact", form =>
            {
                // The seventh TextBox directly on the form takes 999, and AcceptButton confirms
                // the dialog.
                form.Controls.OfType<TextBox>().ElementAt(6).Text = "999";
                form.AcceptButton.PerformClick();
            });
            Press(2, 1, MouseButtons.Right);
            Menu("Edit");

            Assert.Equal("999", tile.ContactInf.MobilePhoneNumber);
            // The device file was rewritten with the new number.
            Assert.Contains("<MobileTelephoneNumber>999<", File.ReadAllText(ContactsFile));
        }

        [Fact]
        public void RefreshReadsTheContactBackAlsoWhenThePageEndsWithAFolder()
        {
            ContactTreeItem tile = AddContact();
            // A folder holding a folder at (0,2), so Page 1 now ends with a folder.
            QuickCallTreeFolder folder = new QuickCallTreeFolder("Box", "@Folder");
            folder.PlanarInfo = new PlanarInfo(0, 2);
            folder.Childs.Add(new QuickCallTreeFolder("Inner", "@Folder"));
            shell.AddFolderCallItem(folder);
            // The file changes after the tile exists, so Refresh has to read 555 from it.
            WriteContact("555");
            Press(2, 1, MouseButtons.Right);
            Menu("Refresh");

            Assert.Equal("555", tile.ContactInf.MobilePhoneNumber);
            Press(2, 1, MouseButtons.Right);
            // The rebuilt menu carries the refreshed number.
            Assert.Equal("Call 555", Item(cells.ContextMenu, "Call ").Text);
        }

        [Fact]
        public void PropertiesSetTheNick()
        {
            ContactTreeItem tile = AddContact();
            ModalDialogs.WhenShown<EditContactForm>(form =>
            {
                // The nick is set on the dialog's ContactInfo before Ok.
                form.ContactInfo.Nick = "Annie";
                Ok(form);
            });
            Press(2, 1, MouseButtons.Right);
            Menu("Properties");

            // The nick becomes both the tile's name and the cell's title.
            Assert.Equal("Annie", tile.Name);
            Assert.Equal("Annie", cells[2, 1].Title);
        }

        /// <summary>A program that writes "ran" and its arguments into Output.</summary>
        static string Program()
        {
            string program = Path.Combine(Home, "hello.sh");
            // The script overwrites Output with "ran" followed by its arguments.
            File.WriteAllText(program, "#!/bin/sh\necho \"ran $@\" > " + Output + "\n");
            // WaitForExit ensures the script is executable before it is used.
            System.Diagnostics.Process.Start("chmod", "+x " + program).WaitForExit();
            // Deleting the old output makes Ran wait for this run.
            File.Delete(Output);
            return program;
        }

        static readonly string Output = Path.Combine(Home, "hello.out");

        static string Ran()
        {
            // Up to 50 waits of 100 ms, five seconds in all; if the file still does not exist,
            // ReadAllText throws.
            for (int i = 0; i < 50 && !File.Exists(Output); i++)
            {
                Thread.Sleep(100);
            }
            return File.ReadAllText(Output).Trim();
        }

        [Fact]
        public void AddApplicationPicksAProgramAndTappingRunsIt()
        {
            string program = Program();
            PickFile(program);
            Press(2, 2, MouseButtons.Right);
            Menu("Add application");
            ShellCallTreeNode tile = (ShellCallTreeNode)Tile(2, 2);
            Press(2, 2, MouseButtons.Left);

            // The tile's name is the file name without its extension: hello.sh gives hello.
            Assert.Equal("hello", tile.Name);
            Assert.Equal(program, tile.ShellInf.ExecPath);
            Assert.Equal("ran", Ran());
        }

        [Fact]
        public void AddWebLinkTakesANameAndAnAddress()
        {
            ModalDialogs.WhenShown<EditApplicationForm>(form =>
            {
                Assert.Equal("http://", form.AppPath);
                form.AppName = "Example";
                form.AppPath = "http://example.org/";
                Ok(form);
            });
            Press(2, 2, MouseButtons.Right);
            Menu("Add web link");

            ShellCallTreeNode tile = (ShellCallTreeNode)Tile(2, 2);
            Assert.Equal("Example", tile.Name);
            Assert.Equal("http://example.org/", tile.ShellInf.ExecPath);
        }

        [Fact]
        public void APathThatIsGoneOffersToEditItAndTheMendedTileRuns()
        {
            string program = Program();
            string message = null;
            ModalDialogs.AnswerMessageBox("Yes", text => message = text);
            ModalDialogs.WhenShown<EditApplicationForm>(form =>
            {
                form.AppPath = program;
                form.AppParams = "a b";
                Ok(form);
            });
            // Calculator's \Windows\calc.exe does not exist here: the first tap brings the
            // message, which is answered Yes, and then the edit dialog, which sets the script and
            // the arguments "a b"; the second tap runs it.
            Press(1, 0, MouseButtons.Left);
            Press(1, 0, MouseButtons.Left);

            Assert.StartsWith("Path \\Windows\\calc.exe was not found", message);
            // The arguments reach the program as given.
            Assert.Equal("ran a b", Ran());
        }

        [Fact]
        public void PropertiesOfAProgramEditItsNameAndLook()
        {
            ModalDialogs.WhenShown<EditApplicationForm>(form =>
            {
                Assert.Equal("\\Windows\\calc.exe", form.AppPath);
                form.AppName = "Calc";
                ((CheckBox)ModalDialogs.Find(form, "cbShow")).Checked = true;
                Ok(form);
            });
            Press(1, 0, MouseButtons.Right);
            Menu("Properties");

            Assert.Equal("Calc", cells[1, 0].Title);
            // A checked cbShow becomes ShowAlways.
            Assert.Equal(ShowingTextOption.ShowAlways, Tile(1, 0).AppearanceAbstractTreeItem.TargetTextOption);
        }

        [Fact]
        public void AddFolderTakesANameAndAPictureFramedInTheImageEditor()
        {
            // The file pick, the image selector and the preview are each answered with OK, all
            // registered before the press.
            PickFile(Picture);
            ModalDialogs.WhenShown(form => form.Text == "Image Selector", form => Item(form.Menu, "OK").PerformClick());
            ModalDialogs.WhenShown(form => form.Text == "Preview", form => Item(form.Menu, "OK").PerformClick());
            ModalDialogs.WhenShown<EditFolderForm>(form =>
            {
                form.FolderName = "Games";
                // Clicking dvImage through Control.OnClick starts the picture pick that the
                // answers above complete.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(ModalDialogs.Find(form, "dvImage"), new object[] { EventArgs.Empty });
                Ok(form);
            });
            Press(2, 2, MouseButtons.Right);
            Menu("Add folder");

            AbstractTreeItem tile = Tile(2, 2);
            Assert.Equal("Games", tile.Name);
            // A thumbnail file was written for the folder's image key.
            Assert.True(File.Exists(((ThumbnalManager)shell.ImageDrawerProvider).FindThumbInf(tile.ImageKey).ThumbFile));
            // The drawer arrives later, so this polls for up to five seconds while pumping
            // messages.
            for (int i = 0; i < 50 && shell.ImageDrawerProvider.GetDrawerByKey(tile.ImageKey) == null; i++)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
            Assert.NotNull(shell.ImageDrawerProvider.GetDrawerByKey(tile.ImageKey));
        }

        [Fact]
        public void OpenShowsTheFolder()
        {
            Press(0, 0, MouseButtons.Right);
            // The folder at (0,0) is Tools.
            Menu("Open");

            Assert.Equal("Tools", shell.CurrentLevelItem.Name);
        }

        [Fact]
        public void PropertiesOfAFolderRenameIt()
        {
            ModalDialogs.WhenShown<EditFolderForm>(form =>
            {
                // Renames the folder in its properties dialog.
                form.FolderName = "Kit";
                Ok(form);
            });
            Press(0, 0, MouseButtons.Right);
            Menu("Properties");

            Assert.Equal("Kit", cells[0, 0].Title);
        }
    }
}
