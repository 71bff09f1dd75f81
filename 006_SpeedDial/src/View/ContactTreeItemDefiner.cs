/*
 * Gives a ContactTreeItem its default look: image and text both docked at the centre, the
 * PlanarInfo passed to the constructor, and an image key. An item that already has an image key
 * gets the text option ImageDisableText; an item without one is given emptyImageKey and keeps its
 * text option.
 */
using System;
using SpeedDial.DataValue;

namespace SpeedDial.View
{
  public class ContactTreeItemDefiner : SpeedDial.Interfaces.IContactTreeItemDefiner
  {

    protected PlanarInfo planarInfo;
    protected string emptyImageKey;

    /// <param name="planarInfo">PlanarInfo is neccessary, because we only need image docking center so we can not use defaul constructor.</param>
    public ContactTreeItemDefiner(PlanarInfo planarInfo, string emptyImageKey)
    {
      this.planarInfo = planarInfo;
      this.emptyImageKey = emptyImageKey;
    }

    #region IContactTreeItemDefiner Members

    public void DefaultDefine(ContactTreeItem contactTreeItem)
    {
      AppearanceAbstractTreeItem aati = new AppearanceAbstractTreeItem();
      aati.ImageDock.Vertical = SpeedDial.DataValue.DockVertical.Center;
      aati.ImageDock.Horizontal = SpeedDial.DataValue.DockHorizontal.Center;

      aati.TextDock.Vertical = SpeedDial.DataValue.DockVertical.Center;
      aati.TextDock.Horizontal = SpeedDial.DataValue.DockHorizontal.Center;

      contactTreeItem.PlanarInfo = planarInfo;
      contactTreeItem.AppearanceAbstractTreeItem.AssignTo(aati);

      // An empty key is treated the same as null, so such an item also receives emptyImageKey.
      if (!String.IsNullOrEmpty(contactTreeItem.ImageKey))
        contactTreeItem.AppearanceAbstractTreeItem.TextOption = SpeedDial.DataValue.ShowingTextOption.ImageDisableText;
      else
        contactTreeItem.ImageKey = emptyImageKey;
    }

    #endregion
  }
}
