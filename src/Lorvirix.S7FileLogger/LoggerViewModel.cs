/*
 * Backs the main window. It exposes enumeration lists for binding, holds the current project and
 * passes its synchronizing object down to every channel and variable, and keeps a recent-files
 * list of at most five paths. Creating and opening a project both go through the Project setter,
 * which detaches the old project tree before attaching the new one. Logging starts on each channel
 * directly, while stopping runs on a worker thread that joins each channel's stop thread and then
 * invokes the caller's callback.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using Lorvirix;
using Lorvirix.ComponentModel;
using Lorvirix.Globalization;
using Lorvirix.S7FileLogger;

internal sealed partial class LoggerViewModel: Lorvirix.ComponentModel.ViewModel
{
	public const string ProjectPropertyName = "Project";

	public LoggerViewModel()
	{
		this.acknowledgementTypes = new EnumBindingList<AcknowledgementType>();
		this.deviceTypes = new EnumBindingList<DeviceType>();
		this.channelTextProperties = new EnumBindingList<ChannelTextProperty>();
		this.channelTypes = new EnumBindingList<ChannelType>();
		this.directoryNameFormats = new EnumBindingList<DirectoryNameFormat>();
		this.fileNameFormats = new EnumBindingList<FileNameFormat>();
		this.fileFormats = new EnumBindingList<Lorvirix.S7FileLogger.FileFormat>();
		this.loggerModes = new EnumBindingList<Lorvirix.Diagnostics.FileLoggerMode>();
		this.triggerTypes = new EnumBindingList<Lorvirix.S7FileLogger.TriggerType>();
		this.variableTypes = new EnumBindingList<Lorvirix.S7FileLogger.VariableType>();

		#region Edition
		// Standard edition keeps only the first two trigger types and the first file format; for
		// example, four trigger types are cut to entries 0 and 1. With no license, the full lists
		// stay.
		if (LicensedApplication.GetLicense() != null)
		{
			if (LicensedApplication.GetLicense().Edition == Lorvirix.Edition.Standard)
			{
				while (this.triggerTypes.Count > 2)
					this.triggerTypes.RemoveAt(2);
				while (this.fileFormats.Count > 1)
					this.fileFormats.RemoveAt(1);
			}
		}
		#endregion

		this.recentProjectFilePaths = new BindingList<string>();
	}

	public EnumBindingList<AcknowledgementType> AcknowledgementTypes
	{
		get
		{
			return this.acknowledgementTypes;
		}
	}

	public EnumBindingList<ChannelTextProperty> ChannelTextProperties
	{
		get
		{
			return this.channelTextProperties;
		}
	}

	public EnumBindingList<ChannelType> ChannelTypes
	{
		get
		{
			return this.channelTypes;
		}
	}

	public EnumBindingList<DeviceType> DeviceTypes
	{
		get
		{
			return this.deviceTypes;
		}
	}

	public EnumBindingList<DirectoryNameFormat> DirectoryNameFormats
	{
		get
		{
			return this.directoryNameFormats;
		}
	}

	public EnumBindingList<Lorvirix.S7FileLogger.FileFormat> FileFormats
	{
		get
		{
			return this.fileFormats;
		}
	}

	public EnumBindingList<FileNameFormat> FileNameFormats
	{
		get
		{
			return this.fileNameFormats;
		}
	}

	public EnumBindingList<Lorvirix.Diagnostics.FileLoggerMode> LoggerModes
	{
		get
		{
			return this.loggerModes;
		}
	}

	public ProjectViewModel Project
	{
		get
		{
			return this.project;
		}

		set
		{
			// Assigning the same instance does nothing. Otherwise the old tree loses its
			// synchronizing object before the new project, its channels and its variables receive
			// this view model's, all between the Changing and Changed notifications.
			if (this.project != value)
			{
				this.RaisePropertyChanging(ProjectPropertyName);

				#region Remove
				if (this.project != null)
				{
					this.project.SynchronizingObject = null;

					foreach (ChannelViewModel channel in this.project.Channels)
					{
						channel.SynchronizingObject = null;

						foreach (VariableViewModel variable in channel.Variables)
						{
							variable.SynchronizingObject = null;
						}
					}
				}
				#endregion

				this.project = value;

				#region Add
				if (this.project != null)
				{
					ISynchronizeInvoke synchronizingObject = this.SynchronizingObject;
					this.project.SynchronizingObject = synchronizingObject;

					foreach (ChannelViewModel channel in this.project.Channels)
					{
						channel.SynchronizingObject = synchronizingObject;

						foreach (VariableViewModel variable in channel.Variables)
						{
							variable.SynchronizingObject = synchronizingObject;
						}
					}
				}
				#endregion

				this.RaisePropertyChanged(ProjectPropertyName);
			}
		}
	}

	public BindingList<string> RecentProjectFilePaths
	{
		get
		{
			return this.recentProjectFilePaths;
		}
	}

	public EnumBindingList<Lorvirix.S7FileLogger.TriggerType> TriggerTypes
	{
		get
		{
			return this.triggerTypes;
		}
	}

	public EnumBindingList<Lorvirix.S7FileLogger.VariableType> VariableTypes
	{
		get
		{
			return this.variableTypes;
		}
	}

	public void CreateNewProject()
	{
		// The counter only grows, so each new project gets a new number; the second call formats
		// the localized name with 2.
		this.projectCreateCount++;

		string projectName = LocalizationManager.Localize("文件柜 {0}", null);

		this.Project = new ProjectViewModel(StringHelper.Format(projectName, new object[] { this.projectCreateCount }));
	}

	public void LoadRecentProjects()
	{
		ApplicationSettings settings = ((MainApplication)LorvirixApplication.Root).Settings;

		string[] paths = settings.RecentProjectFilePaths;
		if (paths != null)
		{
			foreach (string path in paths)
			{
				// Paths whose files no longer exist are dropped, and the list is appended to
				// rather than replaced.
				if (File.Exists(path))
					this.recentProjectFilePaths.Add(path);
			}
		}

		{
			// The project path from the licensed application's settings takes precedence, with the
			// last open project as the fallback. Each is opened only if its file exists.
			string path = ((LicensedApplication)LorvirixApplication.Root).GetSettings().ProjectFilePath;
			if ((!string.IsNullOrEmpty(path)) && File.Exists(path))
				this.OpenProject(path);
			else
			{
				path = settings.RecentProjectFilePath;
				if ((!string.IsNullOrEmpty(path)) && File.Exists(path))
					this.OpenProject(path);
			}
		}
	}

	public void OpenProject(string path)
	{
		string currentFilePath = null;
		if (this.project != null)
			currentFilePath = this.project.Project.FilePath;

		// The current file path is passed to ProjectViewModel.OpenProject; a null result leaves
		// the current project and the recent list unchanged.
		ProjectViewModel project = ProjectViewModel.OpenProject(path, currentFilePath);
		if (project != null)
		{
			this.Project = project;
			this.AddRecentProjectFilePath();
		}
	}

	public void SaveProject(bool saveAs)
	{
		if (this.project != null)
		{
			// The path is recorded after saving, so a Save As target becomes a recent entry.
			this.project.SaveProject(saveAs);

			this.AddRecentProjectFilePath();
		}
	}

	public void SaveRecentProjects()
	{
		ApplicationSettings settings = ((MainApplication)LorvirixApplication.Root).Settings;

		// Both the recent list and the open project's path are stored; with no project, the last
		// path is cleared.
		settings.RecentProjectFilePaths = this.recentProjectFilePaths.ToArray();

		if (this.project == null)
			settings.RecentProjectFilePath = null;
		else
			settings.RecentProjectFilePath = this.project.Project.FilePath;
	}

	public void StartLoggingAllChannels(ChannelData data)
	{
		if (this.project != null)
		{
			foreach (ChannelViewModel channel in this.project.Channels)
				channel.StartLoggingWithHandlers(data);
		}
	}

	/// <summary>
	/// With no project, no thread starts and the callback is never invoked. Otherwise the status
	/// label shows the disconnect text, and the callback runs on the worker thread once it
	/// finishes.
	/// </summary>
	public void StopLoggingInBackground(Action deviceDisconnectedDelegate)
	{
		ThreadLaunchState state = new ThreadLaunchState();
		state.Owner = this;
		state.Callback = deviceDisconnectedDelegate;

		if (this.project != null)
		{
			ObservableSettings.GetInstance().SetLabel(LocalizationManager.Localize("正在断开设备...", null));

			System.Threading.Thread thread = new System.Threading.Thread(new ThreadStart(state.Run));
			thread.Name = "ForwardTaskWindow." + this.project.Name;
			thread.Start();
		}
	}

	public void ReadCurrentDeviceInfo(ChannelData data)
	{
		if (this.project != null)
		{
			ChannelViewModel channel = this.project.CurrentChannel;
			if (channel != null)
				channel.ReadDeviceInfo(data);
		}
	}

	#region Non-public
	#region Function
	/// <summary>
	/// Requires a project. A path already in the list is not moved. When a sixth entry arrives, the
	/// oldest at index 0 is dropped; for example, five entries plus a new path leave the last four
	/// and the new one.
	/// </summary>
	private void AddRecentProjectFilePath()
	{
		string path = this.project.Project.FilePath;
		if (!string.IsNullOrEmpty(path))
		{
			if (!this.recentProjectFilePaths.Contains(path))
				this.recentProjectFilePaths.Add(path);

			if (this.recentProjectFilePaths.Count > 5)
				this.recentProjectFilePaths.RemoveAt(0);
		}
	}
	#endregion

	private EnumBindingList<AcknowledgementType> acknowledgementTypes;
	private EnumBindingList<ChannelTextProperty> channelTextProperties;
	private EnumBindingList<ChannelType> channelTypes;
	private EnumBindingList<DeviceType> deviceTypes;
	private EnumBindingList<DirectoryNameFormat> directoryNameFormats;
	private EnumBindingList<Lorvirix.S7FileLogger.FileFormat> fileFormats;
	private EnumBindingList<FileNameFormat> fileNameFormats;
	private EnumBindingList<Lorvirix.Diagnostics.FileLoggerMode> loggerModes;
	/// <summary>
	/// Written only by the Project setter, which keeps the synchronizing-object wiring in step with
	/// it.
	/// </summary>
	private ProjectViewModel project;
	private int projectCreateCount;
	private BindingList<string> recentProjectFilePaths;
	private EnumBindingList<Lorvirix.S7FileLogger.TriggerType> triggerTypes;
	private EnumBindingList<Lorvirix.S7FileLogger.VariableType> variableTypes;

	private sealed class CachedDelegates
	{
		public static readonly CachedDelegates Instance = new CachedDelegates();

		public static Func<ChannelViewModel, bool> ChannelFilter;
		public static Func<ChannelViewModel, Pair<ChannelViewModel, Thread>> ChannelToPair;
		public static Func<Pair<ChannelViewModel, Thread>, bool> PairFilter;
		public static Func<Pair<ChannelViewModel, Thread>, Pair<ChannelViewModel, Thread>> PairToResult;
	}

	private sealed partial class ThreadLaunchState
	{
		/// <summary>
		/// The owner's project is read when Run starts, not when this state is built.
		/// </summary>
		public LoggerViewModel Owner;
		public Action Callback;

		/// <summary>
		/// Stops every logging channel, waits for the stop threads, resets the status, then runs
		/// the callback.
		/// </summary>
		public void Run()
		{
			try
			{
				// Only channels that are still logging are stopped, and a null thread from
				// StopLoggingInBackground leaves nothing to wait for. Joining every thread before
				// Reset keeps the status from clearing while channels are still stopping.
				Thread[] threads = this.Owner.project.Channels.Where(c => c.IsLogging).Select(c => c.StopLoggingInBackground()).Where(t => t != null).ToArray();
				foreach (Thread thread in threads)
					thread.Join();
				ObservableSettings.GetInstance().Reset();
			}
			finally
			{
				// This runs in a finally block, so the caller is notified even when stopping
				// throws.
				if (this.Callback != null)
					this.Callback();
			}
		}
	}
	#endregion
}
