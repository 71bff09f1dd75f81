/*
 * Grid cell item that runs an optional action callback and an optional menu callback; either may
 * be null and is then skipped.
 */
using SmartControls;
using SpeedDial.Interfaces;

namespace SpeedDial.DataValue
{
    public class ExecutableCellGrid : SmartCellItem
    {
        protected SimpleHandler doActionHandler;
        protected SimpleHandler doOpenMenu;

        public ExecutableCellGrid(SimpleHandler doActionHandler, SimpleHandler doMenuHandler)
        {
            this.doActionHandler = doActionHandler;
            doOpenMenu = doMenuHandler;
        }

        public override void DoAction()
        {
            if (doActionHandler != null)
            {
                doActionHandler();
            }
            // The action callback runs before the base cell's own DoAction.
            base.DoAction();
        }

        public virtual void DoOpenDialog()
        {
            if (doOpenMenu != null)
            {
                doOpenMenu();
            }
        }
    }
}
