/*
 * Wraps a ShellItemInf as a leaf tree item whose Name and ImageKey read and write the wrapped
 * object's fields; children are never reported or allowed.
 */
using SpeedDial.Shell.DataValue;

namespace SpeedDial.DataValue
{
	public class ShellCallTreeNode:AbstractTreeItem
	{
		protected ShellItemInf appInf;
		
		public ShellCallTreeNode()
		{
            appInf = new ShellItemInf();
		}
		
		public ShellCallTreeNode(ShellItemInf appInf)
		{
			this.appInf = appInf;
		}

		public ShellCallTreeNode(ShellItemInf appInf, AppearanceAbstractTreeItem appeareance)
			:this(appInf)
		{
			_appearanceTreeItem = appeareance;
		}

		public override bool HasChild
		{
			get { return false; }
		}

		public override AbstractTreeItemList Childs
		{
			get { return null; }
		}

		public override string Name
		{
			get
			{
				return appInf.Name;
			}
			set
			{
				// Writes through to the wrapped object, so any other holder of the same
				// ShellItemInf sees the new name.
				appInf.Name = value;
			}
		}

		public override string ImageKey
		{
			get
			{
				return appInf.ImageKey;
			}
			set
			{
				appInf.ImageKey = value;
			}
		}

        public ShellItemInf ShellInf
        {
			get
			{
				return appInf;
			}
			set
			{
				appInf = value;
			}
		}
		
		public override AppearanceAbstractTreeItem ApperanceChilds
		{
			get { return null; }
		}

		public override object Clone()
		{
            // The default constructor's fresh ShellItemInf is replaced below by a clone of appInf
            // when one exists; the parent reference is shared, while planar and appearance data
            // are cloned.
            ShellCallTreeNode node = new ShellCallTreeNode();
			if (_parentItem != null)
				node._parentItem = _parentItem;
			
			if (_planarInfo != null)
				node._planarInfo = (PlanarInfo)_planarInfo.Clone();
			
			if (_appearanceTreeItem != null)
				node._appearanceTreeItem = (AppearanceAbstractTreeItem)_appearanceTreeItem.Clone();
			
			if (appInf != null)
                node.appInf = (ShellItemInf)appInf.Clone();

			return node;
		}
		
		public override bool CanHasChild
		{
			get { return false; }
		}
	}
}
