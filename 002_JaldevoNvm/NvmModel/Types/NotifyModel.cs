using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Jaldevo.Nvm.Types
{
	/// <summary>Base of the model classes the views bind to: raises PropertyChanged when a value changes.</summary>
	public abstract partial class NotifyModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return false;
			field = value;
			OnPropertyChanged(propertyName);
			return true;
		}

		/// <summary>Drops all handlers (used by clones, which must not share the original's listeners).</summary>
		protected void ClearPropertyChanged() => PropertyChanged = null;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>Quantities per bunker type (consumptions, ROBs, purchases).</summary>
	public partial class BunkerQuantities : Dictionary<BunkerType, double>
	{
		public BunkerQuantities() { }

		public BunkerQuantities(IDictionary<BunkerType, double> source) : base(source ?? new Dictionary<BunkerType, double>()) { }

		public bool Contains(BunkerType type) => ContainsKey(type);

		public double Total
		{
			get
			{
				double sum = 0;
				foreach (var value in Values) sum += value;
				return sum;
			}
		}
	}
}
