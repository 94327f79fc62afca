/*
 * Keyed collection of NamedValue items looked up by their Name, so adding a second item with a
 * name already present throws.
 */
using System;
using System.Collections.ObjectModel;

using Lorvirix;

internal sealed class NamedItemCollection<T0> : KeyedCollection<String, NamedValue<T0>>
{
	public void AddEntry(String name, T0 value)
	{
		base.Add(new NamedValue<T0>(name, value));
	}
	protected override String GetKeyForItem(NamedValue<T0> item)
	{
		Guard.DenyNull(item, @"item");
		return item.Name;
	}
}
