internal sealed partial class ProjectWatchService : Lorvirix.Service.Service
{
    #region Felder
    public static string ServiceDescription = StartupVerifier.app(-867721611);
    public static string ServiceName = StartupVerifier.app(-867718606);

    /// <summary>
    /// Keeps its reference after UnloadProject; OnCheckProject compares its FilePath to the
    /// configured path to decide whether to reload.
    /// </summary>
    private ProjectConfiguration project;

    private System.IO.FileSystemWatcher watcher;
    private System.Threading.ManualResetEvent debugStopEvent;

    /// <summary>
    /// Serializes loading and unloading between the file watcher, the check timer and StopCore.
    /// </summary>
    private object syncRoot;
    private System.TimeSpan checkInterval;
    private System.Threading.Timer checkTimer;
    private System.TimeSpan licenseInterval;
    private System.Threading.Timer licenseTimer;

    #endregion


    #region Konstruktoren
    public ProjectWatchService()
    {
        debugStopEvent = new System.Threading.ManualResetEvent(false);
        watcher = new System.IO.FileSystemWatcher();
        watcher.EnableRaisingEvents = false;
        // Size and LastWrite changes can each raise Changed, and one save may raise it more than
        // once, which reloads the project each time.
        watcher.NotifyFilter = System.IO.NotifyFilters.Size | System.IO.NotifyFilters.LastWrite;
        watcher.Changed += new System.IO.FileSystemEventHandler(OnProjectFileChanged);
        checkInterval = System.TimeSpan.FromSeconds(2d);
        // Both timers are created stopped; StartCore starts them.
        checkTimer = new System.Threading.Timer(new System.Threading.TimerCallback(OnCheckProject));
        syncRoot = new object();
        licenseInterval = System.TimeSpan.FromMinutes(10d);
        licenseTimer = new System.Threading.Timer(new System.Threading.TimerCallback(OnCheckLicense));
    }
    #endregion


    #region Eigenschaften
    #region Öffentlich
    public override string Name
    {
        get
        {
            return ServiceName;
        }
    }
    #endregion
    #endregion


    #region Methoden
    #region Überschrieben
    protected override bool StartCore()
    {
        // The path is read from the launcher's options as they stand at start, while
        // OnCheckProject reloads those options on each poll.
        string path = ((ServiceLauncher)Lorvirix.LorvirixApplication.Root).GetOptions().ProjectFilePath;
        if (EnumerableExtensions.IsNullOrEmpty<char>(path))
        {
            Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(StartupVerifier.app(-867721681), System.Diagnostics.EventLogEntryType.Warning);
        }
        else
            if (System.IO.File.Exists(path))
        {
            LoadProject(path);
            // The watcher covers only this one file in its directory.
            watcher.Path = System.IO.Path.GetDirectoryName(path);
            watcher.Filter = System.IO.Path.GetFileName(path);
            watcher.EnableRaisingEvents = true;
        }
        else
        {
            Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(string.Format(StartupVerifier.app(-867720493), path), System.Diagnostics.EventLogEntryType.Error);
        }
        // Both timers start even when no project loaded, so a path that becomes valid later is
        // picked up by the first poll that finds the file.
        checkTimer.Change(System.TimeSpan.Zero, checkInterval);
        // A due time of zero runs the first license check at once, then one every 10 minutes.
        licenseTimer.Change(System.TimeSpan.Zero, licenseInterval);
        if (System.Diagnostics.Debugger.IsAttached)
        {
            // Blocks until StopCore sets the event, so in a debugger session the service stays
            // inside StartCore.
            debugStopEvent.WaitOne();
        }
        return true;
    }

    protected override bool StopCore()
    {
        // Taking the lock makes Stop wait for any reload already running in the watcher or timer
        // callback.
        lock (syncRoot)
        {
            checkTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
            watcher.EnableRaisingEvents = false;
            UnloadProject();
            licenseTimer.Change(-1, -1);
        }
        if (System.Diagnostics.Debugger.IsAttached)
        {
            // Releases StartCore if it is still blocked in a debugger session.
            debugStopEvent.Set();
        }
        return true;
    }
    #endregion

    #region Privat
    private void OnProjectFileChanged(object sender, System.IO.FileSystemEventArgs e)
    {
        lock (syncRoot)
        {
            // Without a fulfilled license the change is ignored and the current project stays
            // loaded.
            if (LicensedApplication.GetLicense().IsFulfilled)
            {
                Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(string.Format(StartupVerifier.app(-867722815), e.FullPath), System.Diagnostics.EventLogEntryType.Information);
                // Timer and watcher are paused during the reload and resumed after it, whether or
                // not the load succeeded, because TryLoadProject swallows the error.
                checkTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                watcher.EnableRaisingEvents = false;
                UnloadProject();
                // A file still being written fails to load; the next change loads it.
                TryLoadProject(e.FullPath);
                watcher.EnableRaisingEvents = true;
                // A due time of zero runs a poll right after the reload, whereas OnCheckProject
                // waits a full interval.
                checkTimer.Change(System.TimeSpan.Zero, checkInterval);
            }
        }
    }

    private void OnCheckProject(object state)
    {
        // Runs on a timer thread every 2 seconds while the timer is active.
        RegistrySettings options = ((ServiceLauncher)Lorvirix.LorvirixApplication.Root).GetOptions();
        // Reloaded on every poll, so a project path changed in the stored options takes effect
        // within one interval.
        options.Load();
        string path = options.ProjectFilePath;
        // An empty path or a missing file leaves the current project loaded.
        if (!EnumerableExtensions.IsNullOrEmpty<char>(path))
        {
            if (System.IO.File.Exists(path))
            {
                bool isFirstLoad = project == null;
                // Paths that differ only in letter case count as the same project and cause no
                // reload.
                bool isChanged = !isFirstLoad && !Lorvirix.StringHelper.EqualsIgnoreCase(project.FilePath, path);
                if (isFirstLoad)
                {
                    Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(string.Format(StartupVerifier.app(-867722829), path), System.Diagnostics.EventLogEntryType.Information);
                }
                else if (isChanged)
                {
                    Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(string.Format(StartupVerifier.app(-867722881), project.FilePath, path), System.Diagnostics.EventLogEntryType.Information);
                }
                if (isFirstLoad | isChanged)
                {
                    lock (syncRoot)
                    {
                        // The license is checked inside the lock. Without it the found path is
                        // logged but not loaded, and because project is unchanged, the next poll
                        // logs and tries again.
                        if (LicensedApplication.GetLicense().IsFulfilled)
                        {
                            checkTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                            watcher.EnableRaisingEvents = false;
                            UnloadProject();
                            watcher.Path = System.IO.Path.GetDirectoryName(path);
                            watcher.Filter = System.IO.Path.GetFileName(path);
                            // A file that fails to load is tried again on the next poll.
                            TryLoadProject(path);
                            watcher.EnableRaisingEvents = true;
                            // Restarts with a full interval as the due time, so the next poll
                            // comes 2 seconds after this reload.
                            checkTimer.Change(checkInterval, checkInterval);
                        }
                    }
                }
            }
        }
    }

    private void OnCheckLicense(object state)
    {
        // The service stops when either the license or its support has expired; the license is
        // queried afresh for each check.
        if (LicensedApplication.GetLicense().IsExpired || LicensedApplication.GetLicense().IsSupportExpired)
        {
            if (LicensedApplication.GetLicense().IsExpired)
            {
                Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(StartupVerifier.app(-867751193) + System.Environment.NewLine + StartupVerifier.app(-867751260), System.Diagnostics.EventLogEntryType.Error);
            }
            else
                if (LicensedApplication.GetLicense().IsSupportExpired)
            {
                Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(StartupVerifier.app(-867751325) + System.Environment.NewLine + StartupVerifier.app(-867751376), System.Diagnostics.EventLogEntryType.Error);
            }
            Stop();
        }
    }

    private void LoadProject(string path)
    {
        // The field is set before any recorder loads, so UnloadProject sees this project even if a
        // device fails below; if Load throws, the previous project stays in the field.
        project = ProjectConfiguration.Load(path);
        ChannelSettingsList devices = project.Devices;
        // The filter delegate is created once and cached in DelegateCache for later loads.
        System.Func<S7FileLoggerSettings, bool> filter = ProjectWatchService.DelegateCache.cachedFilter;
        if (filter == null)
        {
            filter = new System.Func<S7FileLoggerSettings, bool>(ProjectWatchService.DelegateCache.Instance.IsEnabled);
            ProjectWatchService.DelegateCache.cachedFilter = filter;
        }
        // With no enabled device, only a warning is written and nothing is started.
        if (System.Linq.Enumerable.Any<S7FileLoggerSettings>(devices, filter))
        {
            Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(string.Format(StartupVerifier.app(-867720565), project.FilePath), System.Diagnostics.EventLogEntryType.Information);
            foreach (S7FileLoggerSettings settings in project.Devices)
            {
                try
                {
                    // Disabled devices are skipped here and in UnloadProject.
                    if (settings.GetIsEnabled())
                    {
                        ObserverList observers = settings.BuildRecorder().GetObservers();
                        // An EventLogWriter is added only when the observer list has none yet, so
                        // the recorder reports to the service event log once.
                        if (!System.Linq.Enumerable.Any(System.Linq.Enumerable.OfType<EventLogWriter>(observers)))
                        {
                            observers.Add(new EventLogWriter(Lorvirix.LorvirixApplication.Root.EventLog));
                        }
                        settings.BuildRecorder().Load();
                        Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(string.Format(StartupVerifier.app(-867722947), settings.GetLogName()), System.Diagnostics.EventLogEntryType.Information);
                    }
                }
                catch (System.Exception exception)
                {
                    // A failing device is logged, and the loop goes on to the next one.
                    Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(string.Format(StartupVerifier.app(-867723051), settings.GetLogName()) + System.Environment.NewLine + exception.Message, System.Diagnostics.EventLogEntryType.Error);
                }
            }
            Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(string.Format(StartupVerifier.app(-867723131), project.FilePath), System.Diagnostics.EventLogEntryType.Information);
        }
        else
        {
            Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(string.Format(StartupVerifier.app(-867720646), project.FilePath), System.Diagnostics.EventLogEntryType.Warning);
        }
    }

    /// <summary>
    /// A project that fails to load is written to the event log as an error instead of ending the
    /// service; the caller tries it again later.
    /// </summary>
    private void TryLoadProject(string path)
    {
        try
        {
            LoadProject(path);
        }
        catch (System.Exception exception)
        {
            Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(exception.Message, System.Diagnostics.EventLogEntryType.Error);
        }
    }

    private void UnloadProject()
    {
        // Does nothing when no project has loaded yet.
        if (project != null)
        {
            Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(string.Format(StartupVerifier.app(-867723074), project.FilePath), System.Diagnostics.EventLogEntryType.Information);
            foreach (S7FileLoggerSettings settings in project.Devices)
            {
                try
                {
                    if (settings.GetIsEnabled())
                    {
                        // Each enabled device is unloaded on its own; an exception is logged and
                        // the remaining devices still unload.
                        settings.BuildRecorder().Unload();
                        Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(string.Format(StartupVerifier.app(-867723182), settings.GetLogName()), System.Diagnostics.EventLogEntryType.Information);
                    }
                }
                catch (System.Exception exception)
                {
                    Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(string.Format(StartupVerifier.app(-867723254), settings.GetLogName()) + System.Environment.NewLine + exception.Message, System.Diagnostics.EventLogEntryType.Error);
                }
            }
            Lorvirix.LorvirixApplication.Root.EventLog.WriteEntry(string.Format(StartupVerifier.app(-867723205), project.FilePath), System.Diagnostics.EventLogEntryType.Information);
        }
    }
    #endregion
    #endregion

    [System.Serializable]
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Filled on the first LoadProject call and reused afterwards.
        /// </summary>
        public static System.Func<S7FileLoggerSettings, bool> cachedFilter;
        public static readonly ProjectWatchService.DelegateCache Instance = new ProjectWatchService.DelegateCache();

        // The devices that run: the enabled ones.
        internal bool IsEnabled(S7FileLoggerSettings settings)
        {
            return settings.GetIsEnabled();
        }
    }
}
