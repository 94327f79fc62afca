using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Linq;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.Configuration;
using Lorvirix.S7FileLogger;
using Lorvirix.Service;
using Xunit;

namespace S7FileLogger.Tests
{
    /// <summary>
    /// The start: the service life cycle, the switches, and the program run as its own process
    /// (console, service, licence), each run on a machine of its own (a registry of its own).
    /// </summary>
    public class StartTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "s7fl-start-" + Guid.NewGuid().ToString("N"));
        private string error;

        public StartTests()
        {
            Directory.CreateDirectory(dir);
            if (LorvirixApplication.Root == null)
                new MainApplication();
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // --- Lorvirix.Service life cycle ---

        [Fact]
        public void ServiceStartAndStopChangeStateAndRaiseEvents()
        {
            var service = new TestService();
            var events = Record(service);

            Assert.Equal(ServiceState.Created, service.State);
            Assert.True(service.Start());
            Assert.Equal(ServiceState.Started, service.State);
            Assert.False(service.Start());
            Assert.True(service.Stop());
            Assert.Equal(ServiceState.Stopped, service.State);
            Assert.False(service.Stop());

            Assert.Equal(new[] { "Starting", "Started", "Stopping", "Stopped" }, events);
        }

        [Fact]
        public void FailingStartCoreRollsBack()
        {
            var service = new TestService { FailStart = true };
            var events = Record(service);

            Assert.False(service.Start());
            Assert.Equal(ServiceState.Created, service.State);
            Assert.Equal(new[] { "Starting" }, events);

            service.FailStart = false;
            Assert.True(service.Start());
            Assert.Equal(ServiceState.Started, service.State);
        }

        [Fact]
        public void HostOpenAndCloseRaiseTheirEvents()
        {
            var service = new TestService();
            var host = new ProcessServiceHost(service);
            var events = new List<string>();
            var opened = new ManualResetEventSlim();
            host.Opening += (s, e) => events.Add("Opening");
            host.Opened += (s, e) => { events.Add("Opened"); opened.Set(); };
            host.Closing += (s, e) => events.Add("Closing");
            host.Closed += (s, e) => events.Add("Closed");

            // Without a user session Open blocks until Close.
            Thread open = new Thread(host.Open);
            open.Start();
            Assert.True(opened.Wait(10000));
            Assert.Equal(ServiceState.Started, service.State);
            host.Close();
            Assert.True(open.Join(10000));

            Assert.Equal(ServiceState.Stopped, service.State);
            Assert.Equal(new[] { "Opening", "Opened", "Closing", "Closed" }, events);
        }

        // --- switches ---

        [Fact]
        public void SwitchesAreFoundByNameAndAlias()
        {
            Assert.True(Parse("/c").CaptureOne);
            Assert.True(Parse("-capture").CaptureOne);
            Assert.True(Parse("/CaptureOne").CaptureOne);
            Assert.True(Parse("/cl").ConsoleLoggerIsEnabled);
            Assert.True(Parse("/?").ShowHelp);
            Assert.Equal("a.7fl", Parse("/prj=a.7fl").ProjectFilePath);
            Assert.Equal("b.7fl", Parse("/p", "b.7fl").ProjectFilePath);
            Assert.Equal(Verbosity.Console, Parse("/v=console").Verbosity);
            Assert.Equal("CODE-1", Parse("/ApplyLicenseCode=CODE-1").ApplyLicenseCode);
        }

        [Fact]
        public void BareValueIsTheProjectFile()
        {
            Assert.Equal("/srv/plant.7fl", Parse("/srv/plant.7fl", "/c").ProjectFilePath);
        }

        [Fact]
        public void UnsetSwitchesKeepTheirDefaultsAndChooseTheWindow()
        {
            ArgumentsSettings none = Parse();

            Assert.False(none.CaptureOne);
            Assert.Null(none.ProjectFilePath);
            Assert.Equal(Verbosity.None, none.Verbosity);
            Assert.False(none.RunAsService);
            Assert.False(none.HasUnmatchedArguments());
        }

        [Fact]
        public void AnExplicitSwitchChoosesTheConsoleEvenAtItsDefault()
        {
            ArgumentsSettings options = Parse("/c=false");

            Assert.False(options.CaptureOne);
            Assert.True(options.PropertyValues.Single(v => v.Property.Name == "CaptureOne").IsExplicit);
            Assert.False(options.PropertyValues.Single(v => v.Property.Name == "ProjectFilePath").IsExplicit);
            Assert.True(options.HasUnmatchedArguments());
            Assert.True(Parse("/svc").RunAsService);
        }

        [Fact]
        public void ElevatedRelaunchSwitchesSelectTheirSteps()
        {
            ArgumentsSettings configure = Parse(ServiceLauncher.ARG_UAC, ServiceLauncher.ARG_PROJECT,
                ServiceLauncher.ARG_PROJECT_FILE + "\"/srv/a b.7fl\"");
            Assert.True(configure.IsUserAccountControlMode);
            Assert.True(configure.ConfigureService);
            Assert.Equal("/srv/a b.7fl", configure.ServiceProjectFilePath);
            Assert.Null(configure.ProjectFilePath);

            Assert.True(Parse(ServiceLauncher.ARG_UAC, ServiceLauncher.ARG_INSTALL).InstallService);
            Assert.True(Parse(ServiceLauncher.ARG_UAC, ServiceLauncher.ARG_UNINSTALL).UninstallService);
            Assert.True(Parse(ServiceLauncher.ARG_UAC, ServiceLauncher.ARG_START).StartService);
            Assert.True(Parse(ServiceLauncher.ARG_UAC, ServiceLauncher.ARG_STOP).StopService);
        }

        // --- the program run as a process ---

        [Fact]
        public void HelpListsTheUserSwitches()
        {
            string output = Run("/?");

            Assert.Contains("/v=Console", output);
            Assert.Contains("/ApplyLicenseCode=CODE", output);
            Assert.DoesNotContain("/svc.p=", output);
            Assert.Equal(7, Count(output, StartupVerifier.app(-867751460)));
        }

        [Fact]
        public void AMissingProjectPrintsTheNotFoundMessage()
        {
            string output = Run("/p=" + Path.Combine(dir, "missing.7fl"), "/c");

            Assert.Contains(StartupVerifier.app(-867720493), output);
        }

        [Fact]
        public void ServiceSwitchRunsTheServiceAndAccountControlModeRunsNothing()
        {
            Run("/svc");
            Assert.Contains("mono-service", error);
            Assert.Equal(string.Empty, Run(ServiceLauncher.ARG_UAC, "/svc").Trim());
            Assert.DoesNotContain("mono-service", error);
        }

        [Fact]
        public void ConsoleCapturesOneRecordPerChannel()
        {
            string project = CreateProject();

            string output = Run("/p=" + project, "/c", "/cl");

            Assert.Equal(2, Count(output, "Transmission Number: 1"));
            Assert.Equal(2, Count(output, "Speed,DB1.DBW 0,0"));
            Assert.Equal(2, Count(output, "Temp,DB1.DBD 2,0.00"));
            foreach (string name in new[] { "Press", "Oven" })
            {
                string[] lines = File.ReadAllLines(Path.Combine(dir, "out", name + ".csv"));
                Assert.Equal(2, lines.Length);
                Assert.EndsWith(";0;0.00;", lines[1]);
            }
            // The evaluation starts with the first start.
            Assert.Contains("S7FileLogger.FirstStart", File.ReadAllText(LicensingValues()));
        }

        [Fact]
        public void ConsoleRunsOnTheLastDayOfTheEvaluation()
        {
            SeedFirstStart(DateTime.UtcNow.AddDays(-29));

            Run("/p=" + CreateProject(), "/c");

            Assert.True(File.Exists(Path.Combine(dir, "out", "Press.csv")));
        }

        [Fact]
        public void PastTheEvaluationConsoleAndServiceRefuse()
        {
            SeedFirstStart(DateTime.UtcNow.AddDays(-40));
            string project = CreateProject();
            SetServiceProject(project);

            string output = Run("/p=" + project, "/c", "/cl");
            Assert.Equal(StartupVerifier.app(-867751193) + Environment.NewLine + StartupVerifier.app(-867751260), output.Trim());

            using (Process service = StartService())
                Assert.True(service.WaitForExit(30000));
            Assert.Contains(Setup.EXPIRED, EventLogText());
            Assert.False(Directory.Exists(Path.Combine(dir, "out")));
        }

        [Fact]
        public void AnAppliedCodeIsStoredButDoesNotValidate()
        {
            SeedFirstStart(DateTime.UtcNow.AddDays(-40));

            string output = Run("/ApplyLicenseCode=ABCD-1234", "/p=" + CreateProject(), "/c");

            Assert.Contains("ABCD-1234", File.ReadAllText(LicensingValues()));
            Assert.Contains(StartupVerifier.app(-867751193), output);
            Assert.False(Directory.Exists(Path.Combine(dir, "out")));

            Run("/RemoveLicenseCode");
            Assert.DoesNotContain("ABCD-1234", File.ReadAllText(LicensingValues()));
        }

        [Fact]
        public void ServiceLoadsTheMachineProjectReloadsOnChangeAndUnloadsOnStop()
        {
            string project = CreateProject();
            SetServiceProject(project);
            string csv = Path.Combine(dir, "out", "Press.csv");

            using (Process service = StartService())
            {
                Assert.True(WaitFor(() => File.Exists(csv) && File.ReadAllLines(csv).Length > 2));
                Assert.Contains(StartupVerifier.app(-867723131), EventLogText());

                // An edit of the project file (written in place) reloads it.
                File.WriteAllBytes(project, File.ReadAllBytes(project));
                Assert.True(WaitFor(() => EventLogText().Contains(StartupVerifier.app(-867722815))));

                // A new path in the machine settings is picked up by the poll.
                string moved = Path.Combine(dir, "plant2.7fl");
                File.Copy(project, moved);
                SetServiceProject(moved);
                Assert.True(WaitFor(() => EventLogText().Contains(StartupVerifier.app(-867722881))));

                Process.Start("kill", service.Id.ToString()).WaitForExit();
                Assert.True(service.WaitForExit(30000));
            }
            // Each load (start, reload) ends with an unload, the last at the stop.
            string log = EventLogText();
            int loads = Count(log, StartupVerifier.app(-867723131));
            Assert.True(loads >= 2);
            Assert.Equal(loads, Count(log, StartupVerifier.app(-867723205)));
            Assert.Equal(2 * loads, Count(log, StartupVerifier.app(-867723182)));
        }

        [Fact]
        public void ServiceGoesOnThroughAnUnreadableProjectAndLoadsItOnceWritten()
        {
            string project = CreateProject();
            byte[] content = File.ReadAllBytes(project);
            File.Delete(project);
            SetServiceProject(project);
            string loaded = StartupVerifier.app(-867723131);
            string error = "EntryType: 1";
            string csv = Path.Combine(dir, "out", "Press.csv");

            using (Process service = StartService())
            try
            {
                // Started on a missing file that first appears half written: the poll fails to load
                // it, and the change that completes it loads it.
                Assert.True(WaitFor(() => Count(EventLogText(), error) == 1));
                File.WriteAllText(project, "<?xml version=\"1.0\"?><Pro");
                Assert.True(WaitFor(() => Count(EventLogText(), error) >= 2));
                // The watcher is armed just after the failed load's entry, the next poll 2 s later.
                Thread.Sleep(1000);
                Overwrite(project, content);
                Assert.True(WaitFor(() => EventLogText().Contains(StartupVerifier.app(-867722815))));
                // Rows are written once the load is through and the file is watched.
                Assert.True(WaitFor(() => Count(EventLogText(), loaded) == 1 && File.Exists(csv) && File.ReadAllLines(csv).Length > 2));
                // Written in place in two steps: the first change finds the file half written.
                int errors = Count(EventLogText(), error);
                File.WriteAllText(project, "<?xml version=\"1.0\"?><Pro");
                Assert.True(WaitFor(() => Count(EventLogText(), error) > errors));
                Thread.Sleep(500);
                Overwrite(project, content);
                Assert.True(WaitFor(() => Count(EventLogText(), loaded) == 2));

                // A new path in the machine settings to a file that does not load yet.
                string other = Path.Combine(dir, "plant2.7fl");
                File.WriteAllText(other, "no project");
                SetServiceProject(other);
                Thread.Sleep(3000);
                Overwrite(other, content);
                Assert.True(WaitFor(() => Count(EventLogText(), loaded) == 3));

                Assert.False(service.HasExited);
                Process.Start("kill", service.Id.ToString()).WaitForExit();
                Assert.True(service.WaitForExit(30000));
            }
            finally
            {
                if (!service.HasExited)
                    service.Kill();
            }
        }

        [Fact]
        public void ServiceThatCannotStartEnds()
        {
            string project = Path.Combine(dir, "plant.7fl");
            File.WriteAllText(project, "no project");
            SetServiceProject(project);

            using (Process service = StartService())
            {
                bool ended = service.WaitForExit(30000);
                if (!ended)
                    service.Kill();
                Assert.True(ended);
            }
        }

        // --- helpers ---

        private static ArgumentsSettings Parse(params string[] args)
        {
            // ArgumentsSettings parses the process's own command line; the base's parser is given
            // these arguments instead.
            var settings = (ArgumentsSettings)FormatterServices.GetUninitializedObject(typeof(ArgumentsSettings));
            typeof(ArgumentsBase).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string[]) }, null)
                .Invoke(settings, new object[] { args });
            return settings;
        }

        private static List<string> Record(TestService service)
        {
            var events = new List<string>();
            service.Starting += (s, e) => events.Add("Starting");
            service.Started += (s, e) => events.Add("Started");
            service.Stopping += (s, e) => events.Add("Stopping");
            service.Stopped += (s, e) => events.Add("Stopped");
            return events;
        }

        private string CreateProject()
        {
            ProjectConfiguration project = new ProjectConfiguration("Plant");
            foreach (string name in new[] { "Press", "Oven" })
            {
                S7FileLoggerSettings channel = new S7FileLoggerSettings(project, name);
                channel.SetTargetKind(ChannelData.Virtual);
                channel.SetOutputDirectory(Path.Combine(dir, "out"));
                channel.SetFileName(name);
                channel.SetIsEnabled(true);
                channel.GetVariables().Add(TestData.Variable("Speed", VariableType.Int, "DB1.DBW 0"));
                channel.GetVariables().Add(TestData.Variable("Temp", VariableType.Real, "DB1.DBD 2"));
                TriggerConfig cycle = new TriggerConfig("Cycle");
                cycle.Interval = TimeSpan.FromMilliseconds(500);
                channel.GetTriggers().Add(cycle);
                project.Devices.Add(channel);
            }
            string path = Path.Combine(dir, "plant.7fl");
            project.Save(path);
            // A saved file carries the hidden version text; the loader takes 2.0 to 2.1.
            XDocument document = XDocument.Load(path);
            document.Root.Attribute(StartupVerifier.GetString(-867721302)).Value = "2.1";
            document.Save(path);
            return path;
        }

        private string Registry
        {
            get { return Path.Combine(dir, "registry"); }
        }

        private string LicensingValues()
        {
            return Path.Combine(Registry, "LocalMachine", "software", "lorvirix", "licensing", "values.xml");
        }

        private void SeedFirstStart(DateTime firstStart)
        {
            WriteValue(LicensingValues(), "S7FileLogger.FirstStart", firstStart.ToString("o"));
        }

        private void SetServiceProject(string project)
        {
            // The machine settings of RegistrySettings.LoadMachine().
            string key = StartupVerifier.app(-867717465).ToLowerInvariant();
            WriteValue(Path.Combine(Registry, "LocalMachine", key, "values.xml"), StartupVerifier.app(-867717339), project);
        }

        private static void WriteValue(string valuesFile, string name, string value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(valuesFile));
            new XElement("values", new XElement("value", new XAttribute("name", name), new XAttribute("type", "string"), value)).Save(valuesFile);
        }

        private string EventLogText()
        {
            string log = Path.Combine(dir, "eventlog");
            if (!Directory.Exists(log))
                return string.Empty;
            return string.Concat(Directory.GetFiles(log, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText));
        }

        private ProcessStartInfo StartInfo(string fileName, string arguments)
        {
            var info = new ProcessStartInfo(fileName, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.WorkingDirectory = dir;
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Registry;
            info.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(dir, "eventlog");
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return info;
        }

        private static string Exe
        {
            // The test run's own copy (the assemblies may be shadow-copied one by one).
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "S7FileLogger.exe"); }
        }

        private static string Quote(IEnumerable<string> args)
        {
            return string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\""));
        }

        private string Run(params string[] args)
        {
            using (Process process = Process.Start(StartInfo("mono", Quote(new[] { Exe }.Concat(args)))))
            {
                var errorRead = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                error = errorRead.Result;
                Assert.True(process.WaitForExit(60000));
                return output;
            }
        }

        private Process StartService()
        {
            string args = "--no-daemon -l:" + Quote(new[] { Path.Combine(dir, "svc.lock") }) + " " + Quote(new[] { Exe, "/svc" });
            ProcessStartInfo info = StartInfo("mono-service", args);
            info.RedirectStandardOutput = false;
            info.RedirectStandardError = false;
            return Process.Start(info);
        }

        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 300; i++)
            {
                if (condition())
                    return true;
                Thread.Sleep(100);
            }
            return false;
        }

        private static void Overwrite(string path, byte[] content)
        {
            // One write over the start of the file, which is shorter than the content.
            using (FileStream file = new FileStream(path, FileMode.Open))
                file.Write(content, 0, content.Length);
        }

        private static int Count(string text, string part)
        {
            int count = 0;
            for (int index = text.IndexOf(part, StringComparison.Ordinal); index >= 0; index = text.IndexOf(part, index + part.Length, StringComparison.Ordinal))
                count++;
            return count;
        }

        private sealed class TestService : Lorvirix.Service.Service
        {
            public bool FailStart { get; set; }

            protected override bool StartCore()
            {
                if (FailStart)
                    throw new InvalidOperationException("start failed");
                return true;
            }

            protected override bool StopCore()
            {
                return true;
            }
        }
    }
}
