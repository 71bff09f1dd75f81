/*
 * Gathers services that the view layer calls into: loading and unloading thumbnails by key,
 * registering avatars and temporary thumbnails under string keys, selecting images, and selecting
 * and editing contacts through the StdContact methods. It also exposes the browser, phone, drawer
 * factory, image providers and restore manager, and raises PhonedToContact.
 */
using System.Drawing;
using SmartControls.Interfaces;
using SpeedDial.DataValue;
using SpeedDial.Interfaces;
using SpeedDial.Model.ContactCallInf;
using SpeedDial.Shell.DataValue;

namespace SpeedDial.Shell
{
    public delegate void ImageUnLoadedHandler(object sender, string key);

    public enum ThumbState { Loaded,UnLoad,Loading}

    public interface IViewExtensionService
    {
        /// <summary>
        /// Thumbnails are addressed by string keys, the same type the Reqister methods return.
        /// </summary>
        void RequestUnLoadThumbs(string[] keys);
        Bitmap CreateThumbnal(string fileName, int targetWidth, int targetHeight);
        string ReqisterAvatar(string fileName);
        string ReqisterAvatar(Image img);
        string ReqisterAvatarAsIs(Image img);
        string ReqisterAvatarAsIs(string fileName);
        void SelectImageToContactItem(ContactTreeItem contactTreeItem);
        void RequestLoadThumbs(string[] keys);
        void SaveContactState();
        
        IImageProvider ImageProvider { get;}
        IImageDrawerProvider ImageDrawerProvider { get;}
        Image SelectImage();
        ICallerBrowser Browser{ get;}
        IPhone Phone{ get;}
        ContactInf SelectContactByStdContact();
        void EditContactByStdContact(ContactInf contactInf);
        void UpdateContactByStdContact(ContactInf contactInf);

        event PhonedToContactHandler PhonedToContact;

        IDrawerFactory DrawerFactory { get;}
        void SelectIndicator(PlanarInfo planarInfo, AppearanceAbstractTreeItem appaereance);
        string RegisterTempThumb(string fileName, string alterFileName);
        IRestoreManager RestoreManager { get; }
        void SelectContactByStdContactAndAnd(IContactTreeItemDefiner contactTreeItemDefiner);
    }

    /// <summary>
    /// Handler for PhonedToContact; it receives the contact and the phone number.
    /// </summary>
    public delegate void PhonedToContactHandler(ContactInf contactInf,string phoneNumber);
}
