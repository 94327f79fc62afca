// Stand-in for the maker's framework (Lorvirix): user rights and starting with administrator rights.
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Lorvirix.Security
{
    public static class WindowsUser
    {
        /// <summary>
        /// True when the process runs with administrator rights (root on Unix).
        /// </summary>
        public static bool HasElevatedPrivileges
        {
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX)
                    return geteuid() == 0;

                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                    return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// Refuses a change to the machine's registry before it is tried: Mono would otherwise
        /// keep the failed change and fail again when the process ends.
        /// </summary>
        internal static void DenyUnelevated()
        {
            if (!HasElevatedPrivileges)
                throw new UnauthorizedAccessException("Administrator rights are needed to change the machine's settings.");
        }

        [DllImport("libc")]
        private static extern uint geteuid();
    }

    public static class UserAccountControl
    {
        /// <summary>
        /// Starts the assembly again with the arguments, asking for administrator rights, and
        /// does not wait for it. Under Mono it runs as "mono assembly args".
        /// </summary>
        public static Process Start(Assembly assembly, string[] args)
        {
            Guard.DenyNull(assembly, "assembly");

            return ProcessStarter.Start(assembly.Location, args, true);
        }
    }
}
