/*
 * Holds one menu entry, with a title, an image key and a command key, plus a child list that turns
 * entries into a tree. The list is created only when it is first read through Childs, so leaf
 * entries carry none.
 */
using System;
using System.Collections.Generic;

namespace SpeedDial.QuickCommand.Menu.DataValue
{
    public class MenuInfo
    {
        protected List<MenuInfo> _childContainer;
        public string Title;
        public String ImageKey;
        public String CommandKey;

        public MenuInfo(string title, string commandKey)
        {
            this.Title = title;
            this.CommandKey = commandKey;
        }

        public MenuInfo(string commandKey) : this(null, commandKey) { }

        public MenuInfo() : this(null, null) { }

        /// <summary>
        /// Reading this creates the list, so code that only needs to test for children should call
        /// HasChilds instead.
        /// </summary>
        public List<MenuInfo> Childs
        {
            get
            {
                if (_childContainer == null)
                {
                    _childContainer = new List<MenuInfo>();
                }
                return _childContainer;
            }
        }

        public bool HasChilds()
        {
            if (_childContainer == null)
            {
                return false;
            }
            return _childContainer.Count > 0;
        }
    }
}
