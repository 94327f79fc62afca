// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System;
using System.ComponentModel;
using System.Reflection;
using Lorvirix.Globalization;

namespace Lorvirix.ComponentModel
{
    /// <summary>Gives an enum member the text shown for it in lists.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class EnumMemberNameAttribute : Attribute
    {
        public EnumMemberNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// The members of an enum, in numeric order, as a bindable list (DisplayMember "Name" or
    /// "DisplayName", ValueMember "Value").
    /// </summary>
    public class EnumBindingList<T> : BindingList<EnumBindingItem<T>> where T : struct
    {
        public EnumBindingList()
        {
            Type type = typeof(T);
            if (!type.IsEnum)
            {
                throw new ArgumentException(type.FullName + " is not an enum type.");
            }

            Array values = Enum.GetValues(type);
            Array.Sort(values);
            foreach (T value in values)
            {
                FieldInfo field = type.GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
                EnumMemberNameAttribute attribute = field == null ? null : (EnumMemberNameAttribute)Attribute.GetCustomAttribute(field, typeof(EnumMemberNameAttribute));
                Add(new EnumBindingItem<T>(value, attribute != null ? attribute.Name : value.ToString()));
            }
        }
    }

    /// <summary>One enum member of an <see cref="EnumBindingList{T}"/>.</summary>
    public sealed class EnumBindingItem<T> where T : struct
    {
        private readonly string key;

        public EnumBindingItem(T value, string key)
        {
            Value = value;
            this.key = key;
        }

        public T Value { get; }

        /// <summary>The member's display text, localized for the current culture.</summary>
        public string Name
        {
            get { return LocalizationManager.Localize(key); }
        }

        public string DisplayName
        {
            get { return Name; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
