/*
 * Lets property grids and other TypeConverter users edit a PlcAddress as text. Strings parse
 * through PlcAddress.Parse, and conversion back to string uses Siemens operand notation in fully
 * qualified form. Other source and destination types go to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using IPS7Lnk.Advanced;

/// <summary>
/// Converts a <see cref="PlcAddress"/> from and to its string representation.
/// </summary>
internal sealed class PlcAddressConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        if (sourceType == typeof(string))
        {
            return true;
        }

        return base.CanConvertFrom(context, sourceType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        string text = value as string;

        if (text != null)
        {
            // The culture argument is not used; the result depends only on the text.
            return PlcAddress.Parse(text);
        }

        return base.ConvertFrom(context, culture, value);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        PlcAddress address = value as PlcAddress;

        if (destinationType == typeof(string))
        {
            // A null or non-PlcAddress value becomes a null string rather than an error.
            if (address == null)
            {
                return null;
            }

            return address.ToString(PlcOperandStandard.Siemens, PlcAddressFormat.FullQualified);
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
}
