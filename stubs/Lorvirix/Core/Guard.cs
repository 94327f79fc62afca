// Stand-in for the maker's framework (Lorvirix): argument checks.
using System;

namespace Lorvirix
{
    /// <summary>
    /// Argument checks that throw the usual argument exceptions.
    /// </summary>
    public static class Guard
    {
        public static void DenyNull(object value, string name)
        {
            DenyNull(value, name, false);
        }

        /// <summary>
        /// With denyDefault set, a value type holding its default value is refused as well.
        /// </summary>
        public static void DenyNull(object value, string name, bool denyDefault)
        {
            if (value == null)
                throw new ArgumentNullException(name);

            if (denyDefault)
            {
                Type type = value.GetType();
                if (type.IsValueType && value.Equals(Activator.CreateInstance(type)))
                    throw new ArgumentException("The value must not be the default value.", name);
            }
        }

        public static void DenyNullOrEmpty(string value, string name)
        {
            if (value == null)
                throw new ArgumentNullException(name);
            if (value.Length == 0)
                throw new ArgumentException("The value must not be empty.", name);
        }

        /// <summary>
        /// Refuses a value outside min through max, both inclusive.
        /// </summary>
        public static void DenyOutOfRange<T>(T value, string name, T min, T max)
            where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0 || value.CompareTo(max) > 0)
                throw new ArgumentOutOfRangeException(name, value, string.Format("The value must be between {0} and {1}.", min, max));
        }

        /// <summary>
        /// A null value passes; otherwise as for a plain value.
        /// </summary>
        public static void DenyOutOfRange<T>(T? value, string name, T min, T max)
            where T : struct, IComparable<T>
        {
            if (value.HasValue)
                DenyOutOfRange(value.Value, name, min, max);
        }
    }
}
