using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace ROrganizer.Forms.Core
{
	// Groups the list by the column of the checked menu item, one at a time; regrouped (may be null) hears of each change.
	public class GroupManager<TModel, TKey>
	{
		private readonly ObjectListView list;
		private readonly Action<OLVColumn> regrouped;
		private readonly List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();

		public GroupManager(ObjectListView list, Action<OLVColumn> regrouped)
		{
			this.list = list;
			this.regrouped = regrouped;
		}

		// The comparer orders the groups' keys (null: their natural order).
		public void Bind(ToolStripMenuItem item, OLVColumn column, IComparer comparer, SortOrder order)
		{
			items.Add(item);
			item.CheckedChanged += (sender, e) =>
			{
				if (item.Checked)
				{
					foreach (var other in items.Where(x => x != item))
						other.Checked = false;
					Group(column, order, comparer);
				}
				else if (!items.Any(x => x.Checked))
					Group(null, SortOrder.None, null);
			};
		}

		public void SetKey(OLVColumn column, Func<TModel, TKey> key)
		{
			column.GroupKeyGetter = x => key((TModel)x);
		}

		public void SetFormat<T>(OLVColumn column, Func<T, string> format)
		{
			column.AspectToStringConverter = Chain(column.AspectToStringConverter, format);
		}

		public void SetTitle<T>(OLVColumn column, Func<T, string> title)
		{
			column.GroupKeyToTitleConverter = Chain(column.GroupKeyToTitleConverter, title);
		}

		private void Group(OLVColumn column, SortOrder order, IComparer comparer)
		{
			list.BuildGroups(column, order, comparer);
			if (regrouped != null)
				regrouped(column);
		}

		// A value of type T (or null, when T is nullable) goes to the function, any other to the one set before.
		private static Func<object, string> Chain<T>(Func<object, string> previous, Func<T, string> function)
		{
			return x => x is T || x == null && Nullable.GetUnderlyingType(typeof(T)) != null ? function((T)x) : previous == null ? null : previous(x);
		}
	}
}
