// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace Lorvirix.Globalization
{
    /// <summary>
    /// Translates texts through the registered providers into the current culture.
    /// </summary>
    public static class LocalizationManager
    {
        private static readonly Collection<ILocalizationProvider> providers = new Collection<ILocalizationProvider>();
        private static CultureInfo culture;
        private static ResourceManager resources;
        private static bool resourcesSought;

        /// <summary>Raised after <see cref="Culture"/> has changed.</summary>
        public static event EventHandler CultureChanged;

        /// <summary>
        /// The culture texts are translated to; the thread's UI culture until one is set.
        /// </summary>
        public static CultureInfo Culture
        {
            get { return culture ?? Thread.CurrentThread.CurrentUICulture; }
            set
            {
                if (!Equals(culture, value))
                {
                    culture = value;
                    CultureChanged?.Invoke(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>The providers asked in turn; the first that translates a text wins.</summary>
        public static Collection<ILocalizationProvider> Providers
        {
            get { return providers; }
        }

        public static string Localize(string text)
        {
            return Localize(text, null);
        }

        /// <summary>
        /// Returns the translation of <paramref name="text"/> found in <paramref name="group"/>
        /// (null is the unnamed group), or the text itself when no provider has one.
        /// </summary>
        public static string Localize(string text, string group)
        {
            if (text == null)
            {
                return null;
            }

            CultureInfo target = Culture;
            foreach (ILocalizationProvider provider in providers)
            {
                string result = provider.Retrieve(group ?? string.Empty, target, text);
                if (result != null && result != text)
                {
                    return result;
                }
            }

            return LookUpResource(text) ?? text;
        }

        /// <summary>
        /// The string that the entry assembly's "&lt;AssemblyName&gt;.Properties.Resources" holds under
        /// <paramref name="key"/>, or null.
        /// </summary>
        private static string LookUpResource(string key)
        {
            if (!resourcesSought)
            {
                resourcesSought = true;
                Assembly entry = Assembly.GetEntryAssembly();
                string baseName = entry == null ? null : entry.GetName().Name + ".Properties.Resources";
                if (entry != null && entry.GetManifestResourceInfo(baseName + ".resources") != null)
                {
                    resources = new ResourceManager(baseName, entry);
                }
            }

            if (resources == null)
            {
                return null;
            }
            try
            {
                return resources.GetString(key, Culture);
            }
            catch (InvalidOperationException)
            {
                // The key names an image.
                return null;
            }
        }
    }
}
