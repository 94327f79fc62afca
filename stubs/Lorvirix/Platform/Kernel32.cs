// Stand-in for the maker's framework (Lorvirix): the console functions of kernel32. On other
// systems the process keeps the terminal it was started from, so there is nothing to attach.
using System;
using System.Runtime.InteropServices;

namespace Lorvirix.Platform.Windows
{
    public static class Kernel32
    {
        private const int AttachParentProcess = -1;

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        /// <summary>
        /// True when the process has a console window.
        /// </summary>
        public static bool ExistsConsole()
        {
            if (!IsWindows)
                return !Console.IsOutputRedirected || !Console.IsInputRedirected;
            return GetConsoleWindow() != IntPtr.Zero;
        }

        /// <summary>
        /// Attaches the console of the parent process.
        /// </summary>
        public static bool AttachConsole()
        {
            if (!IsWindows)
                return true;
            return AttachConsole(AttachParentProcess);
        }

        public static bool FreeConsole()
        {
            if (!IsWindows)
                return true;
            return FreeConsoleCore();
        }

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool AttachConsole(int processId);

        [DllImport("kernel32.dll", EntryPoint = "FreeConsole", SetLastError = true)]
        private static extern bool FreeConsoleCore();
    }
}
