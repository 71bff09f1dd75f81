// Stand-in for Microsoft.WindowsMobile.PocketOutlook.SmsMessage and MessagingApplication: the
// device's SMS sending and its compose form. Nothing can be sent here; Send and DisplayComposeForm
// print the number and the text that would be sent.
using System;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class SmsMessage
    {
        internal string to;
        internal string body;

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

    public static class MessagingApplication
    {
        public static void DisplayComposeForm(SmsMessage message)
        {
            Console.WriteLine("SMS compose form to " + message.to + ": " + message.body);
        }
    }
}
