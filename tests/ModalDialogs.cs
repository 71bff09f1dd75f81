using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Acts on a dialog that the code under test shows modally: once a matching form is open, the
    /// action runs on it (inside the dialog's message loop). After ten seconds without one, every
    /// open form is closed so that a test fails instead of hanging. Disposing the returned timer
    /// stops the wait (for a dialog that must not show).
    /// </summary>
    internal static class ModalDialogs
    {
        public static Timer WhenShown(Predicate<Form> match, Action<Form> action)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            DateTime giveUp = DateTime.Now.AddSeconds(10);
            timer.Tick += delegate
            {
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (form.Visible && match(form))
                    {
                        timer.Dispose();
                        action(form);
                        return;
                    }
                }
                if (DateTime.Now > giveUp)
                {
                    timer.Dispose();
                    foreach (Form form in new ArrayList(Application.OpenForms))
                    {
                        form.Close();
                    }
                }
            };
            timer.Start();
            return timer;
        }

        public static Timer WhenShown<T>(Action<T> action) where T : Form
        {
            return WhenShown(delegate(Form form) { return form is T; }, delegate(Form form) { action((T)form); });
        }

        /// <summary>
        /// Answers the next message box with the button of the given text, and gives its message.
        /// </summary>
        public static void AnswerMessageBox(string button, Action<string> message)
        {
            WhenShown(delegate(Form form) { return form.GetType().Name == "MessageBoxForm"; }, delegate(Form form)
            {
                message((string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                foreach (Control control in form.Controls)
                {
                    if (control is Button && control.Text == button)
                    {
                        ((Button)control).PerformClick();
                    }
                }
            });
        }

        public static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true)[0];
        }
    }
}
