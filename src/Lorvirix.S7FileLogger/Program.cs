/*
 * Entry point: it enables visual styles, sends unhandled exceptions to the application event log,
 * then applies the command-line license and service options and starts the program in one of three
 * modes. The options run in a fixed order. License removal comes before license apply, and service
 * install or uninstall comes before configure. Start or stop runs only when the current service
 * state allows it. Any exception from that sequence is caught and logged the same way as an
 * unhandled one.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using Lorvirix;
using Lorvirix.Security;

internal static class Program
{
    [STAThread]
    public static void Main()
    {
        Lorvirix.AssemblyResolver.Activate();

        // Must run before any window is created, or WinForms throws.
        Application.SetCompatibleTextRenderingDefault(false);
        Application.EnableVisualStyles();

        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);

        ApplyLicenseInfo();
    }

    private static void OnUnhandledException(Object sender, UnhandledExceptionEventArgs e)
    {
        SendExceptionToRoot((Exception)e.ExceptionObject);
    }

    private static void SendExceptionToRoot(Exception e)
    {
        LorvirixApplication root = LorvirixApplication.Root;

        if (root != null)
        {
            // Writes only with elevated privileges; with no root application or without elevation
            // the exception is dropped.
            if (WindowsUser.HasElevatedPrivileges)
            {
                root.EventLog.WriteEntry("Unhandled Exception in Thread User: " + e.ToString(),
                    System.Diagnostics.EventLogEntryType.Error);
            }
        }
    }

    private static void ApplyLicenseInfo()
    {
        LicenseCode code;

        try
        {
            ArgumentsSettings options = ArgumentsSettings.Instance();
            code = LicensedApplication.GetLicenseCode();

            // Remove runs before Apply, so passing both replaces the license code.
            if (!string.IsNullOrEmpty(options.RemoveLicenseCode))
                code.Remove();

            if (!string.IsNullOrEmpty(options.ApplyLicenseCode))
                code.Apply(options.ApplyLicenseCode);

            if (options.InstallService)
                ServiceLauncher.InstallService(true);
            else if (options.UninstallService)
                ServiceLauncher.UninstallService(true);

            if (options.ConfigureService)
                ServiceLauncher.SetProjectFilePath(options.ServiceProjectFilePath, true);

            // The status is read after install or uninstall, so a service installed in this run
            // can also be started; a null status matches neither branch.
            ServiceControllerStatus? serviceStatus = ServiceLauncher.GetStatus();

            if (options.StartService && serviceStatus == ServiceControllerStatus.Stopped)
                ServiceLauncher.StartService(true);
            else if (options.StopService && serviceStatus == ServiceControllerStatus.Running)
                ServiceLauncher.StopService(true);

            // In user-account-control mode only the option work above runs, and no launcher
            // starts.
            if (!options.IsUserAccountControlMode)
            {
                // Service mode wins over console mode, and the main application runs only when no
                // argument is left unmatched.
                if (options.RunAsService)
                    new ServiceLauncher().Run();
                else if (options.HasUnmatchedArguments())
                    new ConsoleRunner().Run();
                else
                    new MainApplication().Run();
            }
        }
        catch (Exception ex)
        {
            SendExceptionToRoot(ex);
        }
    }
}
