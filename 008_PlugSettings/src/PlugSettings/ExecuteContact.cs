/*
 * Static helpers for Windows Mobile: one shows the device contact picker and returns the chosen
 * contact, the other dials a number through the telephony API.
 */
using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsMobile.Forms;
using EnvironmentConfig;

namespace PlugSettings
{
  class ExecuteContact
  {
    public static Contact SelectStdContact()
    {
      ChooseContactDialog ccd = null;
      Contact contact = null;

      try
      {
        ccd = new ChooseContactDialog();

        // Any result other than OK, such as cancel, leaves contact null, so callers must handle
        // null.
        if (ccd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          contact = ccd.SelectedContact;
        }
      }
      finally
      {
        // Runs even if ShowDialog throws; ccd is still null if the constructor failed.
        if (ccd != null)
          ccd.Dispose();
      }
      return contact;
    }

    public static void CallContact(string Number)
    {
      Microsoft.WindowsMobile.Telephony.Phone telefon = new Microsoft.WindowsMobile.Telephony.Phone();
      // Number goes to Talk exactly as given, without any check here.
      telefon.Talk(Number);
    }


  }
}
