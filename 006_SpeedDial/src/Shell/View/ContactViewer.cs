/*
 * Adapts the view-extension service to IContactViewer, with most members forwarding straight to
 * the service passed to the constructor. The viewer keeps its own command service, registers the
 * folder-up command under CommandKeyNames.LevelUp at construction, and asks the service to preload
 * that command's two images plus three fixed thumbnail keys. PhonedToContact from the service is
 * re-raised to this viewer's own subscribers.
 */
using SpeedDial.Interfaces;
using SmartControls.Interfaces;
using System.Resources;
using SpeedDial.View;
using System.Windows.Forms;
using System.Drawing;
using SpeedDial.DataValue;
using SpeedDial.Properties;
using SpeedDial.View.Effect;
using SpeedDial.Shell.DataValue;
using SpeedDial.QuickCommand;

namespace SpeedDial.Shell.View
{
    public class ContactViewer:IContactViewer
    {

        private IViewExtensionService service;

        private UICommandService commandService;

        public ContactViewer(IViewExtensionService service)
        {
            this.service = service;
            this.service.PhonedToContact += new PhonedToContactHandler(OnPhonedToContact);
            // commandService is created inside InitCommands, so this call must come before
            // anything reads CommandService or adds a command.
            InitCommands();
            
            service.RequestLoadThumbs(new string[]{"@Folder","@white_point","@black_point"});
        }

        public void InitCommands() {
            // Every call starts a new command service, which drops any commands added earlier.
            commandService = new UICommandService();
            ViewCommandFactory factory = new ViewCommandFactory();
            // create up command
            IUICommand upCommand = factory.CreateFolderUpCommand(this);
            AddCommand(CommandKeyNames.LevelUp, upCommand);
        }

        public void OnPhonedToContact(ContactInf contactInf,string phoneNumber)
        {
            // Raised only when someone has subscribed; with no subscribers the notification is
            // dropped.
            if (PhonedToContact != null) PhonedToContact(contactInf,phoneNumber);
        }


        public IUICommand OpenLevelUpCommand
        {
            // Returns whatever the command service holds under the LevelUp key, which InitCommands
            // fills.
            get { return commandService.GetCommand(CommandKeyNames.LevelUp); }
        }



        public IImageProvider ImageProvider
        {
            get { return service.ImageProvider; }
        }

        public Bitmap CreateThumbnal(string fileName, int targetWidth, int targetHeight)
        {
            return service.CreateThumbnal(fileName, targetWidth, targetHeight);
        }

        public Image SelectImage()
        {
            return service.SelectImage();
        }

        public string RegisterAvatar(string fileName)
        {
            return service.ReqisterAvatar(fileName);
        }

        public string RegisterAvatar(Image img) {
            return service.ReqisterAvatar(img);
        }
        
        public string ReqisterAvatarAsIs(Image img) {
            return service.ReqisterAvatarAsIs(img);
        }

        public void RequestLoadChilds(AbstractTreeItem parent)
        {
            // Contact items load no children on request, so this returns immediately.
            return;
        }



        public ICallerBrowser Browser
        {
            get { return service.Browser; }
        }

        /// <summary>
        /// An explicit interface implementation, reachable only through an IContactViewer
        /// reference.
        /// </summary>
        ContactInf IContactViewer.SelectContactByStdContact() {
            return this.service.SelectContactByStdContact();
        }

        public IPhone Phone
        {
            get { return service.Phone; }
        }

        public void SelectImageToContactItem(ContactTreeItem contactTreeItem)
        {
            service.SelectImageToContactItem(contactTreeItem);
        }

        public void EditContactByStdContact(ContactInf contactInf)
        {
            service.EditContactByStdContact(contactInf);
        }

        public void UpdateContactByStdContact(ContactInf contactInf)
        {
            service.UpdateContactByStdContact(contactInf);
        }


        public event PhonedToContactHandler PhonedToContact;


        public void AddCommand(string cmdKey, IUICommand command) {
            // Both the inactive and the active image keys of the command are passed to the service
            // before the command is stored under cmdKey.
            string[] keys = new string[2];
            keys[0] = command.ImageKeyDeativeState;
            keys[1] = command.ImageKeyActiveState;
            service.RequestLoadThumbs(keys);
            CommandService.AddCommand(cmdKey, command);
        }

        public IImageDrawerProvider ImageDrawerProvider
        {
            get { return service.ImageDrawerProvider; }
        }

        public void SelectContactByStdContactAndAnd(IContactTreeItemDefiner contactTreeItemDefiner)
        {
            service.SelectContactByStdContactAndAnd(contactTreeItemDefiner);
        }

        public IDrawerFactory DrawerFactory
        {
            get { return service.DrawerFactory; }
        }

        public string ReqisterAvatarAsIs(string fileName)
        {
            return service.ReqisterAvatarAsIs(fileName);
        }

        public IRestoreManager RestoreManager
        {
            get { return service.RestoreManager; }
        }

        public void SelectIndicator(PlanarInfo planarInfo, AppearanceAbstractTreeItem appaereance)
        {
            service.SelectIndicator(planarInfo, appaereance);
        }

        public UICommandService CommandService
        {
            get { return commandService; }
        }

        public void ReguestLoadThumbs(string[] keys)
        {
            // Forwards to the service's RequestLoadThumbs, which is also used for the keys
            // requested in the constructor and in AddCommand.
            service.RequestLoadThumbs(keys);
        }

        public string RegisterTempThumb(string fileName, string alterFileName)
        {
            return service.RegisterTempThumb(fileName, alterFileName);
        }
	

    }
}
