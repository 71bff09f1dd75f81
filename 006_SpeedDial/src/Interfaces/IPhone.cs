/*
 * Declares a phone service for voice calls and SMS, with a Phoned event whose handler signature
 * matches the parameters of Talk.
 */
namespace SpeedDial.Interfaces
{
    public delegate void PhoneHandler(string phoneNumber, object contactId);
   
    public interface IPhone
    {
        void Talk(string phoneNumber, object contactId );
        void SendSms(string phoneNumber, string message);
        void SendSms(string phoneNumber);
        event PhoneHandler Phoned;
    }
}
