/*
 * Ordered list of NamedVariableSet fields. Each AddField overload builds a field from a name, a
 * description and locale tags, appends it at the end and returns the new field.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

public sealed class FieldCollection : Collection<NamedVariableSet> {
  #region Public Instance Methods

  public NamedVariableSet AddField(string name, string description, IEnumerable<LocaleTag> source) {
    var field = new NamedVariableSet(name, description, source);
    this.Add(field);
    return field;
  }

  public NamedVariableSet AddField(string name, string description, LocaleTag[] source) {
    var field = new NamedVariableSet(name, description, source);
    this.Add(field);
    return field;
  }

  #endregion
}
