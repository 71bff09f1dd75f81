using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsMobile.Telephony;
using SpeedDial.Interfaces;

namespace SpeedDial.Shell
{
    /// <summary>
    /// Dials and writes SMS through the device. Phoned is raised after each call with the contact
    /// id the caller gave.
    /// </summary>
    public class PhoneProvider : IPhone
    {
        public PhoneProvider()
        {
        }

        public void Talk(string phoneNumber, object contactId)
        {
            Phone phone = new Phone();
            phone.Talk(phoneNumber);
            if (Phoned != null)
            {
                Phoned(phoneNumber, contactId);
            }
        }

        public void SendSms(string phoneNumber, string message)
        {
            SmsMessage sms = new SmsMessage(phoneNumber, message);
            sms.Send();
        }

        /// <summary>
        /// Opens the compose form addressed to phoneNumber.
        /// </summary>
        public void SendSms(string phoneNumber)
        {
            MessagingApplication.DisplayComposeForm(new SmsMessage(phoneNumber, string.Empty));
        }

        public event PhoneHandler Phoned;
    }
}
