using System.Windows.Forms;
using SpeedDial.DataValue;
namespace SpeedDial.View
{
    /// <summary>
    /// Gives each contact tile a centred image and text, plus the PlanarInfo passed to the
    /// constructor.
    /// </summary>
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

        public void DefaultDefine(ContactTreeItem contactTreeItem)
        {
            AppearanceAbstractTreeItem appearanceAbstractTreeItem = new AppearanceAbstractTreeItem();
            appearanceAbstractTreeItem.ImageDock.Vertical = DockVertical.Center;
            appearanceAbstractTreeItem.ImageDock.Horizontal = DockHorizontal.Center;
            appearanceAbstractTreeItem.TextDock.Vertical = DockVertical.Center;
            appearanceAbstractTreeItem.TextDock.Horizontal = DockHorizontal.Center;
            contactTreeItem.PlanarInfo = this.planarInfo;
            contactTreeItem.AppearanceAbstractTreeItem.AssignTo(appearanceAbstractTreeItem);

            // Checked before the fallback below. A tile with its own picture hides its text, while
            // a tile given emptyImageKey keeps its text visible.
            if (!string.IsNullOrEmpty(contactTreeItem.ImageKey))
            {
                contactTreeItem.AppearanceAbstractTreeItem.TextOption = ShowingTextOption.ImageDisableText;
            }
            else
            {
                contactTreeItem.ImageKey = emptyImageKey;
            }
        }
    }
}
