// Stand-in for BrightIdeasSoftware.ObjectListView (a ListView over model objects): only what ROrganizer calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public interface IModelFilter
    {
        bool Filter(object modelObject);
    }

    public class OLVColumn : ColumnHeader
    {
        public OLVColumn()
        {
            IsVisible = true;
        }

        public string AspectName { get; set; }
        public bool FillsFreeSpace { get; set; }
        public bool IsVisible { get; set; }

        // Each converter may answer null for a value it does not handle: the plain text is used then.
        public Func<object, string> AspectToStringConverter { get; set; }
        public Func<object, string> GroupKeyToTitleConverter { get; set; }
        public Func<object, object> GroupKeyGetter { get; set; }

        public object GetValue(object model)
        {
            // AspectName is read here as the name of one public property, fetched by reflection,
            // and a name that matches no property makes this line throw; ObjectListView itself
            // also follows dotted paths such as "Owner.Name" and reads fields and parameterless
            // methods.
            return model.GetType().GetProperty(AspectName).GetValue(model, null);
        }

        public object GetGroupKey(object model)
        {
            return GroupKeyGetter != null ? GroupKeyGetter(model) : GetValue(model);
        }

        public string ToText(object value)
        {
            return (AspectToStringConverter != null ? AspectToStringConverter(value) : null) ?? Convert.ToString(value);
        }

        public string ToTitle(object key)
        {
            return (GroupKeyToTitleConverter != null ? GroupKeyToTitleConverter(key) : null) ?? ToText(key);
        }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        private readonly List<OLVColumn> allColumns = new List<OLVColumn>();
        private readonly List<object> objects = new List<object>();
        private OLVColumn sortColumn;
        private SortOrder sortOrder;
        private OLVColumn groupColumn;
        private SortOrder groupOrder;
        private IComparer groupComparer;

        public List<OLVColumn> AllColumns
        {
            get { return allColumns; }
        }

        /// <summary>
        /// In this stub, setting ModelFilter or UseFiltering only stores the value, and the visible
        /// rows change at the next BuildList; ObjectListView re-filters its rows as soon as either
        /// is set.
        /// </summary>
        public IModelFilter ModelFilter { get; set; }
        public bool UseFiltering { get; set; }

        public IEnumerable Objects
        {
            get { return objects; }
            set
            {
                objects.Clear();
                objects.AddRange(value.Cast<object>());
                BuildList(false);
            }
        }

        public object SelectedObject
        {
            get { return SelectedItems.Count == 1 ? SelectedItems[0].Tag : null; }
        }

        public IList SelectedObjects
        {
            get { return SelectedItems.Cast<ListViewItem>().Select(x => x.Tag).ToList(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            foreach (var column in allColumns)
                if (column.IsVisible != Columns.Contains(column))
                {
                    if (column.IsVisible)
                        Columns.Add(column);
                    else
                        Columns.Remove(column);
                }
        }

        public void AddObjects(ICollection models)
        {
            objects.AddRange(models.Cast<object>());
            BuildList(true);
        }

        public void RemoveObjects(ICollection models)
        {
            foreach (var model in models)
                objects.Remove(model);
            BuildList(true);
        }

        public void ClearObjects()
        {
            objects.Clear();
            BuildList(false);
        }

        /// <summary>
        /// Sorting here keeps whatever grouping column BuildGroups last set; ObjectListView, while
        /// groups are shown, also regroups the rows by the column being sorted.
        /// </summary>
        public void Sort(OLVColumn column, SortOrder order)
        {
            sortColumn = column;
            sortOrder = order;
            BuildList(true);
        }

        // Groups the rows by the column's group keys, ordered by the comparer (null: natural order); a null column ungroups.
        public void BuildGroups(OLVColumn column, SortOrder order, IComparer comparer)
        {
            groupColumn = column;
            groupOrder = order;
            groupComparer = comparer;
            ShowGroups = column != null;
            BuildList(true);
        }

        public void BuildList(bool shouldPreserveState)
        {
            var selected = shouldPreserveState ? SelectedObjects : new object[0];
            var models = objects.Where(x => !UseFiltering || ModelFilter == null || ModelFilter.Filter(x));
            if (sortColumn != null)
                models = Order(models, sortColumn.GetValue, sortOrder, null);
            var groups = models.GroupBy(x => ShowGroups && groupColumn != null ? groupColumn.GetGroupKey(x) : null);
            if (ShowGroups && groupColumn != null)
                groups = Order(groups, x => x.Key, groupOrder, groupComparer);

            BeginUpdate();
            Items.Clear();
            Groups.Clear();
            foreach (var rows in groups)
            {
                var group = ShowGroups && groupColumn != null ? new ListViewGroup(groupColumn.ToTitle(rows.Key)) : null;
                if (group != null)
                    Groups.Add(group);
                foreach (var model in rows)
                {
                    var item = new ListViewItem(Columns.Cast<OLVColumn>().Select(x => x.ToText(x.GetValue(model))).ToArray(), group);
                    item.Tag = model;
                    Items.Add(item);
                    item.Selected = selected.Contains(model);
                }
            }
            EndUpdate();
            FillFreeSpace();
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            var column = (OLVColumn)Columns[e.Column];
            Sort(column, column == sortColumn && sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FillFreeSpace();
        }

        private void FillFreeSpace()
        {
            var columns = Columns.Cast<OLVColumn>().ToList();
            var fills = columns.Where(x => x.FillsFreeSpace).ToList();
            var free = ClientSize.Width - SystemInformation.VerticalScrollBarWidth - columns.Except(fills).Sum(x => x.Width);
            foreach (var column in fills)
                column.Width = Math.Max(60, free / fills.Count);
        }

        private static IEnumerable<T> Order<T>(IEnumerable<T> items, Func<T, object> key, SortOrder order, IComparer comparer)
        {
            var sign = order == SortOrder.Descending ? -1 : 1;
            var keys = Comparer<object>.Create((a, b) => sign * (comparer != null ? comparer.Compare(a, b) : Comparer.Default.Compare(Comparable(a), Comparable(b))));
            return order == SortOrder.None ? items : items.OrderBy(key, keys);
        }

        private static object Comparable(object value)
        {
            return value == null || value is IComparable ? value : value.ToString();
        }
    }
}
