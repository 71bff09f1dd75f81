/*
 * A base cell item with an overridable DoAction that does nothing here, and a Changed event that
 * subclasses raise through OnChanged. Dispose removes all Changed subscribers.
 */
using System;
using SmartControls.DataValue;
using System.Windows.Forms;

namespace SpeedDial.DataValue
{

    public class SmartCellItem : CellItem, IDisposable
    {
        public virtual void DoAction()
        {

        }

        public event SmartCellItemChangedHandler Changed;
        protected virtual void OnChanged()
        {
            if (Changed != null)
                Changed.Invoke(this);
        }

        public virtual void Dispose()
        {
            Changed = null;
        }
    }
}
