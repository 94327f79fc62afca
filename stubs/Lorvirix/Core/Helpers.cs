// Stand-in for the maker's framework (Lorvirix): small helpers for strings, objects, collections,
// reflection and paths.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Lorvirix
{
    public static class StringHelper
    {
        /// <summary>
        /// The trimmed text, or null when nothing is left.
        /// </summary>
        public static string TrimToNull(this string value)
        {
            if (value == null)
                return null;
            value = value.Trim();
            return value.Length == 0 ? null : value;
        }

        /// <summary>
        /// The trimmed text, or an empty string for null.
        /// </summary>
        public static string TrimToEmpty(this string value)
        {
            return value == null ? string.Empty : value.Trim();
        }

        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        public static string Format(string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }

        /// <summary>
        /// Pads the text on the left with pad to a multiple of groupSize, then joins the groups
        /// with a space, e.g. "101101" with 4 and '0' gives "0010 1101".
        /// </summary>
        public static string Partition(string text, int groupSize, char pad)
        {
            if (string.IsNullOrEmpty(text) || groupSize <= 0)
                return text;

            int remainder = text.Length % groupSize;
            if (remainder != 0)
                text = text.PadLeft(text.Length + groupSize - remainder, pad);

            var builder = new StringBuilder(text.Length + text.Length / groupSize);
            for (int index = 0; index < text.Length; index += groupSize)
            {
                if (index > 0)
                    builder.Append(' ');
                builder.Append(text, index, groupSize);
            }
            return builder.ToString();
        }
    }

    public static class ObjectHelper
    {
        public static string ToStringOfUICulture(this object value)
        {
            return ToStringOfCulture(value, CultureInfo.CurrentUICulture);
        }

        public static string ToStringOfInvariantCulture(this object value)
        {
            return ToStringOfCulture(value, CultureInfo.InvariantCulture);
        }

        private static string ToStringOfCulture(object value, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;
            var formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, culture) : value.ToString();
        }
    }

    public static class CollectionHelper
    {
        public static void AddRange<T>(ICollection<T> target, IEnumerable<T> items)
        {
            Guard.DenyNull(target, "target");
            if (items == null)
                return;

            foreach (T item in items)
                target.Add(item);
        }
    }

    public static class ReflectionHelper
    {
        /// <summary>
        /// The first attribute of type T on the assembly, or null.
        /// </summary>
        public static T GetAttribute<T>(Assembly assembly)
            where T : Attribute
        {
            Guard.DenyNull(assembly, "assembly");
            return (T)Attribute.GetCustomAttribute(assembly, typeof(T));
        }

        /// <summary>
        /// The first attribute of type T on the member, inherited ones included, or null.
        /// </summary>
        public static T GetAttribute<T>(MemberInfo member)
            where T : Attribute
        {
            Guard.DenyNull(member, "member");
            return (T)Attribute.GetCustomAttribute(member, typeof(T), true);
        }
    }

    public static class PathHelper
    {
        private const int CompactLength = 50;
        private const string Ellipsis = "...";

        /// <summary>
        /// Shortens a long path for display (either separator): the root, an ellipsis and as many trailing parts as
        /// fit in 50 characters (the file name is always kept).
        /// </summary>
        public static string GetCompactPath(string path)
        {
            if (path == null || path.Length <= CompactLength)
                return path;

            char[] separators = { '\\', '/' };
            int nameStart = path.LastIndexOfAny(separators);
            if (nameStart <= 0)
                return path;

            string root = path.Substring(0, path.IndexOfAny(separators) + 1);
            string tail = path.Substring(nameStart);
            int start = nameStart;
            while (true)
            {
                int previous = path.LastIndexOfAny(separators, start - 1);
                if (previous <= root.Length - 1)
                    break;
                string candidate = path.Substring(previous);
                if (root.Length + Ellipsis.Length + candidate.Length > CompactLength)
                    break;
                tail = candidate;
                start = previous;
            }

            return root + Ellipsis + tail;
        }
    }
}
