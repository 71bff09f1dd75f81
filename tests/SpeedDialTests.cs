/*
 * Exercises SpeedDial's install hooks, its first start, and the save-and-load round trip of each
 * store it keeps: settings, the thumbnail index, contacts, applications and the quick-call tree.
 * Before every test the constructor resets the stores. Each test then builds its own providers,
 * writes through them, and builds fresh ones over the same files to read back what was stored.
 * LoadTree and LoadApps pair a shipped default file with the user file, and SaveAndLoad sends a
 * tree straight through the XML parser into a new object. The later tests cover restoring the
 * defaults, a damaged tree, an autosave after a failed preparation, and how the thumbnail loader
 * trims a request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DialogException;
using Microsoft.Win32;
using PInvokeLibrary;
using SpeedDial.DataValue;
using SpeedDial.Model.CallStruct;
using SpeedDial.Model.ContactCallInf;
using SpeedDial.Model.Setting;
using SpeedDial.Model.ShellCallInf;
using SpeedDial.Model.Storage;
using SpeedDial.MivaTroException;
using SpeedDial.Shell;
using SpeedDial.Shell.DataValue;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SpeedDial's start, stores and restore. The stores live in the Settings folder beside
    /// SpeedDial.exe: each test starts from the shipped defaults alone.
    /// </summary>
    public class SpeedDialTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so resetting here means no test sees the
        /// files another test saved.
        /// </summary>
        public SpeedDialTests()
        {
            SpeedDialTesting.ResetStores();
        }

        static QuickCallTreeInfProvider LoadTree(ShellInfProvider apps, ContactInfProvider contacts)
        {
            // The provider gets both the shipped and the user file names and the two other
            // providers; tests that read no contact tiles pass null for contacts.
            QuickCallTreeInfProvider tree = new QuickCallTreeInfProvider(SettingsProvider.DefaultQuickCallTreeFileName,
                SettingsProvider.quickCallTreeFileName, apps, contacts);
            tree.LoadInf();
            return tree;
        }

        static ShellInfProvider LoadApps()
        {
            ShellInfProvider apps = new ShellInfProvider(SettingsProvider.DefaultAppInfFileName, SettingsProvider.appInfFileName);
            apps.LoadInf();
            return apps;
        }

        [Fact]
        public void InstallWritesTheProductAndUninstallRemovesTheStartUpShortcut()
        {
            // Initialisation writes the product's registry entry under the current user, and
            // reading back Title shows that it ran.
            Initializer.InitilalizeAfterInstall();
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\JalnoVex\MivaTro\MivaTro");
            Assert.Equal("SpeedDial", key.GetValue("Title"));

            // An empty file stands in for the start-up shortcut, and Clear must delete it by this
            // name in the start-up folder.
            string shortcut = Path.Combine(Folders.StartUpFolder(), "SpeedDial.lnk");
            File.WriteAllText(shortcut, "");
            Deinitializer.Clear();
            Assert.False(File.Exists(shortcut));
        }

        [Fact]
        public void FirstStartShowsTheFirstPageOfTheDefaultsAndExitSavesEveryStore()
        {
            QuickCallerShell shell = new QuickCallerShell();
            // With reset stores the default tree has two pages, and the first one holds three
            // items.
            Assert.True(shell.Load(new PlainCreator()));
            Assert.Equal(2, shell.RootItem.Childs.Count);
            Assert.Equal("Page 1", shell.RootItem.Childs[0].Name);
            Assert.Equal(3, shell.RootItem.Childs[0].Childs.Count);

            // SaveContactState is the exit path: afterwards all four store files exist, even those
            // the test never changed.
            shell.SaveContactState();
            Assert.True(File.Exists(SettingsProvider.SettingsFile));
            Assert.True(File.Exists(SettingsProvider.thumbInfFileName));
            Assert.True(File.Exists(SettingsProvider.contactInfFileName));
            Assert.True(File.Exists(SettingsProvider.quickCallTreeFileName));
        }

        [Fact]
        public void SettingsComeBackAsSaved()
        {
            SettingsProvider.ColumThumbCount = 4;
            SettingsProvider.GridActions.ActionByDoubleClick = true;
            SettingsProvider.Save();
            // The values are changed after Save, so the asserts pass only if Load reads them back
            // from the file instead of keeping them in memory.
            SettingsProvider.ColumThumbCount = 3;
            SettingsProvider.GridActions.ActionByDoubleClick = false;

            SettingsProvider.Load();

            Assert.Equal(4, SettingsProvider.ColumThumbCount);
            Assert.True(SettingsProvider.GridActions.ActionByDoubleClick);
        }

        [Fact]
        public void RegisteredImagesComeBackByTheirKeys()
        {
            ThumbnalManager thumbs = new ThumbnalManager(new SpeedDial.Shell.Imaging.DrawerFactory());
            // RegisterAsIs returns the key the 4 by 4 bitmap is stored under, and SaveThumbInf
            // writes the index that a second manager then loads.
            string key = thumbs.RegisterAsIs(new Bitmap(4, 4));
            thumbs.SaveThumbInf();

            ThumbnalManager loaded = new ThumbnalManager(new SpeedDial.Shell.Imaging.DrawerFactory());
            loaded.LoadThumbsInf();

            Assert.True(File.Exists(loaded.FindThumbInf(key).ThumbFile));
            // A key from the defaults resolves without having been registered here, while an
            // unknown key gives null instead of an exception.
            Assert.NotNull(loaded.GetDrawerByKey("@Folder"));
            Assert.Null(loaded.GetDrawerByKey("unknown"));
        }

        [Fact]
        public void RemovingTheThumbInfoASecondTimeTakesTheNewFileAway()
        {
            ThumbnalManager thumbs = new ThumbnalManager(new SpeedDial.Shell.Imaging.DrawerFactory());
            // The first save and removal take the file away; the second save writes a new file
            // that the second removal must delete too.
            SettingsProvider.SaveThumbInf(new ThumbDictonary());
            thumbs.RemoveThumbInfFile();
            SettingsProvider.SaveThumbInf(new ThumbDictonary());
            // An error dialog, if one comes, is closed so that the test goes on.
            using (Timer closer = new Timer())
            {
                // The open forms are copied into an ArrayList first, because clicking the menu
                // item closes the form and would change the collection being looped over.
                closer.Tick += delegate
                {
                    foreach (Form form in new ArrayList(Application.OpenForms))
                    {
                        if (form is ExceptionForm) form.Menu.MenuItems[0].PerformClick();
                    }
                };
                // The timer ticks on the message loop, so it can fire while a modal error dialog
                // blocks RemoveThumbInfFile.
                closer.Start();
                thumbs.RemoveThumbInfFile();
            }

            Assert.False(File.Exists(SettingsProvider.thumbInfFileName));
        }

        [Fact]
        public void ContactsComeBackWithTheirNextId()
        {
            // AddContactInf writes the contact to the store file, so a second provider over the
            // same file finds it.
            ContactInfProvider contacts = new ContactInfProvider(SettingsProvider.contactInfFileName, null);
            ContactInf contact = new ContactInf();
            contact.Nick = "Ann";
            contact.MobilePhoneNumber = "123";
            contacts.AddContactInf(contact);

            ContactInfProvider loaded = new ContactInfProvider(SettingsProvider.contactInfFileName, null);
            loaded.LoadContactsInf();

            Assert.Equal("123", loaded.FindContactInf(contact.Id).MobilePhoneNumber);
            // The next id is one past the added contact's id, so an id of 5 gives 6.
            Assert.Equal(contact.Id + 1, loaded.GeneraterNewContactInfId());
        }

        [Fact]
        public void ApplicationsComeBackWithTheirNextId()
        {
            ShellInfProvider apps = LoadApps();
            ShellItemInf app = new ShellItemInf();
            app.Name = "Notes";
            app.ExecPath = "\\Windows\\notes.exe";
            apps.AddAppInf(app);

            ShellInfProvider loaded = LoadApps();
            Assert.Equal("Notes", loaded.FindAppInf(app.Id).Name);
            ShellItemInf next = new ShellItemInf();
            // AddAppInf assigns the id itself, so the next app added to the reloaded store gets
            // the saved app's id plus one.
            loaded.AddAppInf(next);
            Assert.Equal(app.Id + 1, next.Id);
        }

        [Fact]
        public void TheTreeSavedAfterAChangeLoadsBackEqual()
        {
            ShellInfProvider apps = LoadApps();
            ContactInfProvider contacts = new ContactInfProvider(SettingsProvider.contactInfFileName, null);
            QuickCallTreeInfProvider tree = LoadTree(apps, contacts);
            // Childs[1] is the second default page. It is made the current level because addChild
            // adds to CurrenLevelItem.
            AbstractTreeItem page = tree.QuickCallTree.Childs[1];
            QuickCallTreeFolder folder = new QuickCallTreeFolder("New", "@Folder");
            folder.PlanarInfo = new PlanarInfo(2, 1);
            tree.CurrenLevelItem = page;
            tree.addChild(folder);
            AbstractTreeItem tile = page.Childs[0];
            // Only the first tile's own text option and vertical image dock change, and Update
            // saves the tree.
            tile.AppearanceAbstractTreeItem.TextOption = ShowingTextOption.DontShowAlways;
            tile.AppearanceAbstractTreeItem.ImageDock.Vertical = DockVertical.Top;
            tree.Update();

            AbstractTreeItem loaded = LoadTree(apps, contacts).QuickCallTree.Childs[1];

            // The page had two children, so the added folder comes back third. Its unset options
            // return as Parent and as a dock taken from the parent. The tile keeps its changes,
            // and its horizontal dock, never touched, stays Center.
            Assert.Equal(3, loaded.Childs.Count);
            Assert.Equal("New", loaded.Childs[2].Name);
            Assert.Equal(2, loaded.Childs[2].PlanarInfo.X);
            Assert.Equal(ShowingTextOption.Parent, loaded.Childs[2].AppearanceAbstractTreeItem.TargetTextOption);
            Assert.True(loaded.Childs[2].AppearanceAbstractTreeItem.TargetImageDock.ByParent);
            Assert.Equal(ShowingTextOption.DontShowAlways, loaded.Childs[0].AppearanceAbstractTreeItem.TargetTextOption);
            Assert.Equal(DockVertical.Top, loaded.Childs[0].AppearanceAbstractTreeItem.ImageDock.Vertical);
            Assert.Equal(DockHorizontal.Center, loaded.Childs[0].AppearanceAbstractTreeItem.ImageDock.Horizontal);
            Assert.Equal("Messaging", loaded.Childs[0].Name);
        }

        /// <summary>
        /// The tree goes through the XML parser into the user tree file and is read back into a new
        /// object, with no application or contact providers.
        /// </summary>
        static QuickCallTree SaveAndLoad(QuickCallTree tree)
        {
            QuickCallTreeXMLParser.SaveQuickCallTree(SettingsProvider.quickCallTreeFileName, tree);
            return QuickCallTreeXMLParser.LoadQuickCallTree(SettingsProvider.quickCallTreeFileName, null, null);
        }

        /// <summary>
        /// Builds a tree with one folder at (1, 0) and hands the folder out too, so the caller can
        /// set its appearance before saving.
        /// </summary>
        static QuickCallTree TreeWithAFolder(out QuickCallTreeFolder folder)
        {
            QuickCallTree tree = new QuickCallTree();
            folder = new QuickCallTreeFolder("Box", "@Folder");
            folder.PlanarInfo = new PlanarInfo(1, 0);
            tree.AddChild(folder);
            return tree;
        }

        [Fact]
        public void TheChildAppearanceOfTheTreeAndOfAFolderComesBackAsSaved()
        {
            QuickCallTreeFolder folder;
            QuickCallTree tree = TreeWithAFolder(out folder);
            // ApperanceChilds holds what children inherit, apart from the item's own appearance.
            // Each value must come back into the same one, and the own appearance stays Parent.
            tree.ApperanceChilds.TextOption = ShowingTextOption.DontShowAlways;
            folder.ApperanceChilds.ImageOption = ShowingImageOption.DontShowAlways;

            QuickCallTree loaded = SaveAndLoad(tree);

            Assert.Equal(ShowingTextOption.DontShowAlways, loaded.ApperanceChilds.TargetTextOption);
            Assert.Equal(ShowingTextOption.Parent, loaded.AppearanceAbstractTreeItem.TargetTextOption);
            Assert.Equal(ShowingImageOption.DontShowAlways, loaded.Childs[0].ApperanceChilds.TargetImageOption);
            Assert.Equal(ShowingImageOption.Parent, loaded.Childs[0].AppearanceAbstractTreeItem.TargetImageOption);
        }

        [Fact]
        public void AnImageOrATextInnerSpaceSetAloneComesBackAsSaved()
        {
            QuickCallTreeFolder folder;
            QuickCallTree tree = TreeWithAFolder(out folder);
            // Each item gets only one of its two inner spaces. The other must come back as 0, so a
            // saved value must not leak into its sibling.
            tree.AppearanceAbstractTreeItem.ImageInnerSpace = 4;
            folder.AppearanceAbstractTreeItem.TextInnerSpace = 3;

            QuickCallTree loaded = SaveAndLoad(tree);

            Assert.Equal(4, loaded.AppearanceAbstractTreeItem.ImageInnerSpace);
            Assert.Equal(0, loaded.AppearanceAbstractTreeItem.TextInnerSpace);
            Assert.Equal(3, loaded.Childs[0].AppearanceAbstractTreeItem.TextInnerSpace);
            Assert.Equal(0, loaded.Childs[0].AppearanceAbstractTreeItem.ImageInnerSpace);
        }

        [Fact]
        public void AFractionalFontSizeComesBackUnderACommaDecimalCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Under German culture 8.5 is written as "8,5", so the round trip passes only if
            // saving and loading agree on the number format. The finally puts the culture back for
            // later tests.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                QuickCallTree tree = new QuickCallTree();
                tree.AppearanceAbstractTreeItem.FontInfo.Size = 8.5f;

                Assert.Equal(8.5f, SaveAndLoad(tree).AppearanceAbstractTreeItem.FontInfo.Size);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void RestoringAllDefaultsBringsBackTheShippedPages()
        {
            QuickCallerShell shell = new QuickCallerShell();
            Assert.True(shell.Load(new PlainCreator()));
            // OpenCallItem enters the first page, so RemoveCallItem takes away its third item.
            // After the restore, both the live tree and the tree reloaded from file have three
            // items again.
            shell.OpenCallItem(shell.RootItem.Childs[0]);
            shell.RemoveCallItem(shell.RootItem.Childs[0].Childs[2]);

            ((IViewExtensionService)shell).RestoreManager.ResotoreAllDefaultSettings();

            Assert.Equal(3, shell.RootItem.Childs[0].Childs.Count);
            Assert.Equal(3, LoadTree(LoadApps(), null).QuickCallTree.Childs[0].Childs.Count);
        }

        [Fact]
        public void ADamagedTreeIsReportedAndTheDefaultsRestoreIt()
        {
            // An unclosed root element makes the user tree unreadable. LoadInf reports this as
            // ErrorLoadingSettingsException, and RestoreDefault rebuilds the tree and writes it
            // back, as the reload from file shows.
            File.WriteAllText(SettingsProvider.quickCallTreeFileName, "<QuickCallTree>");
            ShellInfProvider apps = LoadApps();
            QuickCallTreeInfProvider tree = new QuickCallTreeInfProvider(SettingsProvider.DefaultQuickCallTreeFileName,
                SettingsProvider.quickCallTreeFileName, apps, new ContactInfProvider(SettingsProvider.contactInfFileName, null));

            Assert.Throws<ErrorLoadingSettingsException>(() => tree.LoadInf());
            tree.RestoreDefault();

            Assert.Equal("Page 1", tree.CurrenLevelItem.Childs[0].Name);
            Assert.Equal("Page 2", LoadTree(apps, null).QuickCallTree.Childs[1].Name);
        }

        /// <summary>
        /// A store whose first preparation for a save fails.
        /// </summary>
        class PreparationFailsOnce : AbstractSaveExecutor
        {
            /// <summary>
            /// Counts UpdateData calls, the step that does the actual write.
            /// </summary>
            public int Written;
            bool failed;

            public void Change() { OnChanged(); }
            /// <summary>
            /// Throws only on the first call, so the first save stops before UpdateData and every
            /// later one goes through.
            /// </summary>
            protected override void PrepareDataForSave() { if (!failed) { failed = true; throw new InvalidOperationException(); } }
            protected override void UnPrepareSave() { }
            protected override void UpdateData() { Written++; }
        }

        [Fact]
        public void AutoSaveGoesOnAfterAPreparationForSaveFailed()
        {
            PreparationFailsOnce store = new PreparationFailsOnce();
            // The manager is never stored in a variable; the test relies on Change making it save,
            // and the first save's exception reaches this call.
            new AutoSaveManager(store);
            try { store.Change(); } catch (InvalidOperationException) { }

            store.Change();

            // One write and IsSaving false show that the failed save left the store not saving, so
            // the next change was written.
            Assert.Equal(1, store.Written);
            Assert.False(store.IsSaving);
        }

        [Fact]
        public void ALoaderLeavesItsOwnPackAndDropsItsItemsFromANewRequest()
        {
            // Item b is in both lists: RemoveFromLoadingList drops it from the request and keeps
            // c, while the loader's own pack of a and b stays whole.
            LoaderItem loader = new LoaderItem(null, null, null);
            ThumbItem held = new ThumbItem("a", "a.png", null, true);
            loader.ImagePack = new List<ThumbItem> { held, new ThumbItem("b", "b.png", null, true) };
            List<ThumbItem> request = new List<ThumbItem> { new ThumbItem("c", "c.png", null, true), new ThumbItem("b", "b.png", null, true) };

            loader.RemoveFromLoadingList(request);

            Assert.Equal(2, loader.ImagePack.Count);
            Assert.Single(request);
            Assert.Equal("c", request[0].Key);
        }
    }
}
