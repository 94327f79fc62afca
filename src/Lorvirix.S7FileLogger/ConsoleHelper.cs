internal static partial class ConsoleHelper {
    /// <summary>
    /// Cached result of the console check: null until HasConsole first runs, after which the same
    /// answer is returned for the rest of the process.
    /// </summary>
    private static System.Nullable<bool> hasConsole;

    public static bool HasConsole() {
        if (!hasConsole.HasValue) {
            hasConsole = Lorvirix.Platform.Windows.Kernel32.ExistsConsole();
        }
        return hasConsole.Value;
    }

    public static void AttachConsole() {
        // Attaching and detaching are both skipped while a debugger is attached.
        if (!System.Diagnostics.Debugger.IsAttached) {
            Lorvirix.Platform.Windows.Kernel32.AttachConsole();
        }
    }

    public static void DetachConsole() {
        if (!System.Diagnostics.Debugger.IsAttached) {
            // A key sequence is sent to the active window before the console is released.
            System.Windows.Forms.SendKeys.SendWait(StartupVerifier.app(-867750354));
            Lorvirix.Platform.Windows.Kernel32.FreeConsole();
        }
    }

    public static void PrintHelp(Lorvirix.Configuration.ArgumentsBase arguments) {
        // A null arguments object is rejected before any help text is built.
        Lorvirix.Guard.DenyNull(arguments, StartupVerifier.app(-867750340), false);
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StartupVerifier.app(-867751476));
        builder.AppendLine();
        Lorvirix.Configuration.ArgumentsPropertyCollection properties = arguments.Properties;
        // Builds one help entry per switch: switches marked Internal are dropped, each remaining
        // switch is paired with its aliases, the pairs are ordered by the switch's Name, and each
        // becomes the property with its slash-prefixed alias list. The query is lazy, so it runs
        // twice, once for Max and once for the loop.
        System.Collections.Generic.IEnumerable<OrderedPair<Lorvirix.Configuration.ArgumentsProperty, string>> entries = System.Linq.Enumerable.Select(
            System.Linq.Enumerable.OrderBy(
                System.Linq.Enumerable.Select(
                    System.Linq.Enumerable.Where<Lorvirix.Configuration.ArgumentsProperty>(properties, DelegateCache.FilterArgument ?? (DelegateCache.FilterArgument = DelegateCache.Instance.IsShownInHelp)),
                    DelegateCache.ToNameValues ?? (DelegateCache.ToNameValues = DelegateCache.Instance.PairWithAliases)),
                DelegateCache.SelectName ?? (DelegateCache.SelectName = DelegateCache.Instance.GetName)),
            DelegateCache.ToEntry ?? (DelegateCache.ToEntry = DelegateCache.Instance.ToHelpEntry));
        // The name column is as wide as the longest alias text plus four spaces of gap; e.g. a
        // longest entry "/c, /capture" of 12 characters gives a width of 16. Max throws
        // InvalidOperationException when no switch is shown.
        int width = System.Linq.Enumerable.Max(entries, DelegateCache.MeasureEntry ?? (DelegateCache.MeasureEntry = DelegateCache.Instance.GetEntryLength)) + 4;
        foreach (OrderedPair<Lorvirix.Configuration.ArgumentsProperty, string> entry in entries) {
            Lorvirix.Configuration.ArgumentsProperty property = entry.First;
            // Padding every alias text to the same width makes all descriptions start in the same
            // column.
            builder.AppendFormat(StartupVerifier.app(-867751460), entry.Second.PadRight(width), property.Description);
            builder.AppendLine();
            string example = property.Example;
            // An example line is added only for switches that have one, and it is indented by the
            // full name-column width so it sits under the description.
            if (!EnumerableExtensions.IsNullOrEmpty<char>(example)) {
                builder.AppendLine(StartupVerifier.app(-867751441) + string.Empty.PadRight(width) + StartupVerifier.app(-867751456) + example);
            }
        }
        // The whole help text is built before the banner is printed, and it is then written in one
        // call.
        PrintBanner();
        System.Console.Write(builder.ToString());
        System.Console.WriteLine();
    }

    public static void PrintBanner() {
        System.Console.ForegroundColor = System.ConsoleColor.DarkGreen;
        System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
        System.Reflection.AssemblyTitleAttribute title = Lorvirix.ReflectionHelper.GetAttribute<System.Reflection.AssemblyTitleAttribute>(assembly);
        if (title != null) {
            System.Console.WriteLine(title.Title);
        }
        System.Console.ForegroundColor = System.ConsoleColor.Blue;
        System.Reflection.AssemblyDescriptionAttribute description = Lorvirix.ReflectionHelper.GetAttribute<System.Reflection.AssemblyDescriptionAttribute>(assembly);
        if (description != null) {
            System.Console.WriteLine(description.Description);
        }
        System.Console.ForegroundColor = System.ConsoleColor.DarkGray;
        System.Reflection.AssemblyCopyrightAttribute copyright = Lorvirix.ReflectionHelper.GetAttribute<System.Reflection.AssemblyCopyrightAttribute>(assembly);
        System.Reflection.AssemblyCompanyAttribute company = Lorvirix.ReflectionHelper.GetAttribute<System.Reflection.AssemblyCompanyAttribute>(assembly);
        if (copyright != null && company != null) {
            System.Console.WriteLine(StartupVerifier.app(-867751436), copyright.Copyright, company.Company);
            System.Console.WriteLine(StartupVerifier.app(-867751547));
        }
        System.Console.WriteLine();
        System.Console.ResetColor();
    }

    [System.Serializable]
    private sealed partial class DelegateCache {
        /// <summary>
        /// Each delegate is created on first use from the shared Instance and reused on later
        /// calls.
        /// </summary>
        public static System.Func<Lorvirix.Configuration.ArgumentsProperty, bool> FilterArgument;
        public static System.Func<string, int> MeasureText;
        public static System.Func<string, string> TrimText;
        public static System.Func<Lorvirix.Configuration.ArgumentsProperty, KeyPair<Lorvirix.Configuration.ArgumentsProperty, System.Collections.Generic.IEnumerable<string>>> ToNameValues;
        public static System.Func<KeyPair<Lorvirix.Configuration.ArgumentsProperty, System.Collections.Generic.IEnumerable<string>>, string> SelectName;
        public static System.Func<KeyPair<Lorvirix.Configuration.ArgumentsProperty, System.Collections.Generic.IEnumerable<string>>, OrderedPair<Lorvirix.Configuration.ArgumentsProperty, string>> ToEntry;
        public static System.Func<OrderedPair<Lorvirix.Configuration.ArgumentsProperty, string>, int> MeasureEntry;
        public static readonly DelegateCache Instance = new DelegateCache();

        // Internal switches are left out of the help.
        internal bool IsShownInHelp(Lorvirix.Configuration.ArgumentsProperty property) {
            return (property.Options & Lorvirix.Configuration.ArgumentOptions.Internal) == 0;
        }

        internal KeyPair<Lorvirix.Configuration.ArgumentsProperty, System.Collections.Generic.IEnumerable<string>> PairWithAliases(Lorvirix.Configuration.ArgumentsProperty property) {
            return new KeyPair<Lorvirix.Configuration.ArgumentsProperty, System.Collections.Generic.IEnumerable<string>>(property, property.Aliases);
        }

        internal string GetName(KeyPair<Lorvirix.Configuration.ArgumentsProperty, System.Collections.Generic.IEnumerable<string>> names) {
            // Entries are sorted by the property's Name rather than by the printed aliases, so the
            // printed order can differ from alphabetical order of the alias text.
            return names.Left().Name;
        }

        // The switch's names as they are typed, e.g. "/c, /capture".
        internal OrderedPair<Lorvirix.Configuration.ArgumentsProperty, string> ToHelpEntry(KeyPair<Lorvirix.Configuration.ArgumentsProperty, System.Collections.Generic.IEnumerable<string>> names) {
            // Aliases are joined in the order the property lists them.
            return new OrderedPair<Lorvirix.Configuration.ArgumentsProperty, string>(names.Left(), string.Join(", ", System.Linq.Enumerable.Select(names.Right(), name => "/" + name)));
        }

        internal int GetEntryLength(OrderedPair<Lorvirix.Configuration.ArgumentsProperty, string> entry) {
            // Measured on the joined alias text, which is the part that gets padded.
            return entry.Second.Length;
        }
    }
}
