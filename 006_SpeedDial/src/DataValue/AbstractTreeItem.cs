/*
 * Models a tree of items: an abstract base holding a parent link, an appearance and optional
 * planar info, and a folder type that owns a child list. Adding a child through the folder sets
 * the child's parent, which also links the child's appearance to the parent's appearance.
 * Appearances, the child list and the child appearance are created on first read. Grid limits are
 * looked up along the parent chain until a level sets one. Cloning a folder copies its name and
 * image key, clones its appearances, planar info and child list, and shares the parent link.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;

namespace SpeedDial.DataValue {
    public abstract class AbstractTreeItem : ICloneable{
        protected AbstractTreeItem _parentItem;
        protected AppearanceAbstractTreeItem _appearanceTreeItem;
        protected PlanarInfo _planarInfo;

        #region public abstract
        public abstract bool HasChild { get; }
        public abstract bool CanHasChild { get; }
        public abstract AbstractTreeItemList Childs { get; }
        public abstract string Name { get; set; }
        public abstract string ImageKey { get; set; }
        public abstract AppearanceAbstractTreeItem ApperanceChilds { get; }
        #endregion
        #region easy props
        public AbstractTreeItem ParentItem { 
            get { return  _parentItem; }
            // Setting the parent also rewires AppereanceParent of this item's appearance so
            // appearance lookups follow the tree; reading the AppearanceAbstractTreeItem getter
            // here creates the appearance if none exists yet.
            set {
                _parentItem = value;
                if (_parentItem == null) {
                    AppearanceAbstractTreeItem.AppereanceParent = null;
                } else {
                    AppearanceAbstractTreeItem.AppereanceParent = _parentItem.AppearanceAbstractTreeItem;
                }
            }
        }

        /// <summary>
        /// Appearance of item
        /// </summary>
        public AppearanceAbstractTreeItem AppearanceAbstractTreeItem {
            get {
                if (_appearanceTreeItem == null) {
                    _appearanceTreeItem = new AppearanceAbstractTreeItem();
                }
                return _appearanceTreeItem; 
            }
        }

        public PlanarInfo PlanarInfo { get { return _planarInfo; } set { _planarInfo = value; } }
        /// <summary>
        /// Uses this item's SubMaxX unless PlanarInfo is absent or the value is -1, then asks the
        /// parent; -1 comes back at the root. Example: a child without PlanarInfo under a parent
        /// with SubMaxX 3 yields 3.
        /// </summary>
        public int MaxPlanarX { get { int subMax = PlanarInfo == null ? -1 : PlanarInfo.SubMaxX; if (subMax == -1 && ParentItem != null) { return ParentItem.MaxPlanarX; } return subMax; } }
        public int MaxPlanarY { get { int subMax = PlanarInfo == null ? -1 : PlanarInfo.SubMaxY; if (subMax == -1 && ParentItem != null) { return ParentItem.MaxPlanarY; } return subMax; } }
        #endregion
        #region virtual
        public abstract object Clone();
        public virtual void Suspend() { }
        public virtual void Resume() { }
        #endregion
    }

    /// <summary>
    /// FolderItem
    /// </summary>
    public class QuickCallTreeFolder : AbstractTreeItem{
        protected AbstractTreeItemList _childs;
        protected string _name;
        protected string _imagekey;
        protected AppearanceAbstractTreeItem _apperanceChilds;

        public QuickCallTreeFolder(string name, string imageKey) { 
            _name = name;
            _imagekey = imageKey;
        }
        public QuickCallTreeFolder() : this(string.Empty, string.Empty) { }

        /// <summary>
        /// Whether the folder has childs
        /// </summary>
        public override bool HasChild {
            get {
                // Checks the field instead of Childs so asking does not allocate an empty list.
                if (_childs == null) { return false; }
                return _childs.Count > 0; 
            }
        }
        public override AbstractTreeItemList Childs {
            get {
                if (_childs == null) { _childs = new AbstractTreeItemList(); } 
                return _childs; 
            }
        }

        public void AddChild(AbstractTreeItem item) { 
            // Parent is set first; items added straight to Childs skip this parent and appearance
            // link.
            item.ParentItem = this;
            Childs.Add(item); 
        }

        #region props
        /// <summary>
        /// Name of folder
        /// </summary>             
        public override string Name {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Image key of folder image
        /// </summary>
        public override string ImageKey {
            get { return _imagekey; }
            set { _imagekey = value; }
        }

        /// <summary>
        /// Apperance for childs of the folder
        /// </summary>
        public override AppearanceAbstractTreeItem ApperanceChilds {
            get {
                if (_apperanceChilds == null) {
                    _apperanceChilds = new AppearanceAbstractTreeItem();
                }
                return _apperanceChilds;
            }
        }
        #endregion

        #region virtual
        /// <summary>
        /// make a copy of item
        /// </summary>
        /// <returns>QuickCallTreeFolder</returns>
        public override object Clone() {
            QuickCallTreeFolder treeFolder = new QuickCallTreeFolder(_name,_imagekey);
            // The clone points to the same parent object, not a copy of it.
            if (_parentItem != null) { treeFolder._parentItem = _parentItem; }
            if (_planarInfo != null) { treeFolder._planarInfo = (PlanarInfo)_planarInfo.Clone(); }
            if (_appearanceTreeItem != null) { treeFolder._appearanceTreeItem = (AppearanceAbstractTreeItem)_appearanceTreeItem.Clone(); }
            if (_apperanceChilds != null) { treeFolder._apperanceChilds = (AppearanceAbstractTreeItem)_apperanceChilds.Clone(); }
            // Reading Childs creates the list when missing, so _childs is set before it is cloned
            // and the clone always receives a list, even an empty one.
            if (Childs != null) { treeFolder._childs = (AbstractTreeItemList)_childs.Clone(); }
            return treeFolder;
        }

        /// <summary>
        /// marks QuickCallTreeFolder as can has childs
        /// </summary>               
        public override bool CanHasChild {
            get { return true; }
        }
        #endregion
    }
}
