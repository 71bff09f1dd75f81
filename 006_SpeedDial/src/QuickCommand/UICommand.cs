
/*
 * Bundles a display name, a parameterless callback and two image keys into one command object. The
 * image keys are fixed at construction and only read back, while the name can be replaced later
 * through Text.
 */
namespace SpeedDial.QuickCommand
{
    public class UICommand : IUICommand, IQuickCommand
    {
        ExecutedHandler execHandler;
        string activeImageKey;
        string deactiveImageKey;
        string _name;

        public UICommand(string name, ExecutedHandler execHandler, string activeImageKey, string deactiveImageKey)
        {
            this.execHandler = execHandler;
            this._name = name;

            this.activeImageKey = activeImageKey;
            this.deactiveImageKey = deactiveImageKey;
        }

        public string ImageKeyActiveState
        {
            get { return activeImageKey; }
        }

        public string ImageKeyDeativeState
        {
            get 
            {
                return deactiveImageKey;
            }
        }

        public void Activate()
        {

        }
        public void Deactivate()
        {

        }

        public void Exec()
        {
            // Runs the constructor's handler synchronously; a null handler is not rejected at
            // construction and only surfaces here as a NullReferenceException.
            execHandler();
        }
        public string Text 
        {
            get 
            {
                return _name;
            }
            set 
            { 
                _name = value; 
            }
        }
    }
}
