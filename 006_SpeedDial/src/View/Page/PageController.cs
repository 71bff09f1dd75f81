/*
 * Steps through the root item's children as pages in a cycle, opening each one that can hold
 * children in the viewer's browser. currentIndx starts at -1, meaning no page has been stepped to
 * yet; before each step FollowShownPage moves it to the page containing the browser's current
 * level.
 */
using System;

using SpeedDial.DataValue;

namespace SpeedDial.View.Page
{
    public class PageController
    {
        protected IContactViewer  viewer;
        protected int currentIndx;

        public PageController(IContactViewer viewer)
        {
            this.viewer = viewer;
            currentIndx = -1;
        }

        public void NextPage()
        {
            if (!viewer.Browser.RootItem.HasChild)
            {
                return;
            }
            FollowShownPage();
            // Wraps from the last page to the first: with 3 pages and currentIndx 2 it becomes -1,
            // then 0; from the start value -1 the first NextPage lands on 0.
            if (currentIndx >= viewer.Browser.RootItem.Childs.Count-1)
            {
                currentIndx = -1;
            }
            currentIndx++;
            // Children that cannot hold children still take an index, so stepping reaches them but
            // opens nothing.
            if (viewer.Browser.RootItem.Childs[currentIndx].CanHasChild)
            {
                viewer.Browser.OpenCallItem(viewer.Browser.RootItem.Childs[currentIndx]);
            }
        }

        public void PrevPage()
        {
            
            if (!viewer.Browser.RootItem.HasChild)
            {
                return;
            }
            FollowShownPage();
            // Wraps backwards: from 0 or the start value -1 the index becomes Count, then Count -
            // 1, the last page.
            if (currentIndx < 1)
            {
                currentIndx = viewer.Browser.RootItem.Childs.Count;
            }
            currentIndx--;
            if (viewer.Browser.RootItem.Childs[currentIndx].CanHasChild)
            {
                viewer.Browser.OpenCallItem(viewer.Browser.RootItem.Childs[currentIndx]);
            }
        }

        /// <summary>
        /// A page opened another way ("Show pages" then a tap, or a folder on it) becomes the
        /// current one, so the next step goes on from the page shown.
        /// </summary>
        private void FollowShownPage()
        {
            // Walks up from the current level until a direct child of the root is found; the index
            // is only replaced once currentIndx is past -1, so the very first step starts from an
            // end of the list.
            AbstractTreeItem shown = viewer.Browser.CurrentLevelItem;
            while (shown != null && !IsPage(shown))
            {
                shown = shown.ParentItem;
            }
            if (shown != null && currentIndx > -1)
            {
                currentIndx = viewer.Browser.RootItem.Childs.IndexOf(shown);
            }
        }

        public bool IsPage(AbstractTreeItem item)
        {
            if (viewer.Browser.RootItem.HasChild)
            {
                return viewer.Browser.RootItem.Childs.IndexOf(item) > -1;
            }
            return viewer.Browser.RootItem.Childs.IndexOf(item) > -1;
        }
    }
}
