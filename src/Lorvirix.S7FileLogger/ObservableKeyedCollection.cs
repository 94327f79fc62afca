/*
 * Keyed collection that raises CollectionChanged after each insert, removal, replacement and
 * clear, passing the item and index involved. Subscribing and unsubscribing update the handler
 * list with a compare-and-swap loop, so concurrent changes are not lost, and raising the event
 * first copies the delegate to a local.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

internal abstract class ObservableKeyedCollection<TKey, TValue> : KeyedCollection<TKey, TValue>, INotifyCollectionChanged
{
	private NotifyCollectionChangedEventHandler _CollectionChanged;
	public event NotifyCollectionChangedEventHandler CollectionChanged
	{
		add
		{
			NotifyCollectionChangedEventHandler receivedEvent;
			NotifyCollectionChangedEventHandler interceptedEvent = _CollectionChanged;
			// Retries when another thread changed the delegate between the read and the swap;
			// CompareExchange returns the value it found, which equals the expected one only on
			// success.
			do
			{
				receivedEvent = interceptedEvent;
				NotifyCollectionChangedEventHandler newEvent = receivedEvent + value;
				interceptedEvent = System.Threading.Interlocked.CompareExchange(ref _CollectionChanged, newEvent, receivedEvent);
			}
			while((Object)interceptedEvent != (Object)receivedEvent);
		}
		remove
		{
			NotifyCollectionChangedEventHandler receivedEvent;
			NotifyCollectionChangedEventHandler interceptedEvent = _CollectionChanged;
			do
			{
				receivedEvent = interceptedEvent;
				NotifyCollectionChangedEventHandler newEvent = receivedEvent - value;
				interceptedEvent = System.Threading.Interlocked.CompareExchange(ref _CollectionChanged, newEvent, receivedEvent);
			}
			while((Object)interceptedEvent != (Object)receivedEvent);
		}
	}

	#region "Collection"

	protected override void ClearItems()
	{
		base.ClearItems();

		// Clear reports Reset without listing the removed items.
		OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
	}
	protected override void InsertItem(int index, TValue item)
	{
		base.InsertItem(index, item);

		OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
	}
	protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
	{
		var handler = _CollectionChanged;
		if(handler != null)
			handler(this, e);
	}
	protected override void RemoveItem(int index)
	{
		// The item is read before removal, since afterwards that index holds the next item or is
		// out of range.
		var item = Items[index];

		base.RemoveItem(index);

		OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
	}
	protected override void SetItem(int index, TValue item)
	{
		var oldItem = this[index];

		base.SetItem(index, item);

		// After the set, Items[index] is the new item; the old one was captured before it.
		OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, Items[index], oldItem, index));
	}

	#endregion "Collection"
}
