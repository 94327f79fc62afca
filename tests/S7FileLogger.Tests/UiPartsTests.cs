using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.Globalization;
using Lorvirix.S7FileLogger;
using Lorvirix.Service;
using Microsoft.Win32;
using Xunit;

// The address editor, the view models' rules, the service settings and licence check, and the
// text table.
[Collection("UiParts")]
public class UiPartsTests
{
    private static MainApplication Application()
    {
        // The view models reach the settings through the root application.
        return LorvirixApplication.Root as MainApplication ?? new MainApplication();
    }

    [Fact]
    public void AddressEditorBuildsBackTheAddressItLoaded()
    {
        using (PlcAddressEditor editor = new PlcAddressEditor())
        {
            PlcAddress[] addresses =
            {
                new PlcAddress(PlcOperandType.DataBlock, 5, PlcRawType.Word, 10),
                new PlcAddress(PlcOperandType.DataBlock, 12, PlcRawType.Bit, 3, 6),
                new PlcAddress(PlcOperandType.Flag, PlcRawType.Bit, 3, 4),
                new PlcAddress(PlcOperandType.Output, PlcRawType.DWord, 8),
            };
            foreach (PlcAddress address in addresses)
            {
                editor.SetAddress(address);
                Assert.Equal(address.ToString(), editor.GetAddress().ToString());
            }
        }
    }

    [Fact]
    public void AddressEditorKeepsARestrictedWidth()
    {
        using (PlcAddressEditor editor = new PlcAddressEditor())
        {
            editor.RestrictDataWidth(PlcAddressEditor.DataWidth.Bit);
            editor.SetAddress(new PlcAddress(PlcOperandType.DataBlock, 2, PlcRawType.Word, 6));
            Assert.Equal(new PlcAddress(PlcOperandType.DataBlock, 2, PlcRawType.Bit, 6, 0).ToString(), editor.GetAddress().ToString());

            editor.RestrictDataWidth(null);
            editor.SetAddress(new PlcAddress(PlcOperandType.Input, PlcRawType.Byte, 1));
            Assert.Equal(PlcRawType.Byte, editor.GetAddress().RawType);
        }
    }

    [Fact]
    public void FormatPopupKeepsACancelledEditOffTheResultItGaveBefore()
    {
        using (FormatSettingsPopup popup = new FormatSettingsPopup())
        {
            popup.SetFormatSettings(new DataFormatter());
            DataFormatter stored = popup.GetFormatSettings();
            popup.SetFormatSettings(stored);
            ((System.Windows.Forms.RadioButton)typeof(FormatSettingsPopup).GetField("radioButton_String", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popup)).Checked = true;
            Assert.Equal(FormatType.Binary, stored.FormatType);
        }
    }

    [Fact]
    public void VariableRefusesAnEmptyNameAndAnnouncesItsType()
    {
        VariableViewModel variable = new VariableViewModel("Temperature");
        List<string> changes = new List<string>();
        variable.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

        variable.Type = VariableType.Int;
        Assert.Contains("Type", changes);

        variable.Name = "  ";
        Assert.Equal("Temperature", variable.Name);
        Assert.False(string.IsNullOrEmpty(((IDataErrorInfo)variable)["Name"]));

        variable.Name = "Pressure";
        Assert.Equal("Pressure", variable.Name);
        Assert.True(string.IsNullOrEmpty(((IDataErrorInfo)variable)["Name"]));
    }

    [Fact]
    public void ChannelKeepsToTheEditionsTriggerLimitAndRefusesBadFileNames()
    {
        ProjectViewModel project = new ProjectViewModel("Limits");
        project.AddChannel();
        ChannelViewModel channel = project.Channels[0];

        for (int i = 0; i < 20; i++)
        {
            channel.AddTrigger();
        }
        Assert.Equal(LicenseLimits.GetSampleLimit(), channel.Triggers.Count);
        Assert.False(channel.Triggers.AllowNew);

        string fileName = channel.FileName;
        channel.FileName = "a/b";
        Assert.Equal(fileName, channel.FileName);
        Assert.False(string.IsNullOrEmpty(((IDataErrorInfo)channel)["FileName"]));
    }

    [Fact]
    public void CopyingWithNoChannelAddsNone()
    {
        ProjectViewModel project = new ProjectViewModel("Empty");
        project.CopyChannel();
        Assert.Empty(project.Channels);
    }

    [Fact]
    public void ServiceSettingsSaveAndLoadBackAndShowAMissingService()
    {
        ApplicationSettings settings = Application().Settings;
        string language = settings.Language;
        EventLogTarget target = settings.EventLogTarget;
        string directory = settings.EventLogDirectoryPath;
        CultureInfo culture = LocalizationManager.Culture;
        try
        {
            ServiceSettingsViewModel model = new ServiceSettingsViewModel();
            Assert.False(model.IsServiceInstalled);
            Assert.False(model.IsServiceStarted);

            model.CurrentLanguage = model.Languages[2];
            model.EventLogTarget = EventLogTarget.Application;
            model.EventLogDirectoryPath = "/tmp/s7filelogger-events";
            model.SaveSettings();
            model.UnsubscribeServiceEvents();

            ServiceSettingsViewModel reopened = new ServiceSettingsViewModel();
            Assert.Equal(reopened.Languages[2], reopened.CurrentLanguage);
            Assert.Equal(EventLogTarget.Application, reopened.EventLogTarget);
            Assert.Equal("/tmp/s7filelogger-events", reopened.EventLogDirectoryPath);
            Assert.Equal("de-DE", LocalizationManager.Culture.Name);
            reopened.UnsubscribeServiceEvents();
        }
        finally
        {
            settings.Language = language;
            settings.EventLogTarget = target;
            settings.EventLogDirectoryPath = directory;
            settings.Save();
            LocalizationManager.Culture = culture;
        }
    }

    [Fact]
    public void ServiceSettingsHearNoServiceChangesOnceUnsubscribed()
    {
        Application();
        ServiceSettingsViewModel model = new ServiceSettingsViewModel();
        List<string> changes = new List<string>();
        model.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);
        MethodInfo controllerChanged = typeof(ServiceLauncher).GetMethod("OnControllerChanged", BindingFlags.Static | BindingFlags.NonPublic);

        controllerChanged.Invoke(null, new object[] { EventArgs.Empty });
        Assert.Contains("IsServiceInstalled", changes);

        changes.Clear();
        model.UnsubscribeServiceEvents();
        controllerChanged.Invoke(null, new object[] { EventArgs.Empty });
        Assert.Empty(changes);
    }

    [Fact]
    public void RunningServiceStopsWithItsExpiryEntryWhenTheEvaluationEnds()
    {
        Application();
        // The root application's event log is written to a folder (made on first use).
        if (Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE") == null)
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Path.GetTempPath(), "s7fl-eventlog-" + Guid.NewGuid().ToString("N")));
        string log = Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE").Substring("local:".Length);
        Func<int> expiryEntries = () => Directory.Exists(log)
            ? Directory.GetFiles(log, "*.log", SearchOption.AllDirectories).Count(f => File.ReadAllText(f).Contains(StartupVerifier.app(-867751260)))
            : 0;
        int entriesBefore = expiryEntries();

        ProjectWatchService service = new ProjectWatchService();
        // Started as the service host leaves it (its start needs the host's machine settings).
        typeof(Service).GetField("state", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(service, ServiceState.Started);
        MethodInfo check = typeof(ProjectWatchService).GetMethod("OnCheckLicense", BindingFlags.Instance | BindingFlags.NonPublic);
        WithFirstStartRecord(setFirstStart =>
        {
            setFirstStart(DateTime.UtcNow.AddDays(-29).ToString("o"));
            check.Invoke(service, new object[] { null });
            Assert.Equal(ServiceState.Started, service.State);

            setFirstStart(DateTime.UtcNow.AddDays(-40).ToString("o"));
            check.Invoke(service, new object[] { null });
            Assert.Equal(ServiceState.Stopped, service.State);
            Assert.Equal(entriesBefore + 1, expiryEntries());
        });
    }

    [Fact]
    public void EndedEvaluationStaysEndedWhileSeveralThreadsReadIt()
    {
        Application();
        ILicense license = LorvirixApplication.License;
        string ended = DateTime.UtcNow.AddDays(-40).ToString("o");
        WithFirstStartRecord(setFirstStart =>
        {
            setFirstStart(ended);
            // The writers and the device monitor ask the licence from their own threads.
            int fulfilled = 0;
            DateTime until = DateTime.UtcNow.AddSeconds(2);
            System.Threading.Thread[] readers = Enumerable.Range(0, 4).Select(i => new System.Threading.Thread(() =>
            {
                while (DateTime.UtcNow < until)
                    if (license.IsFulfilled)
                        System.Threading.Interlocked.Increment(ref fulfilled);
            })).ToArray();
            Array.ForEach(readers, r => r.Start());
            Array.ForEach(readers, r => r.Join());

            Assert.Equal(0, fulfilled);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(LicensingKey))
                Assert.Equal(ended, key.GetValue(FirstStartValue));
        });
    }

    private const string LicensingKey = @"SOFTWARE\Lorvirix\Licensing";
    private const string FirstStartValue = "S7FileLogger.FirstStart";

    /// <summary>
    /// Runs a test that sets the first start recorded in the machine registry, and puts the
    /// record back as it was afterwards.
    /// </summary>
    private static void WithFirstStartRecord(Action<Action<string>> test)
    {
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(LicensingKey))
        {
            object saved = key.GetValue(FirstStartValue);
            try
            {
                test(value => key.SetValue(FirstStartValue, value));
            }
            finally
            {
                if (saved == null)
                    key.DeleteValue(FirstStartValue, false);
                else
                    key.SetValue(FirstStartValue, saved);
            }
        }
    }

    [Fact]
    public void TextTableTranslatesIntoBothCulturesAndFallsBack()
    {
        MainApplication application = Application();
        CultureInfo culture = LocalizationManager.Culture;
        typeof(LicensedApplication).GetMethod("BeforeRun", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(application, null);
        try
        {
            string key = StartupVerifier.app(-867761820);
            // Mono counts a culture known only by name as equal to the invariant one, which the
            // test run may start in; a named culture is set first.
            LocalizationManager.Culture = CultureInfo.GetCultureInfo("fr-FR");
            LocalizationManager.Culture = new LocaleTag(StartupVerifier.app(-867761830), key).Culture;
            Assert.Equal(StartupVerifier.app(-867761908), LocalizationManager.Localize(key));

            LocalizationManager.Culture = new LocaleTag(StartupVerifier.app(-867761811), key).Culture;
            Assert.Equal(StartupVerifier.app(-867761892), LocalizationManager.Localize(key));
            // An entry is also found by its default text.
            Assert.Equal(StartupVerifier.app(-867761892), LocalizationManager.Localize(StartupVerifier.app(-867761908), null));

            Assert.Equal("No such text", LocalizationManager.Localize("No such text"));
            LocalizationManager.Culture = CultureInfo.GetCultureInfo("fr-FR");
            Assert.Equal(key, LocalizationManager.Localize(key));
        }
        finally
        {
            LocalizationManager.Culture = culture;
        }
    }
}
