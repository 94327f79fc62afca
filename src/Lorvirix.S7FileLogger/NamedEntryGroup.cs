/*
 * Named group holding a FieldCollection that is filled from NamedVariableSet items at
 * construction; the public constructor chains to the private one first, so the collection exists
 * before items are added.
 */
using System;
using System.Collections.Generic;

using Lorvirix;

public sealed class NamedEntryGroup
{
	private FieldCollection _Entries;
	private String _Name;

	public NamedEntryGroup(String name, IEnumerable<NamedVariableSet> entries)
		: this()
	{
		Guard.DenyNull(name, @"name");

		_Name = name;

		CollectionHelper.AddRange<NamedVariableSet>(_Entries, entries);
	}
	private NamedEntryGroup()
	{
		_Entries = new FieldCollection();
	}

	public FieldCollection GetEntries()
	{
		return _Entries;
	}

	public String GetName()
	{
		return _Name;
	}
	public override String ToString()
	{
		return StringHelper.Format(@"File ""{0}""", _Name);
	}
}
