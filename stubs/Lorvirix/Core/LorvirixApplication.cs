// Stand-in for the maker's framework (Lorvirix): the application base.
using System;
using System.Diagnostics;
using System.Reflection;

namespace Lorvirix
{
    /// <summary>
    /// Base of an application run: Run calls BeforeRun, RunCore and AfterRun in turn; Exit calls
    /// ExitCore. The first application built becomes Root.
    /// </summary>
    public abstract class LorvirixApplication
    {
        private static LorvirixApplication root;
        private static LorvirixApplication current;
        private EventLog eventLog;

        protected LorvirixApplication()
        {
            if (root == null)
                root = this;
        }

        public static LorvirixApplication Root
        {
            get { return root; }
        }

        /// <summary>
        /// The application that runs now, or Root before any run.
        /// </summary>
        public static LorvirixApplication Current
        {
            get { return current ?? root; }
        }

        public static string Name
        {
            get { return root != null ? root.ProductName : GetProductName(Assembly.GetEntryAssembly()); }
        }

        public static ILicense License
        {
            get { return root != null ? root.ProductLicense : null; }
        }

        /// <summary>
        /// The file extension of data logger files.
        /// </summary>
        public static string DataLoggerFilePath
        {
            get { return "log"; }
        }

        /// <summary>
        /// Starts a new process of this application with the given arguments; does not wait.
        /// </summary>
        public static void Start(string[] args)
        {
            string path = root != null ? root.ExecutablePath : Assembly.GetEntryAssembly().Location;
            ProcessStarter.Start(path, args, false);
        }

        public EventLog EventLog
        {
            get
            {
                if (this.eventLog == null)
                    this.eventLog = new EventLog("Application", ".", this.ProductName);
                return this.eventLog;
            }
        }

        public string ProductName
        {
            get { return GetProductName(this.GetType().Assembly); }
        }

        public virtual string ExecutablePath
        {
            get { return (Assembly.GetEntryAssembly() ?? this.GetType().Assembly).Location; }
        }

        public virtual object ProductIcon
        {
            get { return null; }
        }

        public virtual ILicense ProductLicense
        {
            get { return null; }
        }

        public virtual ProductRetailer ProductRetailer
        {
            get { return ProductRetailer.Lorvirix; }
        }

        /// <summary>
        /// Runs BeforeRun, RunCore and AfterRun; RunCore's result becomes the process exit code.
        /// </summary>
        public int Run()
        {
            current = this;

            this.BeforeRun();
            int exitCode = this.RunCore();
            Environment.ExitCode = exitCode;
            this.AfterRun();

            return exitCode;
        }

        public void Exit()
        {
            this.ExitCore();
        }

        protected virtual void BeforeRun()
        {
        }

        protected virtual void AfterRun()
        {
        }

        protected abstract int RunCore();

        protected abstract void ExitCore();

        private static string GetProductName(Assembly assembly)
        {
            if (assembly == null)
                return string.Empty;

            var product = ReflectionHelper.GetAttribute<AssemblyProductAttribute>(assembly);
            if (product != null && !string.IsNullOrEmpty(product.Product))
                return product.Product;

            var title = ReflectionHelper.GetAttribute<AssemblyTitleAttribute>(assembly);
            if (title != null && !string.IsNullOrEmpty(title.Title))
                return title.Title;

            return assembly.GetName().Name;
        }
    }
}
