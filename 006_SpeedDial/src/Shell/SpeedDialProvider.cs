/*
 * Gates start-up on registration: unless Locker reports unlocked, the user sees a registration
 * dialog, and the app exits if that is not accepted while locked.
 */
using System.Windows.Forms;

namespace SpeedDial.Shell
{
    class SpeedDialProvider
    {
        public SpeedDialProvider()
        {
        }
        
        public void Load()
        {
            // Short-circuit order runs the dialog in Abs before IsLocked is checked, and an OK
            // result skips the exit.
            if (!Locker.Instance.IsUnLocket() && (!Abs() && Locker.Instance.IsLocked()))
            {
                MessageBox.Show("You have to get serial");
                Application.Exit();
            }
        }

        private static bool Abs()
        {
            bool flag = false;
            RegisterForm form = null;
            try
            {
                form = new RegisterForm();
                flag = form.ShowDialog() == DialogResult.OK;
            }
            finally
            {
                if (form != null)
                {
                    form.Dispose();
                }
            }
            return flag;
        }
    }
}
