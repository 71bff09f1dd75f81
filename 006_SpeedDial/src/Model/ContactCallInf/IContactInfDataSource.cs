/*
 * Looks up a contact record by integer key and declares a delegate for contact-change
 * notifications.
 */
using SpeedDial.Shell.DataValue;

namespace SpeedDial.Model.ContactCallInf
{
    public delegate void ContactInfoChangedHandler(ContactInf contactInfo);

    public interface IContactInfDataSource
    {
        
        ContactInf FindContactInf(int key);
    }
}
