// Stand-in for the maker's framework (Lorvirix): command-line arguments bound to properties.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Lorvirix.Configuration
{
    /// <summary>
    /// How much a run reports; the default is quiet.
    /// </summary>
    public enum Verbosity
    {
        None = 0,
        Console = 1,
        Gui = 2
    }

    [Flags]
    public enum ArgumentOptions
    {
        None = 0,
        /// <summary>
        /// Left out of the help text.
        /// </summary>
        Internal = 1
    }

    /// <summary>
    /// Another name by which a switch is given, e.g. "p" for /p=value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class ArgumentAliasAttribute : Attribute
    {
        public ArgumentAliasAttribute(string alias)
        {
            Guard.DenyNullOrEmpty(alias, "alias");
            this.Alias = alias;
        }

        public string Alias { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ArgumentDescriptionAttribute : Attribute
    {
        public ArgumentDescriptionAttribute(string description)
        {
            this.Description = description;
        }

        public string Description { get; private set; }

        public string Example { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ArgumentOptionsAttribute : Attribute
    {
        public ArgumentOptionsAttribute(ArgumentOptions options)
        {
            this.Options = options;
        }

        public ArgumentOptions Options { get; private set; }
    }

    /// <summary>
    /// The value a switch has when it is not given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DefaultArgumentValueAttribute : Attribute
    {
        public DefaultArgumentValueAttribute(object value)
        {
            this.Value = value;
        }

        public object Value { get; private set; }
    }

    /// <summary>
    /// Marks the property that takes a value given without a switch name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DefaultArgumentAttribute : Attribute
    {
    }

    /// <summary>
    /// A switch: a property of an arguments class with its names and help.
    /// </summary>
    public sealed class ArgumentsProperty
    {
        internal ArgumentsProperty(PropertyInfo property)
        {
            this.Name = property.Name;
            this.PropertyType = property.PropertyType;
            this.Aliases = new ReadOnlyCollection<string>(property.GetCustomAttributes(typeof(ArgumentAliasAttribute), true)
                .Cast<ArgumentAliasAttribute>().Select(a => a.Alias).ToList());

            var description = ReflectionHelper.GetAttribute<ArgumentDescriptionAttribute>(property);
            if (description != null)
            {
                this.Description = description.Description;
                this.Example = description.Example;
            }

            var options = ReflectionHelper.GetAttribute<ArgumentOptionsAttribute>(property);
            this.Options = options != null ? options.Options : ArgumentOptions.None;
            this.IsDefaultArgument = ReflectionHelper.GetAttribute<DefaultArgumentAttribute>(property) != null;

            var defaultValue = ReflectionHelper.GetAttribute<DefaultArgumentValueAttribute>(property);
            this.DefaultValue = defaultValue != null ? defaultValue.Value : null;
            if (this.DefaultValue == null && this.PropertyType.IsValueType && Nullable.GetUnderlyingType(this.PropertyType) == null)
                this.DefaultValue = Activator.CreateInstance(this.PropertyType);
        }

        public string Name { get; private set; }

        internal Type PropertyType { get; private set; }

        /// <summary>
        /// The names the switch is given by, without the leading slash.
        /// </summary>
        public ReadOnlyCollection<string> Aliases { get; private set; }

        public string Description { get; private set; }

        public string Example { get; private set; }

        public ArgumentOptions Options { get; private set; }

        internal bool IsDefaultArgument { get; private set; }

        internal object DefaultValue { get; private set; }

        internal bool IsMatch(string name)
        {
            return this.Name.EqualsIgnoreCase(name) || this.Aliases.Any(a => a.EqualsIgnoreCase(name));
        }
    }

    public sealed class ArgumentsPropertyCollection : ReadOnlyCollection<ArgumentsProperty>
    {
        internal ArgumentsPropertyCollection(IList<ArgumentsProperty> list)
            : base(list)
        {
        }
    }

    /// <summary>
    /// The value of one switch, and whether it was given on the command line.
    /// </summary>
    public sealed class ArgumentsPropertyValue
    {
        internal ArgumentsPropertyValue(ArgumentsProperty property)
        {
            this.Property = property;
            this.Value = property.DefaultValue;
        }

        public ArgumentsProperty Property { get; private set; }

        public object Value { get; internal set; }

        public bool IsExplicit { get; internal set; }
    }

    public sealed class ArgumentsPropertyValueCollection : ReadOnlyCollection<ArgumentsPropertyValue>
    {
        internal ArgumentsPropertyValueCollection(IList<ArgumentsPropertyValue> list)
            : base(list)
        {
        }

        internal ArgumentsPropertyValue this[string name]
        {
            get { return this.FirstOrDefault(v => v.Property.Name == name); }
        }
    }

    /// <summary>
    /// Binds the command line to the properties of a derived class. A switch is written
    /// /name=value, /name value (for switches that are not Boolean) or /name (true for a Boolean;
    /// the text "true" otherwise), with "-" in place of "/" as well; the name is the property's
    /// name or any of its aliases, in any case. A value without a known switch goes to the
    /// [DefaultArgument] property. Properties read their values through this[name].
    /// </summary>
    public abstract class ArgumentsBase
    {
        private readonly ArgumentsPropertyCollection properties;
        private readonly ArgumentsPropertyValueCollection propertyValues;

        /// <summary>
        /// Parses the arguments of this process.
        /// </summary>
        protected ArgumentsBase()
            : this(GetProcessArguments())
        {
        }

        /// <summary>
        /// Parses the given arguments (without the program's own path).
        /// </summary>
        protected ArgumentsBase(string[] args)
        {
            var list = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && IsArgument(p))
                .Select(p => new ArgumentsProperty(p))
                .ToList();
            this.properties = new ArgumentsPropertyCollection(list);
            this.propertyValues = new ArgumentsPropertyValueCollection(list.Select(p => new ArgumentsPropertyValue(p)).ToList());

            this.Parse(args ?? new string[0]);
        }

        public object this[string propertyName]
        {
            get
            {
                ArgumentsPropertyValue value = this.propertyValues[propertyName];
                if (value == null)
                    throw new ArgumentException("No argument property of that name.", "propertyName");
                return value.Value;
            }
        }

        public ArgumentsPropertyCollection Properties
        {
            get { return this.properties; }
        }

        public ArgumentsPropertyValueCollection PropertyValues
        {
            get { return this.propertyValues; }
        }

        private static bool IsArgument(PropertyInfo property)
        {
            return property.IsDefined(typeof(ArgumentAliasAttribute), true)
                || property.IsDefined(typeof(ArgumentDescriptionAttribute), true)
                || property.IsDefined(typeof(DefaultArgumentAttribute), true)
                || property.IsDefined(typeof(DefaultArgumentValueAttribute), true);
        }

        /// <summary>
        /// The process arguments after the program's own path; under a host such as mono-service
        /// everything up to the program is skipped.
        /// </summary>
        private static string[] GetProcessArguments()
        {
            string[] args = Environment.GetCommandLineArgs();
            Assembly entry = Assembly.GetEntryAssembly();
            int start = 1;
            if (entry != null)
            {
                string name = Path.GetFileName(entry.Location);
                for (int index = 0; index < args.Length; index++)
                {
                    string fileName;
                    try
                    {
                        fileName = Path.GetFileName(args[index]);
                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }
                    if (fileName.EqualsIgnoreCase(name))
                    {
                        start = index + 1;
                        break;
                    }
                }
            }
            return args.Skip(start).ToArray();
        }

        private void Parse(string[] args)
        {
            for (int index = 0; index < args.Length; index++)
            {
                string arg = args[index];
                if (string.IsNullOrEmpty(arg))
                    continue;

                ArgumentsPropertyValue target = null;
                string text = null;
                if (arg[0] == '/' || arg[0] == '-')
                {
                    string name = arg.Substring(1);
                    int separator = name.IndexOf('=');
                    if (separator >= 0)
                    {
                        text = name.Substring(separator + 1);
                        name = name.Substring(0, separator);
                    }
                    target = this.propertyValues.FirstOrDefault(v => v.Property.IsMatch(name));

                    if (target != null && text == null)
                    {
                        Type type = target.Property.PropertyType;
                        if (type == typeof(bool))
                            text = bool.TrueString;
                        else if (index + 1 < args.Length && !this.IsSwitch(args[index + 1]))
                            text = args[++index];
                        else
                            text = bool.TrueString;
                    }
                }

                if (target == null)
                {
                    // A value without a known switch, e.g. a file path.
                    target = this.propertyValues.FirstOrDefault(v => v.Property.IsDefaultArgument);
                    if (target == null || target.IsExplicit)
                        continue;
                    text = arg;
                }

                try
                {
                    target.Value = Convert(Unquote(text), target.Property.PropertyType);
                }
                catch (Exception e)
                {
                    throw new ArgumentException(string.Format("The value \"{0}\" is not valid for /{1}.", text, target.Property.Name), e);
                }
                target.IsExplicit = true;
            }
        }

        private bool IsSwitch(string arg)
        {
            if (string.IsNullOrEmpty(arg) || (arg[0] != '/' && arg[0] != '-'))
                return false;

            string name = arg.Substring(1);
            int separator = name.IndexOf('=');
            if (separator >= 0)
                name = name.Substring(0, separator);
            return this.properties.Any(p => p.IsMatch(name));
        }

        private static string Unquote(string text)
        {
            if (text != null && text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"')
                return text.Substring(1, text.Length - 2);
            return text;
        }

        private static object Convert(string text, Type type)
        {
            if (type == typeof(string))
                return text;

            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (underlying.IsEnum)
                return Enum.Parse(underlying, text, true);
            return TypeDescriptor.GetConverter(underlying).ConvertFromInvariantString(text);
        }
    }
}
