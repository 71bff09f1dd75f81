using SmartControls;
using SpeedDial.Interfaces;
using SpeedDial.QuickCommand;

namespace SpeedDial.DataValue
{
    public class CommandCellItem : ExecutableCellGrid
    {
        protected IUICommand command;

        /// <summary>
        /// cmd must not be null: its Exec is bound in the base call before this body runs. Value
        /// keeps the command itself.
        /// </summary>
        public CommandCellItem(IUICommand cmd, SimpleHandler doOpenMenuHandler)
            : base(cmd.Exec, doOpenMenuHandler)
        {
            command = cmd;
            UpImageKey = cmd.ImageKeyActiveState;
            Title = cmd.Text;
            TextAlign = Align.Bottom_Center;
            ImageDisablingText = false;
            Value = cmd;
        }
    }
}
