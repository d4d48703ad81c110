/*
 * Adds many items while raising a single Add event, not one per item. The event's starting index
 * is the count before the first insert: adding 3 items to 5 reports index 5.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace ROrganizer.Controllers.Core
{
	internal class FastObservableCollection<T> : ObservableCollection<T>
	{
		public void AddRange(IEnumerable<T> items)
		{
			var added = items.ToList();
			var index = Count;

			CheckReentrancy();
			foreach (var item in added)
				Items.Add(item);

			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, index));
		}
	}
}
