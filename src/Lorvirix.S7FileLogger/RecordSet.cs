/*
 * Wraps a copy of the supplied entry groups in its own collection and rejects a null sequence at
 * construction.
 */
using System.Collections.Generic;
using Lorvirix;

public sealed class RecordSet
{
   #region Private Fields

   private SectionCollection _items;
   #endregion Private Fields

   public RecordSet(IEnumerable<NamedEntryGroup> groups)
   {
      Guard.DenyNull(groups, StartupVerifier.app(-867750969), false);
      _items = new SectionCollection();
      CollectionHelper.AddRange<NamedEntryGroup>(_items, groups);
   }

   #region Public Methods

   /// <summary>
   /// Returns the internal collection itself, so changes made through it affect this set.
   /// </summary>
   public SectionCollection GetItems()
   {
      return _items;
   }

   #endregion Public Methods
}
