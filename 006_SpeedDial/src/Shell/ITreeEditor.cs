/*
 * Declares a cursor over a tree of AbstractTreeItem nodes. A current level item has children that
 * can be stepped through, jumped to by index, added or removed. The interface also covers moving
 * up a level and searching by predicate.
 */
using System.Collections.Generic;
using SpeedDial.DataValue;

namespace SpeedDial.Shell
{
    /// <summary>
    /// Predicate for Find; it returns true for the item being sought.
    /// </summary>
    public delegate bool FindAbstractTreeItemHandler( AbstractTreeItem item);


    public interface ITreeEditor
    {

        AbstractTreeItem CurrenLevelItem { get; set; }

        AbstractTreeItem Current { get; }

        IEnumerator<AbstractTreeItem> CallItemEnumerator { get;} 

        AbstractTreeItem Find(FindAbstractTreeItemHandler findAbstractTreeItemHandler);
        AbstractTreeItem Find(AbstractTreeItem abstractTreeItem,FindAbstractTreeItemHandler findAbstractTreeItemHandler);


        AbstractTreeItem CurrentChild { get; }

        bool NextChild();
        bool PrevChild();

        bool canChildEnum { get; }


        bool MoveAtChild(int dest);


        void ResetChilds();

        void MoveAtLevelUp();


        bool MoveNext();

        void MoveToPreivItem();


        void RemoveChild(AbstractTreeItem treeItem);
        

        void addChild(AbstractTreeItem item);

        bool HasParentCurrentLevel { get;}

        bool HasBackPath();

        /// <summary>
        /// Declared as a plain member rather than through IDisposable, so a using block cannot be
        /// applied to this interface.
        /// </summary>
        void Dispose();

        void Reset();

    }
}
