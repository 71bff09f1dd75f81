using System;

namespace SpeedDial.DataValue
{
    /// <summary>
    /// Where text or an image sits in its cell. While ByParent is true the position is taken from
    /// the parent item; setting either axis makes it the item's own.
    /// </summary>
    public class Dock : ICloneable
    {
        protected DockVertical _vertical = DockVertical.Center;
        protected DockHorizontal _horizontal = DockHorizontal.Center;

        public bool ByParent = true;

        public Dock()
        {
        }

        public Dock(DockVertical vertical, DockHorizontal horizontal)
        {
            _vertical = vertical;
            _horizontal = horizontal;
            ByParent = false;
        }

        public DockVertical Vertical
        {
            get { return _vertical; }
            set
            {
                _vertical = value;
                ByParent = false;
            }
        }

        public DockHorizontal Horizontal
        {
            get { return _horizontal; }
            set
            {
                _horizontal = value;
                ByParent = false;
            }
        }

        /// <summary>
        /// Takes the position of an inherited dock and keeps ByParent as it is.
        /// </summary>
        internal void Inherit(Dock dock)
        {
            _vertical = dock.Vertical;
            _horizontal = dock.Horizontal;
        }

        /// <summary>
        /// Copies dock into this, ByParent included.
        /// </summary>
        public void AssignTo(Dock dock)
        {
            Inherit(dock);
            ByParent = dock.ByParent;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
