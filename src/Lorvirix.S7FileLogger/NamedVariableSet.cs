/*
 * Holds a name, a description and a list of LocaleTag items for one variable set; the constructor
 * checks the name and description, then copies the given items into a new ItemList. ToString shows
 * "name (description)".
 */
using System;
using System.Collections.Generic;

using Lorvirix;

public sealed class NamedVariableSet
{
	private String _Description;
	private String _Name;
	private ItemList _Items;

	public NamedVariableSet(String name, String description, IEnumerable<LocaleTag> items)
	{
		Guard.DenyNullOrEmpty(name, @"name");
		Guard.DenyNull(description, @"description");

		_Name = name;
		_Description = description;

		_Items = new ItemList();
		CollectionHelper.AddRange<LocaleTag>(_Items, items);
	}

	public String GetDescription()
	{
		return _Description;
	}

	public String GetName()
	{
		return _Name;
	}

	public ItemList GetItems()
	{
		return _Items;
	}

	public override String ToString()
	{
		return StringHelper.Format(@"{0} ({1})", _Name, _Description);
	}
}
