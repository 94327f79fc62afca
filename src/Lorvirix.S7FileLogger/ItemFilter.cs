/*
 * Same contract as ChoiceFilter, but built on TrackedOperation. HasValue needs a non-empty
 * LogRecord sequence that the base also accepts, and Evaluate is true when the derived CountItems
 * returns more than zero.
 */
using System.Collections.Generic;
using System.Linq;

internal abstract class ItemFilter : TrackedOperation {
  #region Instance Methods

  /// <summary>Determines whether the value is a collection that is not empty.</summary>
  public override bool HasValue(object value) {
    var collection = value as IEnumerable<LogRecord>;
    return base.HasValue(value) && collection != null && collection.Any();
  }

  protected abstract int CountItems(IEnumerable<LogRecord> collection);

  protected sealed override bool Evaluate(object value) {
    return this.CountItems((IEnumerable<LogRecord>)value) > 0;
  }

  #endregion
}
