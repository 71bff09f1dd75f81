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
            // The default constructor makes an empty ShellItemInf, which the clone of appInf
            // replaces when appInf is set.
            ShellCallTreeNode c = new ShellCallTreeNode();
			// The parent is shared, not cloned; planar and appearance data are deep-copied.
			if (_parentItem != null)
				c._parentItem = _parentItem;
			
			if (_planarInfo != null)
				c._planarInfo = (PlanarInfo)_planarInfo.Clone();
			
			if (_appearanceTreeItem != null)
				c._appearanceTreeItem = (AppearanceAbstractTreeItem)_appearanceTreeItem.Clone();
			
			if (appInf != null)
                c.appInf = (ShellItemInf)appInf.Clone();

			return c;
		}
		
		public override bool CanHasChild
		{
			get { return false; }
		}
	}
}
