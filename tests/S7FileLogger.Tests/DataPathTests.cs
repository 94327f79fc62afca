using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.ComponentModel;
using Lorvirix.S7FileLogger;
using Xunit;

namespace S7FileLogger.Tests
{
    /// <summary>
    /// The data path: a channel's recorder from BuildRecorder reading the simulated PLC through its
    /// storage reader and triggers, handing rows and device events to its views.
    /// </summary>
    public class DataPathTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "s7fl-data-" + Guid.NewGuid().ToString("N"));
        private readonly List<DeviceMonitor> monitors = new List<DeviceMonitor>();

        public DataPathTests()
        {
            Directory.CreateDirectory(dir);
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            if (LorvirixApplication.Root == null)
                new MainApplication();
        }

        public void Dispose()
        {
            foreach (DeviceMonitor monitor in monitors)
                monitor.Unload();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DirectStorageLogsTheValuesInMemoryToViewsAndCsv()
        {
            S7FileLoggerSettings channel = Channel(1, StorageType.Direct, TestData.Variable("Speed", VariableType.Int, "DB1.DBW 0"), TestData.Variable("Temp", VariableType.Real, "DB1.DBD 2"));
            channel.GetTriggers().Add(Trigger("Cyclic", TriggerType.Interval, null));
            Put(channel, new PlcInt16(PlcAddress.Parse("DB1.DBW 0")) { Value = 12 });
            Put(channel, new PlcReal(PlcAddress.Parse("DB1.DBD 2")) { Value = 21.5f });

            Views views = Start(channel);
            PlcVariableCollection row = views.WaitForRows(1)[0];
            Stop(channel);

            Assert.Equal(new object[] { (short)12, 21.5f }, row.GetValues().ToArray());
            string csv = Directory.GetFiles(dir, "*.csv", SearchOption.AllDirectories).Single();
            Assert.Contains(File.ReadAllLines(csv), line => line.EndsWith(";12;21.50;"));
        }

        [Fact]
        public void StackStorageReadsOneRowPerStackedBlock()
        {
            S7FileLoggerSettings channel = Channel(2, StorageType.Stack, TestData.Variable("Speed", VariableType.Int, "DB1.DBW 0"), TestData.Variable("Temp", VariableType.Real, "DB1.DBD 2"));
            channel.SetStackStorageRecords(3);
            // Each block follows the one before: 6 bytes per block.
            for (int block = 0; block < 3; block++)
            {
                Put(channel, new PlcInt16(PlcAddress.Parse("DB1.DBW " + block * 6)) { Value = (short)(block + 1) });
                Put(channel, new PlcReal(PlcAddress.Parse("DB1.DBD " + (block * 6 + 2))) { Value = block + 0.5f });
            }

            Views views = Observe(channel);
            channel.BuildRecorder().RefreshConnectionState();

            Assert.Equal(new[] { "1 0.5", "2 1.5", "3 2.5" }, views.Rows().Select(r => string.Join(" ", r.GetValues())));
            Assert.Equal("DB1.DBW 12", views.Rows()[2].GetTag(0).Address.ToString());
            Assert.Equal("DB1.DBW 12", views.Rows()[2].GetTag(0).Value.Type.Address.ToString());
        }

        [Fact]
        public void RingStorageReadsTheFilledBlocksAndWritesTheAcknowledgementBack()
        {
            S7FileLoggerSettings channel = Channel(3, StorageType.Ring, TestData.Variable("Speed", VariableType.Int, "DB10.DBW 0"));
            channel.SetRingStorageRecords(4);
            channel.SetRingStorageStartPointerAddress(PlcAddress.Parse("DB11.DBW 0"));
            channel.SetRingStorageEndPointerAddress(PlcAddress.Parse("DB11.DBW 2"));
            channel.SetRingStorageInterval(TimeSpan.FromMilliseconds(50));
            channel.SetUseAcknowledgement(true);
            channel.SetAcknowledgementAddress(PlcAddress.Parse("DB11.DBX 4.0"));
            channel.SetAcknowledgement(AcknowledgementType.SetFlag);
            for (int block = 0; block < 3; block++)
                Put(channel, new PlcInt16(PlcAddress.Parse("DB10.DBW " + block * 2)) { Value = (short)(10 * (block + 1)) });

            Views views = Start(channel);
            Put(channel, new PlcInt16(PlcAddress.Parse("DB11.DBW 2")) { Value = 3 });
            views.WaitForRows(3);
            PlcInt16 readCounter = new PlcInt16(PlcAddress.Parse("DB11.DBW 0"));
            WaitUntil(() => Get(channel, readCounter) == 3);
            // With the counters equal a read finds no new block.
            channel.BuildRecorder().RefreshConnectionState();
            Stop(channel);

            Assert.Equal(new object[] { (short)10, (short)20, (short)30 }, views.Rows().Select(r => r[0]).ToArray());
            Assert.DoesNotContain(views.Events(), e => e.Exception != null);
            Assert.True(Get(channel, new PlcBoolean(PlcAddress.Parse("DB11.DBX 4.0"))));
        }

        [Fact]
        public void ValueChangeTriggerLogsOnlyWhenTheValueChanges()
        {
            S7FileLoggerSettings channel = Channel(4, StorageType.Direct, TestData.Variable("Speed", VariableType.Int, "DB1.DBW 0"));
            channel.GetTriggers().Add(Trigger("Changed", TriggerType.ValueChange, "DB1.DBW 20"));

            Views views = Start(channel);
            views.WaitForRows(1);
            Thread.Sleep(300);
            Assert.Single(views.Rows());

            Put(channel, new PlcInt16(PlcAddress.Parse("DB1.DBW 0")) { Value = 7 });
            Put(channel, new PlcInt16(PlcAddress.Parse("DB1.DBW 20")) { Value = 1 });
            Assert.Equal((short)7, views.WaitForRows(2)[1][0]);
        }

        [Fact]
        public void FlagTriggerLogsWhileTheFlagIsSet()
        {
            S7FileLoggerSettings channel = Channel(5, StorageType.Direct, TestData.Variable("Speed", VariableType.Int, "DB1.DBW 0"));
            channel.GetTriggers().Add(Trigger("Flag", TriggerType.Flag, "M 0.0"));

            Views views = Start(channel);
            Thread.Sleep(300);
            Assert.Empty(views.Rows());

            Put(channel, new PlcBoolean(PlcAddress.Parse("M 0.0")) { Value = true });
            views.WaitForRows(2);
        }

        [Fact]
        public void StartAndStopTriggersGateTheIntervalTrigger()
        {
            S7FileLoggerSettings channel = Channel(6, StorageType.Direct, TestData.Variable("Speed", VariableType.Int, "DB1.DBW 0"));
            TriggerConfig start = Trigger("Start", TriggerType.Flag, "M 0.0");
            TriggerConfig stop = Trigger("Stop", TriggerType.Flag, "M 0.1");
            start.ControlsLogging = stop.ControlsLogging = false;
            TriggerConfig cyclic = Trigger("Cyclic", TriggerType.Interval, null);
            cyclic.StartTriggerId = start.Id;
            cyclic.StopTriggerId = stop.Id;
            channel.GetTriggers().Add(start);
            channel.GetTriggers().Add(stop);
            channel.GetTriggers().Add(cyclic);

            Views views = Start(channel);
            Thread.Sleep(300);
            Assert.Empty(views.Rows());

            Put(channel, new PlcBoolean(PlcAddress.Parse("M 0.0")) { Value = true });
            views.WaitForRows(2);
            Put(channel, new PlcBoolean(PlcAddress.Parse("M 0.0")) { Value = false });
            Put(channel, new PlcBoolean(PlcAddress.Parse("M 0.1")) { Value = true });
            Thread.Sleep(300);
            int count = views.Rows().Length;
            Thread.Sleep(300);
            Assert.Equal(count, views.Rows().Length);
        }

        [Fact]
        public void SettingTheSamePrimaryAgainKeepsItStartingTheRunningTrigger()
        {
            ActionRunner start;
            IntervalTimer cyclic = Chained(8, out start);
            int polls = 0;
            cyclic.AddDeviceUpdated(new EventHandler<ConnectionEventArgs>((s, e) => Interlocked.Increment(ref polls)));
            cyclic.Start();

            cyclic.SetPrimary(start);
            start.Execute();
            WaitUntil(() => polls > 0);
            cyclic.Stop();
        }

        [Fact]
        public void DetachingWhileThePrimaryPollsEnds()
        {
            ActionRunner start;
            IntervalTimer cyclic = Chained(9, out start);
            ManualResetEventSlim polling = new ManualResetEventSlim();
            start.AddDeviceUpdated(new EventHandler<ConnectionEventArgs>((s, e) => { polling.Set(); Thread.Sleep(300); }));
            cyclic.Start();

            Thread poll = new Thread(start.Execute) { IsBackground = true };
            poll.Start();
            polling.Wait();
            Thread detach = new Thread(cyclic.DetachAll) { IsBackground = true };
            detach.Start();
            Assert.True(poll.Join(5000) && detach.Join(5000));
            cyclic.Stop();
        }

        [Fact]
        public void FailedReadBecomesADeviceEventAndLoggingGoesOn()
        {
            S7FileLoggerSettings channel = Channel(7, StorageType.Direct, TestData.Variable("Stamp", VariableType.DateTime, "DB1.DBB 0"));
            channel.GetTriggers().Add(Trigger("Cyclic", TriggerType.Interval, null));
            // 0xFF is no BCD month: the PLC refuses to read it as DATE_AND_TIME.
            Put(channel, new PlcByte(PlcAddress.Parse("DB1.DBB 1")) { Value = 0xFF });

            Views views = Start(channel);
            DeviceEvent failure = views.WaitFor(() => views.Events().FirstOrDefault(e => e.Exception is PlcException));
            Assert.Equal(PlcStatusCode.BadDataType, ((PlcException)failure.Exception).Code);
            Assert.Equal(EventRecordType.Warning, failure.Type);
            Assert.Equal(ConnectionState.Loaded, channel.BuildRecorder().GetState());

            Put(channel, new PlcDateTime(PlcAddress.Parse("DB1.DBB 0")) { Value = new DateTime(2024, 5, 6, 7, 8, 9) });
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), views.WaitForRows(1)[0][0]);
        }

        private S7FileLoggerSettings Channel(int host, StorageType storage, params LoggedVariable[] variables)
        {
            S7FileLoggerSettings channel = new S7FileLoggerSettings(new ProjectConfiguration("Plant"), "Line" + host);
            channel.SetOutputDirectory(dir);
            // Each test has its own simulated PLC (TEST-NET address, never contacted).
            channel.SetIpAddress(IPAddress.Parse("192.0.2." + host));
            channel.SetStorage(storage);
            foreach (LoggedVariable variable in variables)
                channel.GetVariables().Add(variable);
            return channel;
        }

        /// <summary>
        /// A running interval trigger whose primary, a running manager, polls the same connection.
        /// </summary>
        private IntervalTimer Chained(int host, out ActionRunner start)
        {
            PlcDeviceConnection plc = Channel(host, StorageType.Direct).GetDevice().CreateConnection(true);
            start = new ActionRunner("Start");
            IntervalTimer cyclic = new IntervalTimer("Cyclic");
            cyclic.SetInterval(TimeSpan.FromMilliseconds(20));
            foreach (PlcConnectionBase manager in new PlcConnectionBase[] { start, cyclic })
            {
                manager.AddConnection(plc);
                manager.SetAutoStart(true);
            }
            cyclic.SetPrimary(start);
            start.Start();
            return cyclic;
        }

        private static TriggerConfig Trigger(string name, TriggerType kind, string address)
        {
            TriggerConfig trigger = new TriggerConfig(name);
            trigger.TriggerKind = kind;
            trigger.Interval = TimeSpan.FromMilliseconds(50);
            if (address != null)
                trigger.TriggerAddress = PlcAddress.Parse(address);
            trigger.FlagCondition = true;
            return trigger;
        }

        private Views Observe(S7FileLoggerSettings channel)
        {
            Views views = new Views();
            channel.BuildRecorder().GetObservers().Add(views);
            return views;
        }

        private Views Start(S7FileLoggerSettings channel)
        {
            Views views = Observe(channel);
            DeviceMonitor monitor = channel.BuildRecorder();
            monitor.Load();
            monitors.Add(monitor);
            return views;
        }

        private void Stop(S7FileLoggerSettings channel)
        {
            channel.BuildRecorder().Unload();
        }

        private static void Put<T>(S7FileLoggerSettings channel, IPlcValue<T> value)
        {
            using (PlcDeviceConnection plc = channel.GetDevice().CreateConnection(true))
                plc.WriteValue(value);
        }

        private static T Get<T>(S7FileLoggerSettings channel, IPlcValue<T> value)
        {
            using (PlcDeviceConnection plc = channel.GetDevice().CreateConnection(true))
                return value.GetValue(plc);
        }

        private static void WaitUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// A view on the recorder, as the channel's view model is one: keeps what it is handed.
        /// </summary>
        private sealed class Views : IChannelView
        {
            private readonly List<LogRecord> records = new List<LogRecord>();

            public void Write(object items)
            {
                lock (records)
                    records.AddRange((IEnumerable<LogRecord>)items);
            }

            public void Pulse()
            {
            }

            public void DisablePulse()
            {
            }

            public void Close()
            {
            }

            public PlcVariableCollection[] Rows()
            {
                lock (records)
                    return records.OfType<PlcVariableCollection>().ToArray();
            }

            public DeviceEvent[] Events()
            {
                lock (records)
                    return records.OfType<DeviceEvent>().ToArray();
            }

            public PlcVariableCollection[] WaitForRows(int count)
            {
                return WaitFor(() => Rows().Length >= count ? Rows() : null);
            }

            public T WaitFor<T>(Func<T> found) where T : class
            {
                T result = null;
                WaitUntil(() => (result = found()) != null);
                return result;
            }
        }
    }
}
