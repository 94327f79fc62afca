/*
 * Installs, uninstalls, starts and stops a Windows service, relaunching the entry assembly through
 * UserAccountControl with switches when the process lacks elevation. A static cached
 * ServiceController is re-checked by Refresh, which every public query calls and a static timer
 * also calls about once a second; Refresh raises ControllerChanged, StatusChanged and
 * RunningChanged when the controller or its status differs from the last reading. When run, the
 * application checks its license and opens an in-process host when interactive or debugging,
 * otherwise a system service host. PlcVariableCollection pairs logged variables with the values
 * read from one device, matched by array index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Threading;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.Security;
using Lorvirix.Service;

internal sealed partial class ServiceLauncher : LicensedApplication
{
	/// <summary>
	/// The installer works on the entry assembly, and both a committed install and a finished
	/// uninstall raise ControllerChanged.
	/// </summary>
	static ServiceLauncher()
	{
		ServiceLauncher.installer = new AssemblyInstaller();
		ServiceLauncher.installer.Assembly = Assembly.GetEntryAssembly();
		ServiceLauncher.installer.UseNewContext = true;
		ServiceLauncher.installer.Committed += new InstallEventHandler(ServiceLauncher.installer_Changed);
		ServiceLauncher.installer.AfterUninstall += new InstallEventHandler(ServiceLauncher.installer_Changed);
		// The first tick comes after 1000 ms with a 100 ms period, but each tick resets the timer
		// to 1000/1000, so polling settles at about one Refresh per second.
		ServiceLauncher.refreshTimer = new System.Threading.Timer(new TimerCallback(ServiceLauncher.RefreshTimer_Tick), null, 1000, 100);
	}

	public ServiceLauncher()
	{
		this.service = new ProjectWatchService();
	}

	// Switches of the elevated relaunch, named as ArgumentsSettings parses them.
	internal const string ARG_UAC = "/uac";
	internal const string ARG_INSTALL = "/svc.install";
	internal const string ARG_PROJECT = "/svc.config";
	internal const string ARG_PROJECT_FILE = "/svc.p=";
	internal const string ARG_START = "/svc.start";
	internal const string ARG_STOP = "/svc.stop";
	internal const string ARG_UNINSTALL = "/svc.uninstall";

	public override RegistrySettings GetOptions()
	{
		return this.cfg;
	}

	public static event EventHandler ControllerChanged;

	public static event EventHandler RunningChanged;

	public static event EventHandler StatusChanged;

	/// <summary>
	/// Goes through GetController, so each call may rescan the installed services and raise change
	/// events.
	/// </summary>
	public static bool IsInstalled()
	{
		return ServiceLauncher.GetController() != null;
	}

	public static bool IsRunning
	{
		get
		{
			ServiceControllerStatus? serviceStatus = ServiceLauncher.GetStatus();
			return serviceStatus != null && serviceStatus.GetValueOrDefault() == ServiceControllerStatus.Running;
		}
	}

	public static ServiceControllerStatus? GetStatus()
	{
		ServiceController controller = ServiceLauncher.GetController();
		if (controller != null)
		{
			return controller.Status;
		}
		return null;
	}

	/// <summary>
	/// Refresh may replace or clear the cached controller; the second Refresh makes a later Status
	/// read query the current state instead of a cached one.
	/// </summary>
	private static ServiceController GetController()
	{
		ServiceLauncher.Refresh();
		if (ServiceLauncher.controller != null)
		{
			ServiceLauncher.controller.Refresh();
		}
		return ServiceLauncher.controller;
	}

	/// <summary>
	/// Does nothing when the service is not installed. Without elevation, the path is wrapped in
	/// quotes so that a path with spaces reaches the relaunched process as one argument.
	/// </summary>
	public static void SetProjectFilePath(string projectFilePath, bool ignoreElevation)
	{
		ServiceLauncher.Refresh();
		if (ServiceLauncher.IsInstalled())
		{
			RegistrySettings config = RegistrySettings.LoadMachine();
			if (ignoreElevation || WindowsUser.HasElevatedPrivileges)
			{
				config.ProjectFilePath = projectFilePath;
				config.Save();
				return;
			}
			UserAccountControl.Start(Assembly.GetEntryAssembly(), new string[]
			{
				ServiceLauncher.ARG_UAC,
				ServiceLauncher.ARG_PROJECT,
				ServiceLauncher.ARG_PROJECT_FILE + "\"" + projectFilePath + "\""
			});
		}
	}

	/// <summary>
	/// Commit follows Install so that the Committed handler raises ControllerChanged; the Refresh
	/// afterwards picks up the new controller if the service already exists, and the timer picks it
	/// up later otherwise.
	/// </summary>
	public static void InstallService(bool ignoreElevation)
	{
		ServiceLauncher.Refresh();
		if (!ServiceLauncher.IsInstalled())
		{
			if (ignoreElevation || WindowsUser.HasElevatedPrivileges)
			{
				ServiceLauncher.installer.Install(null);
				ServiceLauncher.installer.Commit(null);
			}
			else
			{
				UserAccountControl.Start(Assembly.GetEntryAssembly(), new string[]
				{
					ServiceLauncher.ARG_UAC,
					ServiceLauncher.ARG_INSTALL
				});
			}
			ServiceLauncher.Refresh();
		}
	}

	/// <summary>
	/// Acts only from Stopped; pending or paused states are left alone.
	/// </summary>
	public static void StartService(bool ignoreElevation)
	{
		ServiceLauncher.Refresh();
		if (ServiceLauncher.IsInstalled() && ServiceLauncher.GetStatus() == ServiceControllerStatus.Stopped)
		{
			if (ignoreElevation || WindowsUser.HasElevatedPrivileges)
			{
				// ServiceController.Start does not wait for Running; the status change is reported
				// later by Refresh.
				ServiceLauncher.controller.Start();
			}
			else
			{
				UserAccountControl.Start(Assembly.GetEntryAssembly(), new string[]
				{
					ServiceLauncher.ARG_UAC,
					ServiceLauncher.ARG_START
				});
			}
			ServiceLauncher.Refresh();
		}
	}

	/// <summary>
	/// Acts only from Running, so a stop is not sent while a start is still pending.
	/// </summary>
	public static void StopService(bool ignoreElevation)
	{
		ServiceLauncher.Refresh();
		if (ServiceLauncher.IsInstalled() && ServiceLauncher.GetStatus() == ServiceControllerStatus.Running)
		{
			if (ignoreElevation || WindowsUser.HasElevatedPrivileges)
			{
				ServiceLauncher.controller.Stop();
			}
			else
			{
				UserAccountControl.Start(Assembly.GetEntryAssembly(), new string[]
				{
					ServiceLauncher.ARG_UAC,
					ServiceLauncher.ARG_STOP
				});
			}
			ServiceLauncher.Refresh();
		}
	}

	/// <summary>
	/// No Commit is needed here; AfterUninstall already raises ControllerChanged.
	/// </summary>
	public static void UninstallService(bool ignoreElevation)
	{
		ServiceLauncher.Refresh();
		if (ServiceLauncher.IsInstalled())
		{
			if (ignoreElevation || WindowsUser.HasElevatedPrivileges)
			{
				ServiceLauncher.installer.Uninstall(null);
			}
			else
			{
				UserAccountControl.Start(Assembly.GetEntryAssembly(), new string[]
				{
					ServiceLauncher.ARG_UAC,
					ServiceLauncher.ARG_UNINSTALL
				});
			}
			ServiceLauncher.Refresh();
		}
	}

	/// <summary>
	/// Compares the cached controller and its last known status with the current ones. For example,
	/// if the service was Running and has been uninstalled, reading its status throws, the
	/// controller becomes null, the scan finds nothing, and all three events fire.
	/// </summary>
	private static void Refresh()
	{
		ServiceController previousController = ServiceLauncher.controller;
		ServiceControllerStatus? previousStatus;
		try
		{
			// Status is read before controller.Refresh below, so previousStatus holds the last
			// reading rather than the current state.
			previousStatus = ((previousController != null) ? new ServiceControllerStatus?(previousController.Status) : null);
		}
		catch (InvalidOperationException)
		{
			previousStatus = null;
		}
		bool wasRunning = previousStatus != null && previousStatus.GetValueOrDefault() == ServiceControllerStatus.Running;
		if (ServiceLauncher.controller != null)
		{
			ServiceLauncher.controller.Refresh();
			try
			{
				// The value is discarded; the read only tests whether the service still exists.
				ServiceControllerStatus status = ServiceLauncher.controller.Status;
			}
			catch (InvalidOperationException)
			{
				ServiceLauncher.controller = null;
			}
		}
		if (ServiceLauncher.controller == null)
		{
			try
			{
				// GetServices returns new instances, so a rediscovered service counts as a new
				// controller and raises ControllerChanged.
				foreach (ServiceController candidate in ServiceController.GetServices())
				{
					if (candidate.ServiceName == ProjectWatchService.ServiceName)
					{
						ServiceLauncher.controller = candidate;
						break;
					}
				}
			}
			catch (NotImplementedException)
			{
				// No service control manager (Mono): the service reads as not installed.
			}
		}
		if (previousController != ServiceLauncher.controller)
		{
			ServiceLauncher.OnControllerChanged(EventArgs.Empty);
		}
		ServiceControllerStatus? currentStatus = null;
		if (ServiceLauncher.controller != null)
		{
			currentStatus = ServiceLauncher.controller.Status;
		}
		// Nullable comparison, so a change between null and any status counts as a change.
		if (previousStatus != currentStatus)
		{
			ServiceLauncher.OnStatusChanged(EventArgs.Empty);
		}
		bool isRunning = currentStatus != null && currentStatus.GetValueOrDefault() == ServiceControllerStatus.Running;
		if (wasRunning != isRunning)
		{
			ServiceLauncher.OnRunningChanged(EventArgs.Empty);
		}
	}

	/// <summary>
	/// Stopping the timer before Refresh and restarting it in finally keeps polling going even when
	/// Refresh throws.
	/// </summary>
	private static void RefreshTimer_Tick(object state)
	{
		System.Threading.Timer timer = ServiceLauncher.refreshTimer;
		try
		{
			timer.Change(Timeout.Infinite, Timeout.Infinite);
			ServiceLauncher.Refresh();
		}
		finally
		{
			timer.Change(1000, 1000);
		}
	}

	/// <summary>
	/// Also loads the machine settings that GetOptions returns; before this runs, cfg is null.
	/// </summary>
	private void OpenHost()
	{
		this.cfg = RegistrySettings.LoadMachine();
		if (Debugger.IsAttached || Environment.UserInteractive)
		{
			this.host = new ProcessServiceHost(this.service);
		}
		else
		{
			this.host = new SystemServiceHost(this.service);
		}
		this.host.Open();
	}

	protected override void AfterRun()
	{
		base.AfterRun();
		base.Exit();
	}

	/// <summary>
	/// Environment.Exit ends the process with whatever exit code is already set, after closing the
	/// host if one was opened.
	/// </summary>
	protected override void ExitCore()
	{
		if (this.host != null)
		{
			this.host.Close();
		}
		Environment.Exit(Environment.ExitCode);
	}

	/// <summary>
	/// The IsExpired check comes first, so at most one event log entry is written, and an expired
	/// license means the host is never opened.
	/// </summary>
	protected override int RunCore()
	{
		if (LicensedApplication.GetLicense().IsExpired || LicensedApplication.GetLicense().IsSupportExpired)
		{
			if (LicensedApplication.GetLicense().IsExpired)
			{
				EventLog.WriteEntry(Setup.ProductName + Environment.NewLine + Setup.EXPIRED, EventLogEntryType.Error);
			}
			else if (LicensedApplication.GetLicense().IsSupportExpired)
			{
				EventLog.WriteEntry(Setup.ProductName + Environment.NewLine + Setup.SUPPORT_EXPIRED, EventLogEntryType.Error);
			}
		}
		else
		{
			this.OpenHost();
		}
		return Environment.ExitCode;
	}

	/// <summary>
	/// Raises only ControllerChanged; status events wait for the next Refresh.
	/// </summary>
	private static void installer_Changed(object sender, InstallEventArgs e)
	{
		ServiceLauncher.OnControllerChanged(EventArgs.Empty);
	}

	private static void OnControllerChanged(EventArgs e)
	{
		// Copying the delegate to a local keeps a handler that unsubscribes after the null check
		// from causing a null call. The sender is null because the events are static.
		EventHandler handler = ServiceLauncher.ControllerChanged;
		if (handler != null)
		{
			handler(null, e);
		}
	}

	private static void OnRunningChanged(EventArgs e)
	{
		EventHandler handler = ServiceLauncher.RunningChanged;
		if (handler != null)
		{
			handler(null, e);
		}
	}

	private static void OnStatusChanged(EventArgs e)
	{
		EventHandler handler = ServiceLauncher.StatusChanged;
		if (handler != null)
		{
			handler(null, e);
		}
	}

	/// <summary>
	/// Shared by all static members and replaced only by Refresh; null means no service with
	/// ProjectWatchService.ServiceName was found.
	/// </summary>
	private static ServiceController controller;

	private static AssemblyInstaller installer;

	private static System.Threading.Timer refreshTimer;

	private RegistrySettings cfg;

	private ProjectWatchService service;

	private IServiceHost host;
}

/// <summary>
/// values[i] is the reading for vars[i]; the constructor enforces equal lengths so every index
/// lookup is valid in both arrays.
/// </summary>
internal sealed class PlcVariableCollection : TimeStampedItem, IItemCollection<FieldValue>, IEnumerable<FieldValue>, IEnumerable, DataRecord, LogRecord
{
	public PlcVariableCollection(IPlcDevice device, LoggedVariable[] variables, object[] values)
	{
		Guard.DenyNull(device, nameof(device));
		Guard.DenyNull(variables, nameof(variables));
		Guard.DenyNull(values, nameof(values));
		if (variables.Length != values.Length)
		{
			throw new ArgumentException();
		}
		// The arrays are stored by reference, so later changes by the caller show through this
		// collection.
		this.device = device;
		this.vars = variables;
		this.values = values;
	}

	public IPlcDevice Device
	{
		get
		{
			return this.device;
		}
	}

	public int GetCount()
	{
		return this.vars.Length;
	}

	public object this[int index]
	{
		get
		{
			return this.GetValueAt(index);
		}
	}

	public object GetValueByTag(LoggedVariable variable)
	{
		return this.GetValueOfTag(variable);
	}

	public bool Contains(LoggedVariable variable)
	{
		return this.IndexOfTag(variable) != -1;
	}

	public IEnumerator<FieldValue> GetEnumerator()
	{
		return new TagValueIterator(this);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	public FieldValue GetItem(int index)
	{
		if (this.vars.Length == 0 || index < 0 || index >= this.vars.Length)
		{
			throw new ArgumentOutOfRangeException("index");
		}
		return new FieldValue(this.vars[index], this.values[index]);
	}

	/// <summary>
	/// An unknown variable gives index -1 from IndexOfTag, which makes GetItem throw
	/// ArgumentOutOfRangeException for "index".
	/// </summary>
	public FieldValue GetItemByTag(LoggedVariable variable)
	{
		Guard.DenyNull(variable, "variable");
		return this.GetItem(this.IndexOfTag(variable));
	}

	public object GetValueAt(int index)
	{
		if (this.values.Length == 0 || index < 0 || index >= this.values.Length)
		{
			throw new ArgumentOutOfRangeException("index");
		}
		return this.values[index];
	}

	public object GetValueOfTag(LoggedVariable variable)
	{
		Guard.DenyNull(variable, "variable");
		return this.GetValueAt(this.IndexOfTag(variable));
	}

	/// <summary>
	/// Yields lazily from the stored array, so enumeration reflects the array's contents at the
	/// time each value is read.
	/// </summary>
	public IEnumerable<object> GetValues()
	{
		foreach (object value in this.values)
		{
			yield return value;
		}
	}

	public LoggedVariable GetTag(int index)
	{
		if (this.vars.Length == 0 || index < 0 || index >= this.vars.Length)
		{
			throw new ArgumentOutOfRangeException("index");
		}
		return this.vars[index];
	}

	public IEnumerable<LoggedVariable> GetTags()
	{
		foreach (LoggedVariable variable in this.vars)
		{
			yield return variable;
		}
	}

	/// <summary>
	/// A linear scan using ==; with duplicate entries the first index wins, and -1 means the
	/// variable is not present.
	/// </summary>
	public int IndexOfTag(LoggedVariable variable)
	{
		for (int i = 0; i < this.vars.Length; i++)
		{
			if (this.vars[i] == variable)
			{
				return i;
			}
		}
		return -1;
	}

	private IPlcDevice device;

	private object[] values;

	private LoggedVariable[] vars;
}
