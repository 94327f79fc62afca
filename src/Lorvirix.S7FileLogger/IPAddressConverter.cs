/*
 * Converts between System.Net.IPAddress and its text form. Strings are parsed with
 * IPAddress.Parse, so malformed text throws FormatException and the culture is ignored. Conversion
 * to string uses IPAddress.ToString and yields null when the value is null or not an IPAddress.
 * All other types go to the base TypeConverter.
 */
using System;
using System.ComponentModel;

internal sealed class IPAddressConverter : TypeConverter {
  #region Instance Methods

  public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
    if (sourceType == typeof(String)) {
      return true;
    }

    return base.CanConvertFrom(context, sourceType);
  }

  public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
    string label = value as string;
    if (label != null) {
      return System.Net.IPAddress.Parse(label);
    }

    return base.ConvertFrom(context, culture, value);
  }

  public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
                             object value, Type destinationType) {
    var ip = value as System.Net.IPAddress;
    if (destinationType == typeof(String)) {
      if (ip == null) {
        return null;
      }

      return ip.ToString();
    }

    return base.ConvertTo(context, culture, value, destinationType);
  }

  #endregion
}
