// Stand-in for Microsoft.WindowsMobile.Telephony.Phone: the device's dialler. Nothing can be
// dialled here; Talk prints the number that would be dialled.
using System;

namespace Microsoft.WindowsMobile.Telephony
{
    public class Phone
    {
        public void Talk(string phoneNumber)
        {
            Console.WriteLine("Dialling " + phoneNumber);
        }
    }
}
