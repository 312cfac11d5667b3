using System;
using System.Collections.Generic;
using System.ComponentModel;

using Infragistics.Collections;

namespace Infragistics.Controls.Lists
{
	/// <summary>
	/// Provides collection and retrieval behavior for <see cref="TilePane"/> items.
	/// </summary>
	public class TilePaneCollection : KeyedItemsCollection<TilePane>
	{
		#region Private Fields
		/// <summary>
		/// Maps each bound data item to its pane; only panes with non-null Data are entered, and
		/// the first pane for a given item wins.
		/// </summary>
		private Dictionary<object, TilePane> _objectDataHashtable = new Dictionary<object, TilePane>(17);
		readonly XamTileView _tileView;
		#endregion

		#region Private/Internal Properties
		/// <summary>
		/// When the view is bound to ItemsSource, edits are allowed only while this flag is set.
		/// </summary>
		internal bool CanEdit { get; set; }
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of <see cref="TilePaneCollection"/>.
		/// </summary>
		public TilePaneCollection()
		{
		}

		internal TilePaneCollection(XamTileView tileView)
		{
			_tileView = tileView;
		}
		#endregion

		#region Protected
		/// <summary>
		/// Inserts an element into the <see cref="TilePaneCollection"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the item should be inserted.</param>
		/// <param name="item">The item to insert.</param>
		protected override void InsertItem(int index, TilePane item)
		{
			this.CheckIsUsingItemsSource();

			this.AddKey(item);
			item.PropertyChanged += new PropertyChangedEventHandler(Item_PropertyChanged);

			base.InsertItem(index, item);
		}

		/// <summary>
		/// Removes an item from the specified index in the <see cref="TilePaneCollection"/>.
		/// </summary>
		/// <param name="index">The zero-based index of the item to be removed.</param>
		protected override void RemoveItem(int index)
		{
			this.CheckIsUsingItemsSource();
			if (index >= 0 && index < Items.Count)
			{
				// The key and the PropertyChanged handler are removed before the base removal,
				// while Items[index] still refers to the pane being removed.
				this.RemoveKey(Items[index]);
				Items[index].PropertyChanged -= new PropertyChangedEventHandler(Item_PropertyChanged);
			}

			base.RemoveItem(index);
		}

		/// <summary>
		/// Replaces the item at the specified index in the <see cref="TilePaneCollection"/>.
		/// </summary>
		/// <param name="index">The zero-based index of the item to be replaced.</param>
		/// <param name="item">The new value for the item at the specified index.</param>
		protected override void SetItem(int index, TilePane item)
		{
			// The ItemsSource check runs before the key swap, so a refused replace changes nothing.
			this.CheckIsUsingItemsSource();

			// The key of the old item is swapped only for an index already in range; the base call
			// decides what happens for any other index.
			if (index >= 0 && index < Items.Count)
			{
				TilePane oldItem = this[index];
				oldItem.PropertyChanged -= new PropertyChangedEventHandler(Item_PropertyChanged);
				this.RemoveKey(oldItem);

				this.AddKey(item);
			}

			item.PropertyChanged += new PropertyChangedEventHandler(Item_PropertyChanged);

			base.SetItem(index, item);
		}

		/// <summary>
		/// Clears all items and resets the <see cref="TilePaneCollection"/>.
		/// </summary>
		protected override void ClearItems()
		{
			this.CheckIsUsingItemsSource();
			foreach (TilePane item in this.Items)
			{
				this.RemoveKey(item);
				item.PropertyChanged -= new PropertyChangedEventHandler(Item_PropertyChanged);
			}
			base.ClearItems();
		}
		#endregion Protected

		#region Public
		/// <summary>
		/// Determines whether the <see cref="TilePaneCollection"/> contains the specified item.
		/// </summary>
		/// <param name="item">The item to locate in the <see cref="TilePaneCollection"/>.</param>
		/// <returns>true if item is found in the <see cref="TilePaneCollection"/>; otherwise, false.</returns>
		public bool ContainsItem(object item)
		{
			return item != null && this._objectDataHashtable.ContainsKey(item);
		}

		/// <summary>
		/// Returns the <see cref="TilePane"/> that represents the specified data item.
		/// </summary>
		/// <param name="data">The data item.</param>
		/// <returns>The <see cref="TilePane"/> for the data item, or null if there is none.</returns>
		public TilePane ContainerFromItem(object data)
		{
			if (data != null && this.ContainsItem(data))
				return this._objectDataHashtable[data];

			return null;
		}
		#endregion Public

		#region Methods
		private void CheckIsUsingItemsSource()
		{
			// A view bound through ItemsSource owns its panes, so direct edits throw unless
			// CanEdit is set.
			if (_tileView != null && _tileView.ItemsSource != null && CanEdit == false)
			{
				throw new InvalidOperationException(XamTileView.GetString("LE_CannotModifyBoundGroups"));
			}
		}

		private void AddKey(TilePane item)
		{
			if (item != null && item.Data != null)
			{
				// An item already present keeps its first pane, since Dictionary.Add would throw
				// on a duplicate key.
				if (this.ContainsItem(item.Data) == false)
					_objectDataHashtable.Add(item.Data, item);
			}
		}

		private void RemoveKey(TilePane item)
		{
			if (item != null && item.Data != null)
			{
				if (this.ContainsItem(item.Data))
					_objectDataHashtable.Remove(item.Data);
			}
		}

		void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (_tileView != null)
			{
				_tileView.OnItemPropertyChanged(sender, e);
			}
		}
		#endregion Methods
	}
}
