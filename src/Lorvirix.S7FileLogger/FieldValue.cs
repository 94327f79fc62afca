/*
 * Pairs a logged variable with a captured value and formats it through the variable's Format. A
 * null value falls back to the variable's sample value, and an array value yields one text per
 * element through FormatValues.
 */
using System;
using Lorvirix;

internal struct FieldValue
{
  private object _value;
  private LoggedVariable _variable;

  public FieldValue(LoggedVariable variable, object value)
  {
    _variable = variable;
    _value = value;
  }

  public object GetValue()
  {
    return _value ?? _variable.GetSampleValue();
  }

  public LoggedVariable GetColumn()
  {
    return _variable;
  }

  public string GetFormattedValue()
  {
    return this.GetColumn().Format.FormatValue(this.GetValue());
  }

  public string[] GetFormattedValues()
  {
    var values = _value as Array;

    if (values == null)
    {
      return new[] { this.GetFormattedValue() };
    }

    return this.GetColumn().Format.FormatValues(values);
  }

  public override string ToString()
  {
    return StringHelper.Format("{0}: {1}", _variable, _value);
  }
}
