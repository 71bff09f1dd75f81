using SpeedDial.Shell;
using SpeedDial.View;


namespace SpeedDial.QuickCommand
{
    /// <summary>
    /// Builds UICommand instances; image keys starting with "@" name built-in images.
    /// </summary>
    public class ViewCommandFactory
    {
        public IUICommand CreateFolderUpCommand(IContactViewer contactViewer)
        {
            // The Up command uses the same image for both states and opens the parent of the
            // browser's current item.
            UICommand us = new UICommand("Up", new ExecutedHandler(contactViewer.Browser.OpenParentCurrentCallItem), "@Up", "@Up");
            return us;
        }

        public IUICommand CreateAddCommand(ExecutedHandler execHandler)
        {
            IUICommand addCommand = CreateCommand(execHandler, "", "@Plus", "@Plus");
            return addCommand;
        }



        /// <summary>
        /// Argument order differs from the UICommand constructor, which takes the active key before
        /// the deactive key.
        /// </summary>
        public IUICommand CreateCommand(ExecutedHandler execHandler, string name, string deactiveImageKey, string activeImageKey)
        {
            UICommand newCommand = new UICommand(name, execHandler, activeImageKey, deactiveImageKey);
            return newCommand;
        }

        public IUICommand CreateCommand(string name, ExecutedHandler execHandler)
        {
            IUICommand commnd = CreateCommand(execHandler, name, null, null);
            return commnd;
        }

        public IUICommand CreateCommand(ExecutedHandler execHandler)
        {
            IUICommand commnd = CreateCommand(execHandler, string.Empty, null, null);
            return commnd;
        }

    }
}
