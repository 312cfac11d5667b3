// Stand-in for the keyed collection of the control library's shared base: an observable
// collection whose items carry a key they can be found by.
using System.Collections.ObjectModel;

namespace Infragistics.Collections
{
	/// <summary>
	/// An item that can be found by its key.
	/// </summary>
	public interface IKeyedItem
	{
		/// <summary>
		/// Gets the key of the item.
		/// </summary>
		string Key { get; }
	}

	/// <summary>
	/// An observable collection of keyed items.
	/// </summary>
	public class KeyedItemsCollection<T> : ObservableCollection<T> where T : class, IKeyedItem
	{
		/// <summary>
		/// Gets the first item with the given key, or null when there is none.
		/// </summary>
		public T this[string key]
		{
			get
			{
				foreach (T item in this.Items)
				{
					if (item.Key == key)
					{
						return item;
					}
				}
				return null;
			}
		}
	}
}
