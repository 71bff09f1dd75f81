/*
 * Declares the browser that walks a tree of AbstractTreeItem call entries. It opens an item, its
 * parent or the root, and exposes the current level and an enumerator over items. It also adds,
 * updates and removes contact, folder and application entries. Events report a changed item, a
 * bulk update and a loaded thumbnail identified by its image key. Layout depends on the column and
 * row counts given to SetCurrentPlanarContransts and on the planar bounds.
 */
using System;
using System.Collections.Generic;
using SpeedDial.DataValue;
using SpeedDial;
using SpeedDial.Shell.DataValue;

namespace SpeedDial.Interfaces
{
    public delegate void CallItemChangedHandler(AbstractTreeItem item);
    public delegate void AddedCallItemHandler(AbstractTreeItem item);
    public delegate void ThumbLoadedHandler(string imageKey);

    public interface ICallerBrowser
    {
        event CallItemChangedHandler CallItemChanged;
        event EventHandler CallItemsUpdated;
        event ThumbLoadedHandler ThumbLoaded;

        void OpenCallItem(AbstractTreeItem item);

        void OpenParentCurrentCallItem();

        void OpenRoot();

        IEnumerator<AbstractTreeItem> CallItemEnumerator { get; }

        void PageBackAt(int relativDest);


        bool HasUpLevel { get; }

        AbstractTreeItem RootItem { get; }

        AbstractTreeItem CurrentLevelItem { get; }

        /// <summary>
        /// The add method also takes an IContactTreeItemDefiner, whose DefaultDefine receives a
        /// ContactTreeItem; the update method takes the contact data alone.
        /// </summary>
        void AddContactCallItem(ContactInf contactInf, IContactTreeItemDefiner contactCallItemDefiner);
        void UpdateContactCallItem(ContactInf contactInf);

        void AddFolderCallItem(QuickCallTreeFolder folderInf);
        void UpdateFolderCallItem(QuickCallTreeFolder folderInf);

        /// <summary>
        /// Application entries take a PlanarInfo and an appearance when added, but only the shell
        /// item data when updated.
        /// </summary>
        void AddApplicationCallItem(ShellItemInf appInf,PlanarInfo planarInfo,AppearanceAbstractTreeItem appaereance);
        void UpdateApplicationCallItem(ShellItemInf appInf);

        void UpdateAbstractTreeItem(AbstractTreeItem abstractTreeItem);
        void RemoveCallItem(AbstractTreeItem item);

        void SetCurrentPlanarContransts(int colCount, int rowCount);


        /// <summary>
        /// PlanarInfo max Horisontal size exclude current open page desination shift
        /// </summary>
        int MaxPlanarX { get; }

        /// <summary>
        /// PlanarInfo max vertical size exclude current open page desination shift
        /// </summary>
        int MaxPlanarY { get; }

        int CellImageInnerSpace { get; }
        
    }


    /// <summary>
    /// Passed to AddContactCallItem and SelectContactByStdContactAndAnd; its single method receives
    /// a ContactTreeItem.
    /// </summary>
    public interface IContactTreeItemDefiner
    {
        void DefaultDefine(ContactTreeItem   contactTreeItem);
    }
}
