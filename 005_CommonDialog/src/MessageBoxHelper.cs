using System.Windows.Forms;

namespace CommonDialog
{
    /// <summary>
    /// The suite's message boxes.
    /// </summary>
    public class MessageBoxHelper
    {
        /// <summary>Reports a success; the answer is OK.</summary>
        public static DialogResult ShowSuccessed(string message, string title)
        {
            return MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        /// <summary>Reports a failure; the user may retry, or answer Cancel to give up.</summary>
        public static DialogResult ShowError(string message, string title)
        {
            return MessageBox.Show(message, title, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }
    }
}
