/*
 * Grid cell bound to a UI command: running the cell calls the command's Exec, and the cell takes
 * its image key, title and Value from the command.
 */
using SmartControls;
using SpeedDial.Interfaces;
using SmartControls.Interfaces;
using SpeedDial.QuickCommand;

namespace SpeedDial.DataValue
{
    public class CommandCellItem : ExecutableCellGrid
    {
        protected IUICommand command;

        public CommandCellItem(IUICommand cmd, SimpleHandler doOpenMenuHandler)
            : base(cmd.Exec, doOpenMenuHandler)
        {
            command = cmd;
            UpImageKey = cmd.ImageKeyActiveState;
            Title = cmd.Text;
            TextAlign = Align.MiddleLeft;
            ImageDisablingText = false;
            Value = cmd;
        }
    }
}
