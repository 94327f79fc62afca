using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.ComponentModel;
using Lorvirix.Diagnostics;
using Lorvirix.S7FileLogger;
using Xunit;

namespace S7FileLogger.Tests
{
    /// <summary>
    /// The project file and the file writers: load/save, version check, CSV and event-log output,
    /// file naming and rotation.
    /// </summary>
    public class ModelTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "s7fl-model-" + Guid.NewGuid().ToString("N"));
        private readonly PlcDeviceHost device = new PlcDeviceHost();
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        private readonly CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;

        public ModelTests()
        {
            Directory.CreateDirectory(dir);
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            // The event-log writer reads the licence of the running application.
            if (LorvirixApplication.Root == null)
                new MainApplication();
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SavedProjectLoadsBackWithTheSameSettings()
        {
            ProjectConfiguration project = CreateProject();
            // The header option as the window sets it.
            project.Devices[0].SetOptions(project.Devices[0].GetOptions() | LoggerOptions.DoNotIncludeHeader);
            project.Devices[0].SetDoNotIncludeHeader(true);
            string path = Path.Combine(dir, "plant.7fl");
            project.Save(path);
            SetVersion(path, "2.1");

            ProjectConfiguration loaded = ProjectConfiguration.Load(path);

            Assert.Equal(project.ToXElement().ToString(), loaded.ToXElement().ToString());
            Assert.Equal(project.Devices[0].GetOptions(), loaded.Devices[0].GetOptions());
            Assert.Equal(2, loaded.Devices.Count);
            Assert.True(loaded.Devices[0].GetUseBreakDetection());
            Assert.Equal(3, loaded.Devices[0].GetTriggers().Count);
            Assert.Equal(VariableType.Real, loaded.Devices[0].GetVariables()[1].DataType);
            Assert.Equal(HexadecimalFormat.HexZero4, loaded.Devices[1].GetVariables()[0].Format.HexadecimalFormat);
        }

        [Fact]
        public void ChannelWithoutAFileNameSavesAndLoadsBack()
        {
            ProjectConfiguration project = new ProjectConfiguration("Plant");
            project.Devices.Add(new S7FileLoggerSettings(project, "Line"));
            string path = Path.Combine(dir, "plant.7fl");
            project.Save(path);
            SetVersion(path, "2.1");

            Assert.NotEmpty(ProjectConfiguration.Load(path).Devices[0].GetFileName());
        }

        [Theory]
        [InlineData("2.1", true)]
        [InlineData("1.9", false)]
        [InlineData("2.2", false)]
        public void OnlyFileVersions2_0To2_1Load(string version, bool loads)
        {
            string path = Path.Combine(dir, "version.7fl");
            CreateProject().Save(path);
            SetVersion(path, version);

            if (loads)
                Assert.Equal("Plant", ProjectConfiguration.Load(path).ProjectName);
            else
                Assert.Throws<NotSupportedException>(() => ProjectConfiguration.Load(path));
        }

        [Fact]
        public void ConditionWithOnlyAGreaterOrEqualLimitFiltersTheValue()
        {
            TriggerConfig level = new TriggerConfig("Level");
            level.TriggerKind = TriggerType.Conditional;
            level.TriggerAddress = PlcAddress.Parse("DB2.DBW 0");
            level.LowerInclusive = true;
            level.LowerValue = 5;

            BaseFlagFilter filter = ((ConditionalTrigger)level.CreateTrigger()).GetItems().Single();

            Assert.True(filter.Matches((short)5));
            Assert.False(filter.Matches((short)4));
        }

        [Fact]
        public void ConditionWithBothFlagsOfALimitLoadsBackBoth()
        {
            TriggerConfig level = new TriggerConfig("Level");
            level.TriggerKind = TriggerType.Conditional;
            level.UseUpper = level.UpperInclusive = level.UseLower = level.LowerInclusive = true;

            TriggerConfig loaded = new TriggerConfig(level.ToXElement());

            Assert.True(loaded.UseUpper && loaded.UpperInclusive && loaded.UseLower && loaded.LowerInclusive);
        }

        [Fact]
        public void CsvWriterWritesHeaderAndOneRowPerRecord()
        {
            LoggedVariable speed = TestData.Variable("Speed", VariableType.Int, "DB1.DBW 0");
            LoggedVariable temp = TestData.Variable("Temp", VariableType.Real, "DB1.DBD 2");
            LoggedVariable label = TestData.Variable("Label", VariableType.String, "DB1.DBB 10");
            DelimitedFileLogger csv = Csv("data");
            csv.TimeStamp = TimeStampType.Partitioned;
            csv.DateFormat = "yyyy-MM-dd";
            csv.TimeFormat = "HH:mm:ss";

            Run(csv,
                Row(new[] { speed, temp, label }, (short)12, 21.5f, "it's a;b"),
                Row(new[] { speed, temp, label }, (short)-3, 0.25f, "c"));

            string[] lines = File.ReadAllLines(Path.Combine(dir, "data.csv"));
            Assert.Equal(3, lines.Length);
            Assert.Equal("Date;Time;Speed;Temp;Label;", lines[0]);
            Assert.Matches(@"^\d{4}-\d\d-\d\d;\d\d:\d\d:\d\d;12;21\.50;it s a"";""b;$", lines[1]);
            Assert.EndsWith(";-3;0.25;c;", lines[2]);
        }

        [Fact]
        public void CsvWriterWritesWideValuesInBinaryHexadecimalAndScientificNotation()
        {
            LoggedVariable bits = TestData.Variable("Bits", VariableType.DWord, "DB1.DBD 0");
            bits.Format = new DataFormatter(FormatType.Binary);
            bits.Format.BinaryFormat = BinaryFormat.Bit32;
            LoggedVariable big = TestData.Variable("Big", VariableType.LWord, "DB1.DBB 4");
            big.Format = new DataFormatter(FormatType.Hexadecimal);
            big.Format.HexadecimalFormat = HexadecimalFormat.Hex16;
            LoggedVariable temp = TestData.Variable("Temp", VariableType.Real, "DB1.DBD 12");
            temp.Format = new DataFormatter(FormatType.Decimal);
            temp.Format.DecimalFormat = DecimalFormat.ScienceFloat;
            DelimitedFileLogger csv = Csv("data");

            Run(csv, Row(new[] { bits, big, temp }, 0x80000001u, ulong.MaxValue, 1234.5f));

            Assert.EndsWith(";1000 0000 0000 0000 0000 0000 0000 0001;ffff ffff ffff ffff;1.234500E+003;", File.ReadAllLines(Path.Combine(dir, "data.csv"))[1]);
        }

        [Fact]
        public void CsvWriterAppendsRunsToOneFileBesideAnotherLoggersNumberedFiles()
        {
            LoggedVariable speed = TestData.Variable("Speed", VariableType.Int, "DB1.DBW 0");
            DelimitedFileLogger csv = Csv("log");
            csv.IncludeTimeStamp = false;
            DelimitedFileLogger numbered = Csv("log2");
            numbered.SetOptions(LoggerOptions.None);

            for (short run = 1; run <= 3; run++)
            {
                Run(numbered, Row(new[] { speed }, run));
                Run(csv, Row(new[] { speed }, run));
            }

            Assert.Equal(new[] { "Speed;", "1;", "2;", "3;" }, File.ReadAllLines(Path.Combine(dir, "log.csv")));
            Assert.Equal(new[] { "log.csv", "log2(1).csv", "log2(2).csv", "log2.csv" },
                Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void CsvWriterWithoutAppendingStartsANewNumberedFileEachRun()
        {
            LoggedVariable speed = TestData.Variable("Speed", VariableType.Int, "DB1.DBW 0");
            DelimitedFileLogger csv = Csv("log");
            csv.SetOptions(LoggerOptions.None);

            for (int run = 0; run < 3; run++)
                Run(csv, Row(new[] { speed }, (short)run));

            Assert.Equal(new[] { "log(1).csv", "log(2).csv", "log.csv" },
                Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void CsvWriterInTruncateModeEmptiesTheFileOnlyAtTheStartOfARun()
        {
            LoggedVariable speed = TestData.Variable("Speed", VariableType.Int, "DB1.DBW 0");
            DelimitedFileLogger csv = Csv("log");
            csv.IncludeTimeStamp = false;
            csv.SetMode(FileLoggerMode.Truncate);

            Run(csv, Row(new[] { speed }, (short)1), Row(new[] { speed }, (short)2));
            csv.DisablePulse();
            csv.Write(new LogRecord[] { Row(new[] { speed }, (short)3) });
            csv.Write(new LogRecord[] { Row(new[] { speed }, (short)4) });
            csv.Close();

            Assert.Equal(new[] { "Speed;", "3;", "4;" }, File.ReadAllLines(Path.Combine(dir, "log.csv")));
        }

        [Fact]
        public void ChannelNamesItsFilesFromPresetsAndPlaceholders()
        {
            S7FileLoggerSettings channel = new S7FileLoggerSettings(new ProjectConfiguration("Plant"), "Press");
            channel.SetOutputDirectory(dir);
            channel.SetSubDirectoryName("{soyear}");
            DateTime now = DateTime.Now;

            channel.SetFileName("@CHANNELNAMEWITHDATETIME");
            Assert.Equal(Path.Combine(dir, now.ToString("yyyy"), "Press_" + now.ToString("yyyyMMdd") + ".csv"), channel.GetFilePattern());

            channel.SetFileName("{Name}_{dd}{hh}");
            Assert.Equal("Press_" + now.ToString("ddHH") + ".csv", Path.GetFileName(channel.GetFilePattern()));
        }

        [Fact]
        public void RunningChannelWritesCsvRowsToTheFileItsSettingsName()
        {
            S7FileLoggerSettings channel = new S7FileLoggerSettings(new ProjectConfiguration("Plant"), "Press");
            channel.SetTargetKind(ChannelData.Virtual);
            channel.SetOutputDirectory(dir);
            channel.SetSubDirectoryName("line");
            channel.SetFileName("{Name}");
            channel.GetVariables().Add(TestData.Variable("Speed", VariableType.Int, "DB1.DBW 0"));
            TriggerConfig cycle = new TriggerConfig("Cycle");
            cycle.Interval = TimeSpan.FromMilliseconds(100);
            channel.GetTriggers().Add(cycle);

            DeviceMonitor recorder = channel.BuildRecorder();
            recorder.Load();
            Thread.Sleep(1000);
            recorder.Unload();

            string[] lines = File.ReadAllLines(Path.Combine(dir, "line", "Press.csv"));
            Assert.Equal("TimeStamp;Speed;", lines[0]);
            Assert.True(lines.Length > 2);
            Assert.All(lines.Skip(1), line => Assert.EndsWith(";0;", line));
        }

        [Fact]
        public void EventLogKeepsTheLastLinesUpToItsCap()
        {
            FileLogSink sink = new FileLogSink();
            sink.MaxEntries = 3;
            sink.SetDirectory(dir);
            sink.SetFileBaseName("events");

            Run(sink, Event("warning 1"), Event("warning 2"));
            Run(sink, Event("warning 3"), Event("warning 4"), Event("warning 5"));

            string[] lines = File.ReadAllLines(Path.Combine(dir, "events.log"));
            Assert.Equal(3, lines.Length);
            Assert.EndsWith("Press: warning 3", lines[0]);
            Assert.EndsWith("Press: warning 5", lines[2]);
        }

        [Fact]
        public void EventLogSkipsBatchesWithoutWarningsOrErrors()
        {
            FileLogSink sink = new FileLogSink();
            sink.SetDirectory(dir);
            sink.SetFileBaseName("events");

            Run(sink, new DeviceEvent(device, "Press", "job started", EventRecordType.Information, 0));

            Assert.False(File.Exists(Path.Combine(dir, "events.log")));
        }

        private ProjectConfiguration CreateProject()
        {
            ProjectConfiguration project = new ProjectConfiguration("Plant");

            S7FileLoggerSettings press = new S7FileLoggerSettings(project, "Press");
            press.SetFileName("{Name}_{soyear}");
            press.SetIpAddress(IPAddress.Parse("192.0.2.10"));
            press.SetSlot(2);
            press.SetUseBreakDetection(true);
            press.SetTimeStamp(TimeStampType.Partitioned);
            press.SetLoggerMode(FileLoggerMode.Truncate);
            press.GetVariables().Add(TestData.Variable("Speed", VariableType.Int, "DB1.DBW 0"));
            press.GetVariables().Add(TestData.Variable("Temp", VariableType.Real, "DB1.DBD 2"));
            press.GetVariables().Add(TestData.Variable("Label", VariableType.String, "DB1.DBB 10"));
            LoggedVariable valve = TestData.Variable("Valve", VariableType.Bool, "DB1.DBX 6.1");
            valve.Format.TrueText = "open";
            valve.Format.FalseText = "closed";
            press.GetVariables().Add(valve);
            TriggerConfig cycle = new TriggerConfig("Cycle");
            cycle.Interval = TimeSpan.FromMilliseconds(500);
            press.GetTriggers().Add(cycle);
            TriggerConfig door = new TriggerConfig("Door");
            door.TriggerKind = TriggerType.Flag;
            door.TriggerAddress = PlcAddress.Parse("M0.1");
            press.GetTriggers().Add(door);
            TriggerConfig level = new TriggerConfig("Level");
            level.TriggerKind = TriggerType.Conditional;
            level.TriggerAddress = PlcAddress.Parse("DB2.DBW 0");
            level.LowerInclusive = true;
            level.LowerValue = 5;
            press.GetTriggers().Add(level);
            project.Devices.Add(press);

            S7FileLoggerSettings oven = new S7FileLoggerSettings(project, "Oven");
            oven.SetFileName("@DATETIME");
            oven.SetFormat(FileFormat.Xml);
            oven.SetTargetKind(ChannelData.Virtual);
            LoggedVariable status = TestData.Variable("Status", VariableType.DWord, "DB3.DBD 0");
            status.Format = new DataFormatter(FormatType.Hexadecimal);
            status.Format.HexadecimalFormat = HexadecimalFormat.HexZero4;
            status.Aggregation = VariableAggregation.Maximum;
            oven.GetVariables().Add(status);
            LoggedVariable stamp = TestData.Variable("Stamp", VariableType.DateTime, "DB3.DBB 4");
            stamp.Format.DateTimePattern = "yyyy-MM-dd HH:mm";
            oven.GetVariables().Add(stamp);
            TriggerConfig change = new TriggerConfig("Change");
            change.TriggerKind = TriggerType.ValueChange;
            change.TriggerAddress = PlcAddress.Parse("DB3.DBW 0");
            oven.GetTriggers().Add(change);
            project.Devices.Add(oven);

            return project;
        }

        private static void SetVersion(string path, string version)
        {
            XDocument document = XDocument.Load(path);
            document.Root.Attribute(StartupVerifier.GetString(-867721302)).Value = version;
            document.Save(path);
        }

        private PlcVariableCollection Row(LoggedVariable[] variables, params object[] values)
        {
            return new PlcVariableCollection(device, variables, values);
        }

        private DeviceEvent Event(string message)
        {
            return new DeviceEvent(device, "Press", message, EventRecordType.Warning, 1);
        }

        private DelimitedFileLogger Csv(string name)
        {
            DelimitedFileLogger csv = new DelimitedFileLogger();
            csv.SetDirectory(dir);
            csv.SetFileBaseName(name);
            return csv;
        }

        /// <summary>
        /// One run of a writer as the recorder drives it: start, one batch, stop.
        /// </summary>
        private static void Run(TrackedOperation writer, params LogRecord[] records)
        {
            writer.DisablePulse();
            writer.Write(records);
            writer.Close();
        }
    }
}
