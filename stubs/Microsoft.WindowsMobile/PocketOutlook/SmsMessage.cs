// Stand-in for Microsoft.WindowsMobile.PocketOutlook.SmsMessage: the device's SMS sending. Nothing
// can be sent here; Send prints the number and the text that would be sent.
using System;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class SmsMessage
    {
        private string to;
        private string body;

        public SmsMessage(string toAddress, string body)
        {
            this.to = toAddress;
            this.body = body;
        }

        public void Send()
        {
            Console.WriteLine("SMS to " + to + ": " + body);
        }
    }
}
