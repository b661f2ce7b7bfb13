using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Jaldevo.Types
{
	/// <summary>An ObservableCollection that adds many items with a single Reset notification.</summary>
	public partial class WpfObservableRangeCollection<T> : ObservableCollection<T>
	{
		public WpfObservableRangeCollection() { }

		public WpfObservableRangeCollection(IEnumerable<T> collection) : base(collection ?? new T[0]) { }

		public void AddRange(IEnumerable<T> items)
		{
			if (items == null)
				return;
			CheckReentrancy();
			bool added = false;
			foreach (var item in items)
			{
				Items.Add(item);
				added = true;
			}
			if (added)
				RaiseReset();
		}

		private void RaiseReset()
		{
			OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
			OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
	}
}
