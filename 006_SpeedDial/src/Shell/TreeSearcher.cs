using System;
using System.Collections.Generic;
using System.Collections;
using SpeedDial.DataValue;

namespace SpeedDial.Shell
{
    /// <summary>
    /// Navigates the quick-call tree one level at a time and enumerates the children of that level;
    /// it is its own enumerator, so a single cursor is shared by every caller.
    /// </summary>
    public class TreeSearcher : ITreeEditor, IEnumerator<AbstractTreeItem>
    {
        protected SpeedDial.Shell.DataValue.QuickCallTree contactTree;
        protected AbstractTreeItem _currentItem;
        protected AbstractTreeItem _currentChildItem;
        protected int _indxChild;
        protected Stack<AbstractTreeItem> _stackCurrent;

        public TreeSearcher(SpeedDial.Shell.DataValue.QuickCallTree contactTree)
        {
            this.contactTree = contactTree;
            _currentItem = contactTree;
            _stackCurrent = new Stack<AbstractTreeItem>();
        }

        /// <summary>
        /// Текущий обьект контакта с под контактами
        /// </summary>
        public AbstractTreeItem CurrenLevelItem
        {
            get
            {
                return _currentItem;
            }
            set 
            {
                // Every assignment pushes the previous level, including level-up moves, so
                // MoveToPreivItem goes back along the path actually visited, not toward the
                // parent.
                _stackCurrent.Push(_currentItem);
                _currentItem = value;
                ResetChilds();
            }
        }

        /// <summary>
        /// Может быть проитерировать подконтакты
        /// </summary>
        public bool canChildEnum
        {
            get
            {
                return _currentItem.HasChild;
            }
        }

        /// <summary>
        /// Делает сброс перечисления подконтактов
        /// </summary>
        public void ResetChilds()
        {
            // Minus one means before the first child, so the first NextChild lands on index 0.
            _indxChild = -1;
            _currentChildItem = null;
        }
        /// <summary>
        /// Переход к следующему контакту под контактов
        /// </summary>
        public bool NextChild()
        {
            if (!_currentItem.HasChild)
            {
                return false;
            }

            // With 3 children and _indxChild at 2, 2 + 1 >= 3 stops the move, leaving the cursor
            // on the last child.
            if (_indxChild + 1 >= _currentItem.Childs.Count || _currentItem.Childs.Count == 0)
            {
                return false;
            }

            _indxChild++;
            _currentChildItem = _currentItem.Childs[_indxChild];

            return true;
        }
        /// <summary>
        /// Перход на предыдущий под контакт
        /// </summary>
        public bool PrevChild()
        {
            if (_indxChild <= 0)
            {
                return false;
            }
            
            _indxChild--;
            _currentChildItem = _currentItem.Childs[_indxChild];

            return true;
        }
        /// <summary>
        /// Смещает в себе контакт за счет его порядка под контактов
        /// </summary>
        public bool MoveAtChild(int dest)
        {
            // Only the index moves here; CurrentChild keeps the previous item until NextChild or
            // PrevChild runs. Moving past either end clamps the index to -1 or Count - 1 and
            // returns false.
            _indxChild += dest;
            if (_indxChild < 0) 
            { 
                _indxChild = -1;
                return false;
            }

            if (_indxChild > _currentItem.Childs.Count - 1)
            {
                _indxChild = _currentItem.Childs.Count - 1;
                return false;
            }

            return true;
        }
        /// <summary>
        /// Возврат на предыдущий контакт
        /// </summary>
        public void MoveToPreivItem()
        {
            if (_stackCurrent.Count == 0)
                return;
            // An empty stack leaves the current level unchanged.
            _currentItem = _stackCurrent.Pop();
            ResetChilds();
        }
        /// <summary>
        /// Может ли текущий контачт 
        /// вернуться на предыдущий
        /// </summary>
        public bool HasBackPath()
        {
            return _stackCurrent.Count > 0;
        }


        /// <summary>
        /// Проверяет, может ли запашнй контакт
        /// перейти вверх на один уровень
        /// </summary>
        public bool HasParentCurrentLevel
        {
            get
            {
                return CurrenLevelItem.ParentItem != null;
            }
        }

        /// <summary>
        /// Текущий контакт под контакт
        /// </summary>
        public AbstractTreeItem CurrentChild
        {
            get { return _currentChildItem; }
        }

        /// <summary>
        /// Добавляет контакт под контакт
        /// для текущего контакта
        /// </summary>
        public void addChild(AbstractTreeItem item)
        {
            // The parent link is set before adding so that MoveAtLevelUp can climb from the new
            // child.
            item.ParentItem = CurrenLevelItem;
            CurrenLevelItem.Childs.Add(item);
        }

        /// <summary>
        /// Удаляет под контакт из текущего контакта
        /// </summary>
        public void RemoveChild(AbstractTreeItem treeItem)
        {
            // Only the list entry is removed; the item's ParentItem still points at this level.
            CurrenLevelItem.Childs.Remove(treeItem);
        }

        /// <summary>
        /// Переходит на один уровень вверх
        /// </summary>
        public void MoveAtLevelUp()
        {
            if (HasParentCurrentLevel)
            {
                CurrenLevelItem = CurrenLevelItem.ParentItem;
            }
        }

        /// <summary>
        /// Поиск обектов по заданому Handler-у
        /// </summary>
        /// <param name="findAbstractTreeItemHandler"></param>
        public AbstractTreeItem Find(FindAbstractTreeItemHandler findAbstractTreeItemHandler)
        {
            // When the current level has children, only they are checked; otherwise the whole
            // tree is searched depth-first from the root's children, and the root itself is never
            // tested.
            if (CurrenLevelItem.HasChild)
            {
                for (int i = 0; i < CurrenLevelItem.Childs.Count; i++)
                {
                    AbstractTreeItem abstractTreeItem = CurrenLevelItem.Childs[i];
                    if (findAbstractTreeItemHandler(abstractTreeItem))
                    {
                        return abstractTreeItem;
                    }
                }
            }
            else
            {
                for (int i = 0; i < contactTree.Childs.Count; i++)
                {
                    AbstractTreeItem absctractTreeItem = Find(contactTree.Childs[i], findAbstractTreeItemHandler);
                    if (absctractTreeItem != null)
                    {
                        return absctractTreeItem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Поиск обектов по заданому Handler-у
        /// </summary>
        /// <param name="findAbstractTreeItemHandler"></param>
        public AbstractTreeItem Find(AbstractTreeItem abstractTreeItem, FindAbstractTreeItemHandler findAbstractTreeItemHandler)
        {
            AbstractTreeItem findItem = null;

            // Pre-order search: a node is tested before its descendants, and the first match in
            // child order wins.
            if (findAbstractTreeItemHandler(abstractTreeItem))
            {
                return abstractTreeItem;
            }
            
            if (abstractTreeItem.HasChild)
            {
                for (int i = 0; i < abstractTreeItem.Childs.Count; i++)
                {
                    findItem = Find(abstractTreeItem.Childs[i], findAbstractTreeItemHandler);
                    if (findItem != null)
                    {
                        return findItem;
                    }
                }
            }

            return findItem;
        }
 

        #region IEnumerate<TreeItem> Members

        public AbstractTreeItem Current
        {
            get { return CurrentChild; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region IEnumerator Members

        object IEnumerator.Current
        {
            get { return CurrentChild; }
        }

        public bool MoveNext()
        {
            return NextChild();
        }

        public void Reset()
        {
            ResetChilds();
        }

        /// <summary>
        /// Returns this same object, so enumerating it moves the shared child cursor.
        /// </summary>
        public IEnumerator<AbstractTreeItem> CallItemEnumerator
        {
            get { return this; }
        }

        #endregion
    }
}
