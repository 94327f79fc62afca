// Stand-in for the maker's framework (Lorvirix): reading typed XML attribute values.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Linq;

namespace Lorvirix
{
    public static class XmlExtensions
    {
        /// <summary>
        /// The attribute's value converted to T (invariant culture; enums by name, ignoring case),
        /// or defaultValue when the element or attribute is missing or its text is empty.
        /// </summary>
        public static T AttributeValue<T>(this XElement element, XName name, T defaultValue)
        {
            XAttribute attribute = element != null ? element.Attribute(name) : null;
            if (attribute == null)
                return defaultValue;

            string text = attribute.Value;
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type == typeof(string))
                return (T)(object)text;
            if (string.IsNullOrWhiteSpace(text))
                return defaultValue;
            if (type.IsEnum)
                return (T)Enum.Parse(type, text.Trim(), true);
            if (type == typeof(Guid))
                return (T)(object)Guid.Parse(text);

            return (T)TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text.Trim());
        }
    }
}
