/*
 * Wraps a display name, an active and an inactive image key, and a delegate into one command
 * object. Exec calls the delegate given at construction, while Text and the two image-key
 * properties hand back the stored values so the UI can label the command and pick an icon for its
 * state.
 */
namespace SpeedDial.QuickCommand
{
    public class CommandHandler : IUICommand, IQuickCommand
    {
        ExecutedHandler execHandler;
        private string activeImageKey;
        private string deactiveImageKey;
        private string _name;

        public CommandHandler(string name, ExecutedHandler execHandler, string activeImageKey, string deactiveImageKey)
        {
            this.execHandler = execHandler;
            _name = name;

            this.activeImageKey = activeImageKey;
            this.deactiveImageKey = deactiveImageKey;
        }
        public string ImageKeyActiveState
        {
            get { return activeImageKey; }
        }

        public string ImageKeyDeativeState
        {
            get { return deactiveImageKey; }
        }

        public void Activate()
        {

        }

        public void Deactivate()
        {
        }

        public void Exec()
        {
            // The delegate is invoked directly, so a null handler passed to the constructor only
            // throws here.
            execHandler();
        }

        public string Text
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
