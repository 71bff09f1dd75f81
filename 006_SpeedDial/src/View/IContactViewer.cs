/*
 * Declares the view contract for the contact UI. It repeats most IViewExtensionService members,
 * including image providers, avatar and thumbnail registration, StdContact selection and editing,
 * the browser, phone and restore manager. It adds a UICommandService, a level-up command and
 * registration of commands by string key.
 */
using SpeedDial.Interfaces;
using SpeedDial.Model.ContactCallInf;
using SpeedDial.Shell.DataValue;
using SpeedDial.Shell;
using SpeedDial.QuickCommand;
using Microsoft.WindowsCE.Forms;

using SmartControls.Interfaces;
using System.Drawing;
using SpeedDial.DataValue;
using SmartControls;

namespace SpeedDial.View
{
    public interface IContactViewer
    {
        IImageProvider ImageProvider { get; }

        IImageDrawerProvider ImageDrawerProvider { get;}
        IDrawerFactory DrawerFactory { get; }

        Bitmap CreateThumbnal(string fileName, int targetWidth, int targetHeight);
        string RegisterAvatar(string fileName);
        string RegisterAvatar(Image img);
        string ReqisterAvatarAsIs(string fileName);
        string ReqisterAvatarAsIs(Image img);
        void ReguestLoadThumbs(string[] keys);
        string RegisterTempThumb(string fileName, string alterFileName);
        ICallerBrowser Browser { get;}
        IPhone Phone { get;}
        UICommandService CommandService { get; }
        ContactInf SelectContactByStdContact();

        void SelectContactByStdContactAndAnd( IContactTreeItemDefiner contactTreeItemDefiner);
        
        void SelectImageToContactItem(ContactTreeItem contactTreeItem);
        void EditContactByStdContact(ContactInf contactInf);
        void UpdateContactByStdContact(ContactInf contactInf);
        Image SelectImage();

        IUICommand OpenLevelUpCommand { get; }

        event PhonedToContactHandler PhonedToContact;
        /// <summary>
        /// Registers a UI command under a caller-supplied string key.
        /// </summary>
        void AddCommand(string cmdKey, IUICommand addCommand);


        IRestoreManager RestoreManager { get; }
        void SelectIndicator(PlanarInfo planarInfo, AppearanceAbstractTreeItem appaereance);
    }

    /// <summary>
    /// Creates a Windows Forms Form from a given IContactViewer.
    /// </summary>
    public interface IReflectorCreator
    {
        System.Windows.Forms.Form CreateReflector(IContactViewer view);
    }
}
