/*
 * Holds a name fixed at construction and a value that can be replaced through Value; the value is
 * default(T) when omitted. ToString passes both to StringHelper.Format with a "{0}: {1}" pattern,
 * so the name comes before the value.
 */
using Lorvirix;

internal sealed class NamedValue<T> {
  #region Fields

  private string name;
  private T value;

  #endregion

  #region Constructors

  public NamedValue(string name, T value = default(T)) {
    this.name = name;
    this.value = value;
  }

  #endregion

  #region Properties

  /// <summary>The name.</summary>
  public string Name {
    get { return this.name; }
  }

  /// <summary>The value.</summary>
  public T Value {
    get { return this.value; }
    set { this.value = value; }
  }

  #endregion

  #region Instance Methods

  /// <summary>Returns a <see cref="string"/> that represents this instance.</summary>
  public override string ToString() {
    return StringHelper.Format("{0}: {1}", this.name, this.value);
  }

  #endregion
}
