// Stand-in for the maker's framework (Lorvirix): assembly resolution for side-by-side libraries.
using System;
using System.IO;
using System.Reflection;

namespace Lorvirix
{
    public static class AssemblyResolver
    {
        private static bool active;

        /// <summary>
        /// Resolves assemblies the runtime cannot find from the directory of the entry assembly.
        /// </summary>
        public static void Activate()
        {
            if (active)
                return;
            active = true;
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry == null)
                return null;

            string directory = Path.GetDirectoryName(entry.Location);
            string path = Path.Combine(directory, new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }
    }
}
