using System.Windows.Forms;
using EnvironmentConfig.DataValue;
using EnvironmentConfig.License;

namespace CommonDialog.Activation
{
    /// <summary>
    /// Leads the activation steps for the suite and its licence state.
    /// </summary>
    public class ActivationController
    {
        private ProductInfo suiteInfo;
        private ILocker locker;

        public ActivationController(ProductInfo suiteInfo, ILocker locker)
        {
            this.suiteInfo = suiteInfo;
            this.locker = locker;
        }

        /// <summary>
        /// Shows the key dialog; true when it ended with OK.
        /// </summary>
        public bool ExecEnterSerial()
        {
            using (SerialKeyForm serialKeyForm = new SerialKeyForm(suiteInfo, locker, this))
            {
                return serialKeyForm.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
