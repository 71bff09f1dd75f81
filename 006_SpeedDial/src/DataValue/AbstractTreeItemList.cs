/*
 * Keeps tree items in order in an ArrayList, addressable by index, and can deep-copy them: Clone
 * fills a fresh list with each item's own Clone result, so the copy shares no item objects with
 * the source.
 */
using System;
using System.Collections;
namespace SpeedDial.DataValue
{
	public class AbstractTreeItemList:ICloneable
	{
		protected ArrayList container;

		public AbstractTreeItemList()
		{
			container = new ArrayList();
		}
		
		public int Count
		{
			get { return container.Count; }
		}

		public void Add(AbstractTreeItem item)
		{
			container.Add(item);
		}

		public AbstractTreeItem this[int indx]
		{
			get
			{
				// The as cast yields null rather than throwing if a stored element is not an
				// AbstractTreeItem.
				return container[indx] as AbstractTreeItem;
			}
			set
			{
				container[indx] = value;
			}
		}

		/// <summary>
		/// Returns the first match, or -1 when the item is absent.
		/// </summary>
		public int IndexOf(AbstractTreeItem item)
		{
			return container.IndexOf(item);
		}

		public void Clear()
		{
			container.Clear();
		}

		internal void Remove(AbstractTreeItem item)
		{
			container.Remove(item);
		}

		public object Clone()
		{
			AbstractTreeItemList list = new AbstractTreeItemList();
			for (int i = 0; i < Count; i++)
				list.Add((AbstractTreeItem)this[i].Clone());
			return list;
		}
	}
}
