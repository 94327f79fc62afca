/*
 * Registers the program as an automatically starting Windows service that runs under LocalSystem,
 * with Utils.ServiceName as both its name and its display name. RunInstaller lets installation
 * tools find this class. Before installation, the assembly path parameter is rewritten to a quoted
 * path followed by the "/svc" switch. After each base Install, Commit, Rollback and Uninstall
 * step, the .exe.config and .InstallState files beside the executable are deleted.
 * DeleteInstallFiles removes the quoting and the switch again to locate those files.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.IO;
using Lorvirix;
using Lorvirix.IO;

[RunInstaller(true)]
public sealed class WindowsServiceInstaller : Installer
{
    private IContainer components;
    private ServiceInstaller serviceInstaller;
    private ServiceProcessInstaller serviceProcessInstaller;
    public WindowsServiceInstaller()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Quotes the path unless it already starts with a quote, and leaves an empty path unquoted.
    /// With "/svc" as the arguments, C:\My App\x.exe becomes "C:\My App\x.exe" /svc, and null
    /// arguments add nothing.
    /// </summary>
    private static string QuotePath(string path, string arguments)
    {
        if (path.Length > 0 && (path[0] != '"'))
        {
            path = "\"" + path + "\"";
        }
        if (arguments != null)
        {
            path = path + " " + arguments;
        }
        return path;
    }

    public override void Commit(IDictionary savedState)
    {
        base.Commit(savedState);
        this.DeleteInstallFiles();
    }

    public override void Install(IDictionary savedState)
    {
        base.Install(savedState);
        this.DeleteInstallFiles();
    }

    public override void Rollback(IDictionary savedState)
    {
        base.Rollback(savedState);
        this.DeleteInstallFiles();
    }

    public override void Uninstall(IDictionary savedState)
    {
        base.Uninstall(savedState);
        this.DeleteInstallFiles();
    }

    /// <summary>
    /// Quoting the executable path and appending "/svc" makes the registered service command start
    /// the program in service mode, even if the path has spaces.
    /// </summary>
    protected override void OnBeforeInstall(IDictionary savedState)
    {
        Context.Parameters["assemblypath"] = QuotePath(Context.Parameters["assemblypath"], "/svc");
        base.OnBeforeInstall(savedState);
    }

    private void DeleteInstallFiles()
    {
        string assemblyPath = this.Context.Parameters["assemblypath"];
        // After OnBeforeInstall the parameter holds the quoted path and the switch.
        if (assemblyPath != null && assemblyPath.StartsWith("\""))
        {
            // Takes the text between the opening quote and the next quote, which drops the switch:
            // "C:\A B\x.exe" /svc yields C:\A B\x.exe.
            assemblyPath = assemblyPath.Substring(1, assemblyPath.IndexOf('"', 1) - 1);
        }
        if (!EnumerableExtensions.IsNullOrEmpty(assemblyPath))
        {
            string name = System.IO.Path.GetFileNameWithoutExtension(assemblyPath);
            string directory = System.IO.Path.GetDirectoryName(assemblyPath);
            // File names derive from the executable name: x.exe gives x.exe.config and
            // x.InstallState in the same directory.
            string configPath = System.IO.Path.Combine(directory, name + ".exe.config");
            if (System.IO.File.Exists(configPath))
            {
                System.IO.File.Delete(configPath);
            }
            string statePath = System.IO.Path.Combine(directory, name + ".InstallState");
            if (System.IO.File.Exists(statePath))
            {
                System.IO.File.Delete(statePath);
            }
        }
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Adding both installers to Installers makes them run as part of this installer; null
    /// credentials with LocalSystem mean no account needs to be entered.
    /// </summary>
    private void InitializeComponent()
    {
        this.serviceInstaller = new ServiceInstaller();
        this.serviceProcessInstaller = new ServiceProcessInstaller();
        this.serviceInstaller.Description = Strings.ServiceDescription;
        this.serviceInstaller.DisplayName = Utils.ServiceName;
        this.serviceInstaller.ServiceName = Utils.ServiceName;
        this.serviceInstaller.StartType = ServiceStartMode.Automatic;
        this.serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
        this.serviceProcessInstaller.Password = null;
        this.serviceProcessInstaller.Username = null;
        this.Installers.AddRange(new Installer[] {
        this.serviceInstaller,
        this.serviceProcessInstaller});
    }
}
