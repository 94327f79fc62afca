internal sealed partial class ConsoleRunner : LicensedApplication {
    /// <summary>
    /// Set by RunProject to the project loaded from the given path.
    /// </summary>
    private ProjectConfiguration project;

    protected override void AfterRun() {
        // After the run the process ends through Exit; ExitCore here calls Environment.Exit with
        // the current exit code.
        base.AfterRun();
        Exit();
    }

    protected override void ExitCore() {
        System.Environment.Exit(System.Environment.ExitCode);
    }

    protected override int RunCore() {
        // Console work happens only outside the basic edition; otherwise nothing runs and the
        // current exit code is returned.
        if (LicenseLimits.IsNotBasicEdition()) {
            ConsoleHelper.AttachConsole();
            try {
                // License expiry is checked before support expiry, and the arguments are processed
                // only when neither has expired.
                if (Lorvirix.LorvirixApplication.License.IsExpired) {
                    System.Console.WriteLine(StartupVerifier.app(-867751193));
                    System.Console.WriteLine(StartupVerifier.app(-867751260));
                } else if (Lorvirix.LorvirixApplication.License.IsSupportExpired) {
                    System.Console.WriteLine(StartupVerifier.app(-867751325));
                    System.Console.WriteLine(StartupVerifier.app(-867751376));
                } else {
                    RunArguments();
                }
            } finally {
                // The console is detached even when processing throws.
                ConsoleHelper.DetachConsole();
            }
        }
        return System.Environment.ExitCode;
    }

    private void RunArguments() {
        System.Console.WriteLine();
        ArgumentsSettings arguments = GetSettings();
        // Help short-circuits everything else: no banner is printed and no project is run.
        if (arguments.ShowHelp) {
            ConsoleHelper.PrintHelp(arguments);
            return;
        }
        if (arguments.Verbosity == Lorvirix.Configuration.Verbosity.Console) {
            ConsoleHelper.PrintBanner();
        }
        string path = arguments.ProjectFilePath;
        // A missing project file only prints a message naming the path; the exit code is not
        // changed here.
        if (System.IO.File.Exists(path)) {
            RunProject(path);
            return;
        }
        System.Console.WriteLine(string.Format(StartupVerifier.app(-867720493), path));
    }

    private void RunProject(string path) {
        ArgumentsSettings arguments = GetSettings();
        project = ProjectConfiguration.Load(path);
        ChannelSettingsList devices = project.Devices;
        // The project runs only if at least one device is enabled; otherwise a single message
        // names the project file.
        if (System.Linq.Enumerable.Any<S7FileLoggerSettings>(devices, ProjectFilterCache.ActiveFilter ?? (ProjectFilterCache.ActiveFilter = ProjectFilterCache.Instance.IsEnabled))) {
            if (arguments.Verbosity != Lorvirix.Configuration.Verbosity.None) {
                System.Console.WriteLine(string.Format(StartupVerifier.app(-867720565), project.FilePath));
            }
            // Each enabled device's recorder gets its observer list topped up: a time stamp writer
            // when console logging is on, and a verbosity reporter, each added only if no observer
            // of that type is already present.
            foreach (S7FileLoggerSettings settings in project.Devices) {
                try {
                    if (settings.GetIsEnabled()) {
                        ObserverList observers = settings.BuildRecorder().GetObservers();
                        if (GetSettings().ConsoleLoggerIsEnabled && !System.Linq.Enumerable.Any(System.Linq.Enumerable.OfType<TimeStampReportWriter>(observers))) {
                            observers.Add(new TimeStampReportWriter());
                        }
                        if (!System.Linq.Enumerable.Any(System.Linq.Enumerable.OfType<ConsoleVerbosityReporter>(observers))) {
                            observers.Add(new ConsoleVerbosityReporter());
                        }
                        if (arguments.CaptureOne) {
                            // With the capture-one switch, the recorder's connection state is
                            // refreshed once.
                            settings.BuildRecorder().RefreshConnectionState();
                        }
                        if (arguments.Verbosity != Lorvirix.Configuration.Verbosity.None) {
                            System.Console.WriteLine(string.Format(StartupVerifier.app(-867720513), settings.GetLogName()));
                        }
                    }
                } catch (System.Exception exception) {
                    // A failure on one device prints its log name and the exception message, and
                    // the loop moves on to the next device.
                    System.Console.WriteLine(string.Format(StartupVerifier.app(-867720618), settings.GetLogName()) + System.Environment.NewLine + exception.Message);
                }
            }
            if (arguments.Verbosity != Lorvirix.Configuration.Verbosity.None) {
                System.Console.WriteLine(string.Format(StartupVerifier.app(-867720698), project.FilePath));
            }
        } else {
            System.Console.WriteLine(string.Format(StartupVerifier.app(-867720646), project.FilePath));
        }
    }

    [System.Serializable]
    private sealed partial class ProjectFilterCache {
        public static System.Func<S7FileLoggerSettings, bool> ActiveFilter;
        public static readonly ProjectFilterCache Instance = new ProjectFilterCache();

        // The devices that run: the enabled ones.
        internal bool IsEnabled(S7FileLoggerSettings settings) {
            return settings.GetIsEnabled();
        }
    }
}
