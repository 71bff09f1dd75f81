/*
 * Starts and drives the quick-call application. It loads settings, thumbnail info, contacts,
 * application entries and the call tree from their files, builds the main form, runs the message
 * loop and saves state on exit. Load must run first, because LoadModel creates every provider that
 * the other members use. After startup the class serves the view. Navigation moves treeSearcher's
 * current level, resumes the children that come into view, suspends the ones that leave and
 * requests their thumbnails. Add, remove and update calls change the model and raise
 * CallItemsUpdated or CallItemChanged, and phone events from PhoneProvider are relayed and, when
 * an id is present, resolved to a contact.
 */
using System;
using System.Collections.Generic;
using SpeedDial.MivaTroException;
using SpeedDial.Interfaces;
using SpeedDial.DataValue;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;
using SpeedDial.Shell.DataValue;
using SmartControls.Interfaces;
using SpeedDial.Model.CallStruct;
using SpeedDial.Model.ContactCallInf;
using SpeedDial.Model.ShellCallInf;
using SpeedDial.Model;
using SpeedDial.Shell.View;
using System.Drawing;
using Image_Selector.Interface;
using SpeedDial.Model.Setting;
using Image_Selector;

using System.Xml.Serialization;


namespace SpeedDial.Shell
{
    /// <summary>
    /// Browser returns this object itself, while Phone returns the PhoneProvider instance.
    /// </summary>
    public class QuickCallerShell : IViewExtensionService,ICallerBrowser, IPhone
    {
        private ContactInfProvider contactInfprovider; 
        private ShellInfProvider appInfProvider;
        private QuickCallTreeInfProvider quickCallTreeInfProvider;
        private ThumbnalManager thumbManager;
        private ContactViewer contactViewer;
        /// <summary>
        /// Refers to the same object as quickCallTreeInfProvider, seen through ITreeEditor. It is
        /// assigned in LoadModel and used by every navigation and add/remove call.
        /// </summary>
        protected ITreeEditor treeSearcher;
        
        /// <summary>
        /// Created by the reflector in LoadReflector and handed to Application.Run in Run.
        /// </summary>
        protected System.Windows.Forms.Form AppForm;
        protected PhoneProvider phoneProvider;
        protected IDrawerFactory drawerFactory;

        private EnvironmentConfig.License.SuiteLicenseProvider speedDialProvider;

        /// <summary>
        /// Created at the very start of LoadModel so that the catch blocks there can restore
        /// defaults.
        /// </summary>
        protected IRestoreManager _restoreManager;

        public QuickCallerShell()
        {
        }

        
       /// <summary>
       /// Returns false when the user cancels a default-restore prompt or the license load reports
       /// failure. In that case the view is not built.
       /// </summary>
       public bool Load(SpeedDial.View.IReflectorCreator reflectrCreator)
        {
           //emulate Modle
            bool isOkToLoadModel = LoadModel();
            if (!isOkToLoadModel)
            { 
                return false; 
            }
            //emulate View
            LoadReflector(reflectrCreator);

            LoadEnvintoment();

            return true;
        }

        private static void LoadEnvintoment()
        {
            if (SettingsProvider.SweetSettings != null)
            {
                bool isEnable = SettingsProvider.SweetSettings.EnableSweet;

            }
        }

        /// <summary>
        /// contactViewer must already exist, so LoadModel has to run first. Opening the tree root
        /// afterwards makes the root's children the current level.
        /// </summary>
        private void LoadReflector(SpeedDial.View.IReflectorCreator reflectrCreator)
        {
            AppForm = reflectrCreator.CreateReflector(contactViewer);

            //call elements of child from selected controls in root-call-items.
            OpenCallItem(quickCallTreeInfProvider.QuickCallTree);
        }

        /// <summary>
        /// Stores are loaded in dependency order: settings first, then the thumbnail manager, then
        /// contacts, which take thumbManager, then application entries, and finally the call tree,
        /// which takes both the application and contact providers.
        /// </summary>
        private bool LoadModel()
        {
            _restoreManager = new RestoreManager(this);

            #region Load Setting
            // Each load block follows the same pattern. An ErrorLoadingSettingsException shows an
            // OK/Cancel prompt whose default button is Cancel. Cancel aborts startup, and OK
            // restores that store's defaults and carries on. Other exception types are not caught
            // here.
            try
            {
                SettingsProvider.Load();
            }
            catch (ErrorLoadingSettingsException)
            {
                string errMes = "Setting configuration file is coruppted. Load default configuration?";

                if (MessageBox.Show(errMes, "Error", MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    return false;
                }

                // RestoreCommonSettings touches only SettingsProvider, so it can run here before
                // any provider has been created.
                _restoreManager.RestoreCommonSettings();
            }
            #endregion

            #region Load PhoneProvider
            phoneProvider = new PhoneProvider();
            // Subscribed here so that OnPhoned relays each Phoned event raised by this provider.
            phoneProvider.Phoned +=new PhoneHandler(OnPhoned);
           
            drawerFactory = new Shell.Imaging.DrawerFactory();
            thumbManager = new ThumbnalManager(drawerFactory);
            // Thumbnails that finish loading are re-raised through this shell's ThumbLoaded event.
            thumbManager.ThumbLoaded += new ThumbLoadedHandler(OnThumbLoaded);
            
            

            #endregion

            #region //Load Thumbnais Inf
            try
            {
                thumbManager.LoadThumbsInf();
            }
            catch (ErrorLoadingSettingsException)
            {
                string errMes = "Thumbnail configuration file is coruppted. Load default configuration?";

                if (MessageBox.Show(errMes, "Error", MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    return false;
                }
                
                // Deletes the stored thumbnail info file and then loads the thumbnail defaults.
                _restoreManager.RestoreThumbnalInfo();
            }
            #endregion

            #region Load ContactInfData
            string contactInfFileName=SpeedDial.Model.Setting.SettingsProvider.contactInfFileName;
            // The contact provider takes thumbManager, which is why the thumbnail block runs
            // before this one.
            contactInfprovider = new ContactInfProvider(contactInfFileName, thumbManager);
            try
            {
                contactInfprovider.LoadContactsInf();
            }
            catch (ErrorLoadingSettingsException)
            {
                string errMes = "Contact configuration file is coruppted. Load default configuration?";

                if (MessageBox.Show(errMes, "Error", MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    return false;
                }
                _restoreManager.RestoreContactsSettings();
            }

            #endregion

            #region Load App Inf
            string defaultAppInfFileName=SpeedDial.Model.Setting.SettingsProvider.DefaultAppInfFileName;
            string appInfFileName=SpeedDial.Model.Setting.SettingsProvider.appInfFileName;
            appInfProvider = new ShellInfProvider(defaultAppInfFileName, appInfFileName);
            try
            {
                appInfProvider.LoadInf();
            }
            catch (ErrorLoadingSettingsException)
            {
                string errMes = "Application configuration file is coruppted. Load default configuration?";

                if (MessageBox.Show(errMes, "Error", MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    return false;
                }
                _restoreManager.ResotoreApplicationSettings();

            }
            #endregion

            #region Load QuickCallTree
            string defaultTreeFileName=SpeedDial.Model.Setting.SettingsProvider.DefaultQuickCallTreeFileName;
            string treeFileName=SpeedDial.Model.Setting.SettingsProvider.quickCallTreeFileName;
            // The tree provider receives both the application and contact providers, so those must
            // be created above.
            quickCallTreeInfProvider = new QuickCallTreeInfProvider(defaultTreeFileName, treeFileName, 
                                                                          appInfProvider, contactInfprovider);
            try
            {
                quickCallTreeInfProvider.LoadInf();
            }
            catch (ErrorLoadingSettingsException)
            {
                string errMes = "Struct configuration file is coruppted. Load default configuration?";

                if (MessageBox.Show(errMes, "Error", MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    return false;
                }
                _restoreManager.RestoreCallStructSettings();
            }

            // OpenCallItem reads treeSearcher, so it must be assigned before the next line.
            treeSearcher = quickCallTreeInfProvider;
            
            // Opens the current level as soon as the tree is loaded. LoadReflector later opens the
            // tree root again.
            OpenCallItem(treeSearcher.CurrenLevelItem);
            #endregion

            
            // The viewer is created after all providers and is passed to the reflector in
            // LoadReflector.
            contactViewer = new ContactViewer(this);

            // A false result from the license load aborts startup. An exception is shown in a
            // dialog, but LoadModel still returns true.
            try
            {
                speedDialProvider = new EnvironmentConfig.License.SuiteLicenseProvider();
                if (!speedDialProvider.Load())
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                MivaTroEnviromentConfig.DialogHelper.ShowDialogException(exp, SpeedDial.Properties.Resources.DebugId);
            }
            return true;
        }

        

        private const string HKLM_RUNSTATERKEY = "Software\\JalnoVex\\MivaTro";
        private const string RunValueKeyName = "IsFirstAppRun";
        /// <summary>
        /// Builds and loads the shell and opens the options dialog on a first run. It then runs the
        /// main form's message loop and finally saves state.
        /// </summary>
        public static void Run(SpeedDial.View.IReflectorCreator reflectrCreator, string[] args)
        {
            QuickCallerShell quickCallerShell = new QuickCallerShell();
            bool isOkToLoad=quickCallerShell.Load(reflectrCreator);
            if(!isOkToLoad)
            {
                return ;
            }
            
            // The run flag is written only if DefineSettings returns without throwing, because
            // SaveRunFlag follows it in the same try block. An exception here means the dialog
            // appears again on the next start.
            if (IsFirstRun())
            {
                try
                {

                    quickCallerShell.DefineSettings();
                    SaveRunFlag();
                }
                catch (Exception exp)
                {
                    MivaTroEnviromentConfig.DialogHelper.ShowDialogException(exp, SpeedDial.Properties.Resources.DebugId);
                }
            }

            try
            {
                // Blocks until the main form closes.
                Application.Run(quickCallerShell.AppForm);
            }
            catch (ErrorLoadingSettingsException loadExp)
            {
                MivaTroEnviromentConfig.DialogHelper.ShowDialogException(loadExp, SpeedDial.Properties.Resources.DebugId);
            }
            catch (Exception exp)
            {
                MivaTroEnviromentConfig.DialogHelper.ShowDialogException(exp, SpeedDial.Properties.Resources.DebugId);
            }
            finally
            {
                // Runs even after an exception from the message loop, so state is saved in either
                // case.
                quickCallerShell.SaveContactState();
            }
        }

        protected void DefineSettings()
        {
            SpeedDial.Controls.OptionForm.ExecDialog(_restoreManager);
    
        }


        /// <summary>
        /// Reads the run flag under HKLM. A missing key or value gives 0, which counts as a first
        /// run. Any exception while opening or reading, including a stored value that is not an
        /// int, also leaves the count at 0 and is treated as a first run.
        /// </summary>
        private static Boolean IsFirstRun()
        {
            Microsoft.Win32.RegistryKey hklmRunstateKey = null;
            int storedBootCount = 0;

            try
            {
                hklmRunstateKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(HKLM_RUNSTATERKEY);

                // The GetValue default of 0 covers a key that exists but lacks the value.
                Object storedValue = hklmRunstateKey == null ? (Object)0 : hklmRunstateKey.GetValue(RunValueKeyName, 0);
                storedBootCount = (int)storedValue;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (hklmRunstateKey != null)
                {
                    hklmRunstateKey.Close();
                }
            }

            return storedBootCount == 0;
        }

        /// <summary>
        /// Writes 1 as a DWORD, which IsFirstRun reads back as a nonzero int, so later starts skip
        /// the options dialog.
        /// </summary>
        private static void SaveRunFlag()
        {
            Microsoft.Win32.RegistryKey hklmRunstateKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(HKLM_RUNSTATERKEY);
            hklmRunstateKey.SetValue(RunValueKeyName, 1, Microsoft.Win32.RegistryValueKind.DWord);
            hklmRunstateKey.Close();
        }

        protected void OnThumbLoaded(string key)
        {
            if (ThumbLoaded != null)
            {
                ThumbLoaded(key);
            }
        }

        /// <summary>
        /// Raises Phoned for every call. Only when a contact id is given does it look up the
        /// contact and raise PhonedToContact. The id must be a boxed int, or the cast throws.
        /// </summary>
        protected void OnPhoned(string phoneNumber, object contactId)
        {
            if (Phoned != null)
            {
                Phoned(phoneNumber, contactId);
            }

           if (contactId != null)
            {
                ContactInf contactInf = contactInfprovider.FindContactInf((int)contactId);
               
                OnPhonedContactHandler(contactInf, phoneNumber);
            }
            
            
        }

        protected void OnPhonedContactHandler(ContactInf contactInf, string phoneNumber)
        {
            if (PhonedToContact != null)
            {
                PhonedToContact(contactInf, phoneNumber);
            }
        }

        #region IView Service members

        #region Thumanil members

        public Bitmap CreateThumbnal(String fileName, int targetWidth, int targetHeight)
        {
            return thumbManager.CreateThumbnal(fileName, targetWidth, targetHeight);
        }

        /// <summary>
        /// Registers the file as a large thumbnail and returns the key that tree items store as
        /// their ImageKey.
        /// </summary>
        public String ReqisterAvatar(String fileName)
        {
            return thumbManager.RegisterAvatar(fileName, /*IsLargeThumb*/true);
        }

        /// <summary>
        /// Same as the file overload, but registers an in-memory image.
        /// </summary>
        public String ReqisterAvatar(Image img)
        {
            return thumbManager.RegisterAvatar(img, /*IsLargeThumb*/true);
        }

        public void RequestLoadThumbs(string[] keys)
        {
            thumbManager.RequestLoadThumbs(keys);
        }

        private void RequestLoadThumb(String keyName)
        {
            RequestLoadThumbs(new String[] { keyName });
        }

        public void RequestUnLoadThumbs(string[] keys)
        {
            thumbManager.RequestUnLoadThumbs(keys);
        }

        #endregion

        /// <summary>
        /// Writes the four stores in this order: settings, thumbnail info, contacts, call tree. An
        /// exception in one write stops the writes after it.
        /// </summary>
        public void SaveContactState()
        {
            SettingsProvider.Save();
            thumbManager.SaveThumbInf();
            contactInfprovider.SaveContactsInf();
            quickCallTreeInfProvider.SaveInf();
        }

        public SmartControls.Interfaces.IImageProvider ImageProvider
        {
            get{ return null; }
        }
        /// <summary>
        /// Makes parent the current level and resumes each of its children. It then requests
        /// thumbnails for children that have an image key and raises CallItemsUpdated. Last, it
        /// suspends each child of the previous level that is not also a child of parent. Resuming
        /// comes before suspending, so an item shared by both levels is never suspended. Example:
        /// going from a level with children A, B, C to one with B, D resumes B and D, then suspends
        /// A and C.
        /// </summary>
        public void OpenCallItem(AbstractTreeItem parent)
        {
            // Captured before the switch so the old level's children can be suspended at the end.
            AbstractTreeItem prevLevelItem = treeSearcher.CurrenLevelItem;
            treeSearcher.CurrenLevelItem = parent;

            for (int i = 0; i < parent.Childs.Count; i++)
            {
                AbstractTreeItem child = parent.Childs[i];
                child.Resume();
            }

            if (parent.HasChild)
            {
                // The array is sized for all children but filled only for non-empty keys, from the
                // front. With 3 children of which one has no key, keyCount ends at 2 and the third
                // slot stays null.
                String[] keys = new String[parent.Childs.Count];
                int keyCount = 0;

                for (int i = 0; i < parent.Childs.Count; i++)
                {
                    AbstractTreeItem child = parent.Childs[i];

                    if (!String.IsNullOrEmpty(child.ImageKey))
                    {
                        keys[keyCount++] = child.ImageKey;
                    }
                }

                this.RequestLoadThumbs(keys);
            }
            
            NotifCallItemsInfUpdated();


            // When parent is the same item as the previous level, IndexOf finds every child, so
            // nothing is suspended.
            for (int i = 0; i < prevLevelItem.Childs.Count; i++)
            {
                AbstractTreeItem child = prevLevelItem.Childs[i];

                if (parent.Childs.IndexOf(child) < 0)
                {
                    child.Suspend();
                }
            }
            
        }

        private void NotifCallItemsInfUpdated()
        {
            OnCallItemsUpdated(new EventArgs());
        }

        private void NotifCallItemInfUpdated(AbstractTreeItem abstractTreeItem)
        {
            if (CallItemChanged != null)
            {
                CallItemChanged(abstractTreeItem);
            }
        }

        protected void OnCallItemsUpdated(EventArgs eventArgs)
        {
            if (CallItemsUpdated != null)
            {
                CallItemsUpdated(this,eventArgs);
            }
        }

        /// <summary>
        /// Moves up one level and raises CallItemsUpdated, without the resume, suspend and
        /// thumbnail steps that OpenCallItem performs.
        /// </summary>
        public void OpenParentCurrentCallItem()
        {
            treeSearcher.MoveAtLevelUp();
            NotifCallItemsInfUpdated();
        }
        public IEnumerator<AbstractTreeItem> CallItemEnumerator
        {
            get {
                return this.treeSearcher.CallItemEnumerator;
            }
        }

        /// <summary>
        /// The distance is negated before it is passed on. For example, relativDest 2 becomes
        /// MoveAtChild(-2).
        /// </summary>
        public void PageBackAt(int relativDest)
        {
            treeSearcher.MoveAtChild(-relativDest);
        }

        #region Contact methods

        /// <summary>
        /// Registers the contact with the provider first, wraps it in a tree item and lets the
        /// definer apply its defaults. It then adds the item at the current level and raises
        /// CallItemsUpdated.
        /// </summary>
        public void AddContactCallItem(ContactInf contactInf,IContactTreeItemDefiner contactTreeItemDefiner)
        {
            contactInfprovider.AddContactInf(contactInf);
            ContactTreeItem contactItem = new ContactTreeItem(contactInf);
            contactTreeItemDefiner.DefaultDefine(contactItem);
                        
            treeSearcher.addChild(contactItem);
            NotifCallItemsInfUpdated();
        }

        public void UpdateContactCallItem(ContactInf contactInf)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

      #region Folder method
        /// <summary>
        /// Adds the folder at the current level and notifies listeners. No provider record is
        /// created.
        /// </summary>
        public void AddFolderCallItem(QuickCallTreeFolder folderInf)
        {
            treeSearcher.addChild(folderInf);
            NotifCallItemsInfUpdated();
        }

       public void UpdateFolderCallItem(QuickCallTreeFolder folderInf)
       {
           throw new Exception("The method or operation is not implemented.");
       }
       #endregion

        #region ShellItem methods
        /// <summary>
        /// Registers the application entry, then builds a node at the given position. The
        /// appearance goes to the constructor and is also copied in with AssignTo. The tree
        /// provider is updated before listeners are told.
        /// </summary>
        public void AddApplicationCallItem(ShellItemInf appInf, PlanarInfo planarInfo, AppearanceAbstractTreeItem appaereance)
        {
            appInfProvider.AddAppInf(appInf);

            ShellCallTreeNode appItem = new ShellCallTreeNode(appInf, appaereance);
            appItem.PlanarInfo = planarInfo;
            appItem.AppearanceAbstractTreeItem.AssignTo(appaereance);

            treeSearcher.addChild(appItem);

            quickCallTreeInfProvider.Update();
            NotifCallItemsInfUpdated();
        }

        public void UpdateApplicationCallItem(ShellItemInf appInf)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        /// <summary>
        /// Removes the item from the current level, updates the tree provider, then raises
        /// CallItemsUpdated.
        /// </summary>
        public void RemoveCallItem(AbstractTreeItem item)
        {

            treeSearcher.RemoveChild(item);

            quickCallTreeInfProvider.Update();
            NotifCallItemsInfUpdated();
        }

        #endregion

        public ICallerBrowser Browser
        {
            get { return this; }
        }

        #region ContactTreeItem Methods

        public ContactInf SelectContactByStdContact()
        {
            return contactInfprovider.SelectContactByStdContact();
        }

        /// <summary>
        /// A null contact from the provider adds nothing. Otherwise the contact is added through
        /// AddContactCallItem.
        /// </summary>
        public void SelectContactByStdContactAndAnd(IContactTreeItemDefiner contactTreeItemDefiner)
        {
            ContactInf contactInf = contactInfprovider.SelectContactByStdContact();
            if (contactInf == null)
            {
                return;
            }

            AddContactCallItem(contactInf, contactTreeItemDefiner);
        }

        #endregion
        

        #region Events

        public event CallItemChangedHandler CallItemChanged;

        public event EventHandler CallItemsUpdated;

        public event ThumbLoadedHandler ThumbLoaded;

        #endregion

        #region IPhone implement

        public IPhone Phone
        {
            get {  return phoneProvider; }
        }

        /// <summary>
        /// Opens the image editor at the large avatar size, and a null image leaves the item
        /// unchanged. Otherwise it registers the image, sets the item's ImageKey and finds the
        /// thumbnail record by that key. It then gives that record's file to the contact provider
        /// before updating the contact. The editor is disposed in finally whether or not a step
        /// throws.
        /// </summary>
        public void SelectImageToContactItem(ContactTreeItem contactTreeItem)
        {
            IImageEditor imgEditor = null;
            try
            {
                ImageEditorFactory factory = new ImageEditorFactory();
                imgEditor = factory.CreateImageEditor();
                Image img = imgEditor.Exec(SettingsProvider.getLargeAvatarWidth(), SettingsProvider.getLargeAvatarHeight());

                if (img == null) { return; }

                String key = thumbManager.RegisterAvatar(img, true);
                contactTreeItem.ImageKey = key;

                //store as std contact; std contact save image as file(jpeg or gif or png or bmp );
                ThumbItem thumbInf = thumbManager.FindThumbInf(key);

                contactInfprovider.StdContactImage(contactTreeItem.ContactInf, thumbInf.ThumbFile);
                contactInfprovider.UpdateContactInf(contactTreeItem.ContactInf);

                NotifCallItemsInfUpdated();
            }
            finally
            {
                if (imgEditor != null) { imgEditor.Dispose(); }
            }
        }

        /// <summary>
        /// Same editor flow, but the image is only returned, with nothing registered or stored. It
        /// returns null when the editor returns null.
        /// </summary>
        public Image SelectImage()
        {
            IImageEditor imgEditor = null;
            Image img = null;

            try
            {
                ImageEditorFactory factory = new ImageEditorFactory();
                imgEditor = factory.CreateImageEditor();
                img = imgEditor.Exec(SettingsProvider.getLargeAvatarWidth(), SettingsProvider.getLargeAvatarHeight());

            }
            finally
            {
                if (imgEditor != null) { imgEditor.Dispose(); }
            }

            return img;
        }

        
        public event PhonedToContactHandler PhonedToContact;
     

        /// <summary>
        /// Passes straight through to PhoneProvider. Its Phoned event then comes back through
        /// OnPhoned.
        /// </summary>
        public void Talk(String phoneNumber, object contactId)
        {
            phoneProvider.Talk(phoneNumber,contactId);

        }

        public void SendSms(String phoneNumber, string message)
        {
            phoneProvider.SendSms(phoneNumber, message);
        }

        public void SendSms(String phoneNumber)
        {
            phoneProvider.SendSms(phoneNumber);
        }

        public event PhoneHandler Phoned;
        #endregion

        #region Others

        /// <summary>
        /// Only when the provider reports a change does it search the tree for a ContactTreeItem
        /// holding this ContactInf, using ContactInfChecker. It then raises CallItemChanged with
        /// the item found.
        /// </summary>
        public void EditContactByStdContact(ContactInf contactInf)
        {
            if(contactInfprovider.EditContactByStdContact(contactInf))
            {
                ContactInfChecker checker = new ContactInfChecker(contactInf);
                AbstractTreeItem abstractTreeItem=treeSearcher.Find(checker.HasTargetContactInf);

                NotifCallItemInfUpdated(abstractTreeItem);
            }
            
            
            
        }

        /// <summary>
        /// Same flow as EditContactByStdContact, driven by the provider's
        /// UpdateContactByStdContact.
        /// </summary>
        public void UpdateContactByStdContact(ContactInf contactInf)
        {
            if (contactInfprovider.UpdateContactByStdContact(contactInf))
            {
                ContactInfChecker checker = new ContactInfChecker(contactInf);
                AbstractTreeItem abstractTreeItem = treeSearcher.Find(checker.HasTargetContactInf);

                NotifCallItemInfUpdated(abstractTreeItem);
            }
            
        }

        public bool HasUpLevel
        {
            get {return treeSearcher.HasParentCurrentLevel;}
        }

        public IImageDrawerProvider ImageDrawerProvider
        {
            get { return thumbManager; }
        }

        public AbstractTreeItem RootItem
        {
            get
            {
                return quickCallTreeInfProvider.QuickCallTree;
            }
        }

        /// <summary>
        /// Stores the new column and row counts on the current level. If either count grew, the
        /// appearance's inner space is cleared. Example: going from 3x4 to 4x4 clears it, while 3x4
        /// to 3x3 keeps it. On a first call the old values are -1, so any non-negative size clears.
        /// </summary>
        public void SetCurrentPlanarContransts(int colCount, int rowCount)
        {
            int oldMaxX=treeSearcher.CurrenLevelItem.PlanarInfo.SubMaxX;
            int oldMaxY = treeSearcher.CurrenLevelItem.PlanarInfo.SubMaxY;

            treeSearcher.CurrenLevelItem.PlanarInfo.SubMaxX = colCount;
            treeSearcher.CurrenLevelItem.PlanarInfo.SubMaxY = rowCount;

            if ((treeSearcher.CurrenLevelItem.PlanarInfo.SubMaxX > oldMaxX) ||
                 (treeSearcher.CurrenLevelItem.PlanarInfo.SubMaxY > oldMaxY))
            {
                treeSearcher.CurrenLevelItem.AppearanceAbstractTreeItem.ClearInnerSpace();
            }
            
        }

        public int MaxPlanarX
        {
            get { return treeSearcher.CurrenLevelItem.MaxPlanarX ; }
        }

        public int MaxPlanarY
        {
            get { return treeSearcher.CurrenLevelItem.MaxPlanarY; }
        }

        public AbstractTreeItem CurrentLevelItem
        {
            get { return treeSearcher.CurrenLevelItem; }
        }

        /// <summary>
        /// Falls back to 2 when there is no current level or the level has no appearance.
        /// </summary>
        public int CellImageInnerSpace
        {
            get 
            {
                if (CurrentLevelItem == null)
                {
                    return 2;
                }

                if (CurrentLevelItem.AppearanceAbstractTreeItem == null)
                {
                    return 2;
                }

                return CurrentLevelItem.AppearanceAbstractTreeItem.ImageInnerSpace;
            }
        }

        /// <summary>
        /// Saves the item's backing record through the provider for its type, either contacts or
        /// application entries. Other item types skip that step. In every case it then updates the
        /// tree entry and raises CallItemChanged for this item.
        /// </summary>
        public void UpdateAbstractTreeItem(AbstractTreeItem abstractTreeItem)
        {
            if (abstractTreeItem is ContactTreeItem)
            {
                contactInfprovider.UpdateContactInf((abstractTreeItem as ContactTreeItem).ContactInf);
            }
            else if (abstractTreeItem is ShellCallTreeNode)
            {
                appInfProvider.UpdateAppInf((abstractTreeItem as ShellCallTreeNode).ShellInf);
            }

            quickCallTreeInfProvider.UpdateItem(abstractTreeItem);
            NotifCallItemInfUpdated(abstractTreeItem);
        }

        public IDrawerFactory DrawerFactory
        {
            get { return drawerFactory; }
            
        }

        public String ReqisterAvatarAsIs(String fileName)
        {
            return thumbManager.RegisterAsIs(fileName);
        }

        #endregion

        IRestoreManager IViewExtensionService.RestoreManager
        {
            get { return _restoreManager; }
        }

        public void SelectIndicator(PlanarInfo planarInfo,AppearanceAbstractTreeItem appaereance)
        {
        }

        public String ReqisterAvatarAsIs(System.Drawing.Image img)
        {
            return thumbManager.RegisterAsIs(img);
        }

        public String RegisterTempThumb(string fileName, string alterFileName)
        {
            return thumbManager.RegisterTempThumb(fileName, alterFileName);
        }

        #region IViewExtensionService メンバ


        /// <summary>
        /// Returns to the tree root through OpenCallItem, so children of the level being left are
        /// suspended.
        /// </summary>
        public void OpenRoot()
        {
            OpenCallItem(RootItem);
        }

        #endregion

        /// <summary>
        /// Resets stores to defaults for the shell by reaching its private providers directly.
        /// Restores that change tree content raise CallItemsUpdated, while the settings-only and
        /// thumbnail restores do not.
        /// </summary>
        public class RestoreManager : IRestoreManager
        {
            QuickCallerShell shell;
            public RestoreManager(QuickCallerShell shell)
            {
                this.shell = shell;
            }


            #region IRestoreManager メンバ

            /// <summary>
            /// Resets settings and the application, contact and tree stores, but not the thumbnail
            /// info.
            /// </summary>
            public void ResotoreAllDefaultSettings()
            {
                SpeedDial.Model.Setting.SettingsProvider.LoadDefault();
                shell.appInfProvider.RestoreDefault();
                shell.contactInfprovider.RestoreDefault();
                shell.quickCallTreeInfProvider.RestoreDefault();
                shell.NotifCallItemsInfUpdated();
            }

            public void ResotoreApplicationSettings()
            {
                shell.appInfProvider.RestoreDefault();
                shell.NotifCallItemsInfUpdated();
            }

            public void RestoreCallStructSettings()
            {
                shell.quickCallTreeInfProvider.RestoreDefault();
                shell.NotifCallItemsInfUpdated();
            }

            public void RestoreContactsSettings()
            {
                shell.contactInfprovider.RestoreDefault();
                shell.NotifCallItemsInfUpdated();
            }

            public void RestoreCommonSettings()
            {
                SpeedDial.Model.Setting.SettingsProvider.LoadDefault();
            }

            public void RestoreThumbnalInfo()
            {
                shell.thumbManager.RemoveThumbInfFile();
                shell.thumbManager.LoadDefault();
            }
            #endregion
        }


    }

    /// <summary>
    /// Wraps one ContactInf so that HasTargetContactInf can be passed as the predicate to
    /// treeSearcher.Find.
    /// </summary>
    internal class ContactInfChecker
    {
        private ContactInf contactInf;

        public ContactInfChecker(ContactInf contactInf)
        {
            this.contactInf = contactInf;
        }

        /// <summary>
        /// Items that are not ContactTreeItem return false. Others match when their ContactInf
        /// equals the stored one under the == operator.
        /// </summary>
        public bool HasTargetContactInf(AbstractTreeItem abstractTreeItem)
        {
            ContactTreeItem contactTreeItem = abstractTreeItem as ContactTreeItem;

            if (contactTreeItem == null)
            {
                return false;
            }

            return contactTreeItem.ContactInf == contactInf;

        }
    }


}
