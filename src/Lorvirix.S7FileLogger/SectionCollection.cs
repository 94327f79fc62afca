/*
 * Keyed collection of NamedEntryGroup sections, looked up by the name each item's GetName returns.
 * AddSection builds a section from a name and its variable sets, adds it and returns it.
 * KeyedCollection throws ArgumentException for a name already present, and reads the key only when
 * an item is inserted.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Lorvirix;

public sealed class SectionCollection : KeyedCollection<string, NamedEntryGroup> {
  #region Public Instance Methods

  public NamedEntryGroup AddSection(string name, IEnumerable<NamedVariableSet> source) {
    var section = new NamedEntryGroup(name, source);
    this.Add(section);
    return section;
  }

  public NamedEntryGroup AddSection(string name, NamedVariableSet[] source) {
    var section = new NamedEntryGroup(name, source);
    this.Add(section);
    return section;
  }

  #endregion

  #region Instance Methods

  protected override string GetKeyForItem(NamedEntryGroup item)
   {
    Guard.DenyNull(item, "item", false);
    return item.GetName();
  }

  #endregion
}
