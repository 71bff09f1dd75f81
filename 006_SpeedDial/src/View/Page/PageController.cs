using System;
using SpeedDial.DataValue;

namespace SpeedDial.View.Page
{
  public class PageController
  {

    protected IContactViewer viewer;
    /// <summary>
    /// -1 means no page is open yet. The first NextPage then opens index 0, and the first PrevPage
    /// opens the last child.
    /// </summary>
    protected int currentIndx;

    public PageController(IContactViewer viewer)
    {
      this.viewer = viewer;
      currentIndx = 
        -1;
    }

    public void NextPage()
    {
      if (!viewer.Browser.RootItem.HasChild)
        return;

      // Wraps around: after the last child the cursor returns to 0.
      if (currentIndx >= (viewer.Browser.RootItem.Childs.Count - 1))
        currentIndx = -1;
      
      currentIndx++;

      // A child that cannot have children still takes a step of the cursor but is not opened.
      if (viewer.Browser.RootItem.Childs[currentIndx].CanHasChild)
        viewer.Browser.OpenCallItem(viewer.Browser.RootItem.Childs[currentIndx]);
    }

    public void PrevPage()
    {
      if (!viewer.Browser.RootItem.HasChild)
        return;

      // Wraps backwards. For example, with 3 children and the cursor at 0, it becomes 3 and then
      // 2.
      if (currentIndx < 1)
        currentIndx = viewer.Browser.RootItem.Childs.Count;

      currentIndx--;

      if (viewer.Browser.RootItem.Childs[currentIndx].CanHasChild)
         viewer.Browser.OpenCallItem(viewer.Browser.RootItem.Childs[currentIndx]);
    }

    public bool IsPage(AbstractTreeItem item)
    {
      if (viewer.Browser.RootItem.HasChild)
        return viewer.Browser.RootItem.Childs.LastIndexOf(item) > -1;
      
      return viewer.Browser.RootItem.Childs.LastIndexOf(item) > -1;
    }
  }
}
