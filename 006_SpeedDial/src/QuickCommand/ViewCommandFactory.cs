/*
 * Builds UICommand objects for the viewer: a folder-up command, an add command, and general
 * commands with optional image keys.
 */
using SpeedDial.Shell;
using SpeedDial.View;


namespace SpeedDial.QuickCommand
{
    public class ViewCommandFactory
    {
        public IUICommand CreateFolderUpCommand(IContactViewer contactViewer)
        {
            // The delegate binds to the Browser object current at this call. The same image key
            // serves both states.
            return new UICommand("Up", new ExecutedHandler(contactViewer.Browser.OpenParentCurrentCallItem), EmbedImageKeys.UpFolder, EmbedImageKeys.UpFolder);
        }

        public IUICommand CreateAddCommand(ExecutedHandler execHandler)
        {
            return CreateCommand(execHandler, "", EmbedImageKeys.AddItem, EmbedImageKeys.AddItem);
        }



        /// <summary>
        /// Takes the inactive image key before the active one, the reverse of UICommand's
        /// constructor order, so callers must pass them in that order.
        /// </summary>
        public IUICommand CreateCommand(ExecutedHandler execHandler, string name, string deactiveImageKey, string activeImageKey)
        {
            return new UICommand(name, execHandler, activeImageKey, deactiveImageKey);
        }

        /// <summary>
        /// These overloads pass null for both image keys.
        /// </summary>
        public IUICommand CreateCommand(string name, ExecutedHandler execHandler)
        {
            return CreateCommand(execHandler, name, null, null);
        }

        public IUICommand CreateCommand(ExecutedHandler execHandler)
        {
            return CreateCommand(execHandler, string.Empty, null, null);
        }

    }
}
