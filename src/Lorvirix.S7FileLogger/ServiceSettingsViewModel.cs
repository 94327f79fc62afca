/*
 * Backs the service settings dialog. It loads the language and event-log settings and the machine
 * registry's service project path, exposes them as change-notifying properties, and SaveSettings
 * writes them back. Service state is read live from ServiceLauncher. The constructor subscribes to
 * ServiceLauncher's static ControllerChanged and StatusChanged events, which raise the matching
 * IsService… notifications. UnsubscribeServiceEvents must be called when the dialog is done, or
 * the static events keep this instance alive. SaveSettings also pushes a changed project path to
 * the service and polls the registry until it appears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using Lorvirix;
using Lorvirix.ComponentModel;
using Lorvirix.Globalization;
using Lorvirix.S7FileLogger;

internal sealed class ServiceSettingsViewModel
  : ViewModel
{
  /// <summary>
  /// Display name of the chosen language. Its index in _languages maps to a culture in
  /// SaveSettings: 0 is the default, 1 is en-US and 2 is de-DE.
  /// </summary>
  private string _currentLanguage;
  private string _eventLogDirectoryPath;
  private EventLogTarget _eventLogTarget;
  private BindingList<string> _languages;
  private string _serviceProjectFilePath;
  /// <summary>
  /// Registry snapshot loaded at construction. ServiceProjectFilePathHasChanged compares against
  /// it, and only UninstallService reloads it.
  /// </summary>
  private RegistrySettings _serviceProjectFile;
  /// <summary>
  /// Starts at 0, which is no ServiceControllerStatus member, so the first status that is reported
  /// always counts as a change.
  /// </summary>
  private ServiceControllerStatus _serviceStatus;
  private string _suggestedServiceProjectFilePath;
  private bool _usePool;
  /// <summary>
  /// Set by SaveSettings when the registry did not show the new path within the polling window.
  /// </summary>
  private bool _servicePreferencesMightBeStale;

  public ServiceSettingsViewModel()
  {
    // The order of these entries must match the index mapping in SaveSettings.
    _languages = new BindingList<string>();

    _languages.Add(LocalizationManager.Localize("General_DefaultLanguage"));
    _languages.Add(CultureInfo.GetCultureInfo("en-US").DisplayName);
    _languages.Add(CultureInfo.GetCultureInfo("de-DE").DisplayName);

    _currentLanguage = _languages[0];

    var settings = ((MainApplication)LorvirixApplication.Root).Settings;
    var language = settings.Language;

    // Any other stored value, null included, keeps the default entry.
    if (language == "en-US")
    {
      _currentLanguage = _languages[1];
    }
    else if (language == "de-DE")
    {
      _currentLanguage = _languages[2];
    }

    _eventLogTarget = settings.EventLogTarget;
    _eventLogDirectoryPath = settings.EventLogDirectoryPath;

    // This fallback is used only when the setting is null or empty. The folder is not created
    // here.
    if (string.IsNullOrEmpty(_eventLogDirectoryPath))
    {
      var documentPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "ExampleVendor");
      _eventLogDirectoryPath = Path.Combine(documentPath, "S7Service");
    }

    _serviceProjectFile = RegistrySettings.LoadMachine();
    _serviceProjectFilePath = _serviceProjectFile.ProjectFilePath;

    ServiceLauncher.ControllerChanged += this.OnServiceLauncher_ControllerChanged;
    ServiceLauncher.StatusChanged += this.OnServiceLauncher_StatusChanged;
  }

  [Browsable(false)]
  public string CurrentLanguage
  {
    get { return _currentLanguage; }
    set
    {
      if (_currentLanguage != value)
      {
        this.RaisePropertyChanging(nameof(CurrentLanguage));
        // A null value selects the default entry, so IndexOf in SaveSettings returns 0. A string
        // not in the list gives -1, and the stored language is then left as it was.
        _currentLanguage = value ?? _languages[0];
        this.RaisePropertyChanged(nameof(CurrentLanguage));
      }
    }
  }

  [Browsable(false)]
  public string EventLogDirectoryPath
  {
    get { return _eventLogDirectoryPath; }
    set
    {
      if (_eventLogDirectoryPath != value)
      {
        this.RaisePropertyChanging(nameof(EventLogDirectoryPath));
        _eventLogDirectoryPath = value;
        this.RaisePropertyChanged(nameof(EventLogDirectoryPath));
      }
    }
  }

  [Browsable(false)]
  public EventLogTarget EventLogTarget
  {
    get { return _eventLogTarget; }
    set
    {
      if (_eventLogTarget != value)
      {
        this.RaisePropertyChanging(nameof(EventLogTarget));
        _eventLogTarget = value;
        this.RaisePropertyChanged(nameof(EventLogTarget));
      }
    }
  }

  [Browsable(false)]
  public string ServiceProjectFilePath
  {
    get { return _serviceProjectFilePath; }
    set
    {
      if (_serviceProjectFilePath != value)
      {
        // SuggestedServiceProjectFilePath is announced together with this property, so anything
        // bound to it re-reads it.
        this.RaisePropertyChanging(nameof(ServiceProjectFilePath));
        this.RaisePropertyChanging(nameof(SuggestedServiceProjectFilePath));
        _serviceProjectFilePath = value;
        this.RaisePropertyChanged(nameof(ServiceProjectFilePath));
        this.RaisePropertyChanged(nameof(SuggestedServiceProjectFilePath));
      }
    }
  }

  [Browsable(false)]
  public bool ServiceProjectFilePathHasChanged
  {
    // The comparison ignores case, so C:\P.xml against c:\p.xml counts as unchanged.
    get { return !StringHelper.EqualsIgnoreCase(_serviceProjectFile.ProjectFilePath, _serviceProjectFilePath); }
  }

  [Browsable(false)]
  public string SuggestedServiceProjectFilePath
  {
    get { return _suggestedServiceProjectFilePath; }
    set
    {
      if (_suggestedServiceProjectFilePath != value)
      {
        this.RaisePropertyChanging(nameof(SuggestedServiceProjectFilePath));
        _suggestedServiceProjectFilePath = value;
        this.RaisePropertyChanged(nameof(SuggestedServiceProjectFilePath));
      }
    }
  }

  public bool IsServiceInstalled
  {
    get { return ServiceLauncher.IsInstalled(); }
  }

  public bool IsServiceStarted
  {
    // A null status becomes 0, which matches none of these members, so all four IsService…
    // properties read false when no status is available.
    get { return ServiceLauncher.GetStatus().GetValueOrDefault() == ServiceControllerStatus.Running; }
  }

  public bool IsServiceStarting
  {
    get { return ServiceLauncher.GetStatus().GetValueOrDefault() == ServiceControllerStatus.StartPending; }
  }

  public bool IsServiceStopped
  {
    get { return ServiceLauncher.GetStatus().GetValueOrDefault() == ServiceControllerStatus.Stopped; }
  }

  public bool IsServiceStopping
  {
    get { return ServiceLauncher.GetStatus().GetValueOrDefault() == ServiceControllerStatus.StopPending; }
  }

  [Browsable(false)]
  public bool ServicePreferencesMightBeStale
  {
    get { return _servicePreferencesMightBeStale; }
  }

  public BindingList<string> Languages
  {
    get { return _languages; }
  }

  [Browsable(false)]
  public bool UsePool
  {
    get { return _usePool; }
    set
    {
      if (_usePool != value)
      {
        this.RaisePropertyChanging(nameof(UsePool));
        _usePool = value;
        this.RaisePropertyChanged(nameof(UsePool));
      }
    }
  }

  #region Service operations

  public void InstallService()
  {
    ServiceLauncher.InstallService(false);
  }

  /// <summary>
  /// Detaches from ServiceLauncher's static events; called when the dialog closes.
  /// </summary>
  public void UnsubscribeServiceEvents()
  {
    ServiceLauncher.ControllerChanged -= this.OnServiceLauncher_ControllerChanged;
    ServiceLauncher.StatusChanged -= this.OnServiceLauncher_StatusChanged;
  }

  public void SaveSettings()
  {
    var settings = ((MainApplication)LorvirixApplication.Root).Settings;
    var i = _languages.IndexOf(_currentLanguage);

    if (i == 0)
    {
      settings.Language = null;
    }
    else if (i == 1)
    {
      settings.Language = "en-US";
    }
    else if (i == 2)
    {
      settings.Language = "de-DE";
    }

    // A chosen language re-texts the open views at once; the default one takes effect at the next start.
    if (settings.Language != null)
    {
      LocalizationManager.Culture = CultureInfo.GetCultureInfo(settings.Language);
    }

    settings.EventLogTarget = _eventLogTarget;
    settings.EventLogDirectoryPath = _eventLogDirectoryPath;

    settings.Save();

    if (ServiceProjectFilePathHasChanged)
    {
      bool success = false;
      // A separate instance is used for polling, so _serviceProjectFile keeps the value loaded at
      // construction.
      var projectFile = RegistrySettings.LoadMachine();

      ServiceLauncher.SetProjectFilePath(_serviceProjectFilePath, false);

      // The service writes the new path asynchronously; this polls the registry up to 5 times, one
      // second apart, blocking the caller for at most about 5 seconds, and reports
      // ServicePreferencesMightBeStale if the value never matches.
      for (int attempt = 0; attempt < 5 && !success; attempt++)
      {
        // Reloaded on every attempt so that the service's write becomes visible.
        projectFile.Load();

        success = string.Equals(projectFile.ProjectFilePath, _serviceProjectFilePath, StringComparison.OrdinalIgnoreCase);

        if (!success)
        {
          // Windows Service benötigt ein wenig Zeit

          Thread.Sleep(1000);
        }
      }

      // The notification is raised only when the flag ends up true.
      _servicePreferencesMightBeStale = !success;
      if (!success)
      {
        this.RaisePropertyChanged(nameof(ServicePreferencesMightBeStale));
      }
    }
  }

  /// <summary>
  /// Walks up from the stored path to the nearest ancestor that exists. With C:\Logs\A\B where only
  /// C:\Logs exists, the dialog opens at C:\Logs. If no ancestor exists, SelectedPath is left
  /// unset.
  /// </summary>
  public void BrowseEventLogDirectory()
  {
    var dialog = new FolderBrowserDialog();

    dialog.Description = LocalizationManager.Localize("View_Application_SelectEventLogDirectoryPathDescription");
    dialog.ShowNewFolderButton = true;

    var directory = new DirectoryInfo(_eventLogDirectoryPath);

    while (directory != null && !directory.Exists)
    {
      directory = directory.Parent;
    }

    if (directory != null)
    {
      dialog.SelectedPath = directory.FullName;
    }

    if (dialog.ShowDialog() == DialogResult.OK)
    {
      this.EventLogDirectoryPath = dialog.SelectedPath;
    }
    dialog.Dispose();
  }

  public void PickServiceProjectFile()
  {
    // The dialog starts from the current path, or from the suggested one when the current path is
    // null.
    var context = ProjectViewModel.OpenProject(null, _serviceProjectFilePath ?? _suggestedServiceProjectFilePath);

    if (context != null)
    {
      this.ServiceProjectFilePath = context.Project.FilePath;
    }
  }

  public void StartService()
  {
    ServiceLauncher.StartService(false);
  }

  public void StopService()
  {
    ServiceLauncher.StopService(false);
  }

  public void UninstallService()
  {
    ServiceLauncher.UninstallService(false);
    // Reloads the registry snapshot and the displayed path so that both show what the uninstall
    // left behind.
    _serviceProjectFile.Load();
    this.ServiceProjectFilePath = _serviceProjectFile.ProjectFilePath;
  }

  #endregion

  private void OnServiceLauncher_ControllerChanged(object sender, EventArgs e)
  {
    this.RaisePropertyChanged(nameof(IsServiceInstalled));
  }

  /// <summary>
  /// A null status is ignored. A change raises only the one property that matches the new status,
  /// and states such as Paused raise nothing.
  /// </summary>
  private void OnServiceLauncher_StatusChanged(object sender, EventArgs e)
  {
    var serviceStatus = ServiceLauncher.GetStatus();

    if (serviceStatus != null && serviceStatus != _serviceStatus)
    {
      _serviceStatus = serviceStatus.Value;

      if (_serviceStatus == ServiceControllerStatus.Running)
      {
        this.RaisePropertyChanged(nameof(IsServiceStarted));
      }
      else if (_serviceStatus == ServiceControllerStatus.StartPending)
      {
        this.RaisePropertyChanged(nameof(IsServiceStarting));
      }
      else if (_serviceStatus == ServiceControllerStatus.StopPending)
      {
        this.RaisePropertyChanged(nameof(IsServiceStopping));
      }
      else if (_serviceStatus == ServiceControllerStatus.Stopped)
      {
        this.RaisePropertyChanged(nameof(IsServiceStopped));
      }
    }
  }
}
