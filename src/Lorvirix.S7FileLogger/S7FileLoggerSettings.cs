/*
 * Holds the settings of one PLC file-logging job and keeps three writer objects (an event log
 * sink, a CSV writer and an XML writer) in step with them. SetDefaults builds the device host and
 * the three writers first. The XML constructor then loads a saved element, mostly through the
 * public setters, so loaded and edited values reach the writers the same way. Most file-related
 * setters pass the new value to all three writers, and the device setters push address, rack and
 * slot into the host's endpoint. BuildRecorder wires the writers into a cached DeviceMonitor and
 * refills its connections and records, and ToXElement writes everything back under the attribute
 * names Initialize reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.Diagnostics;
using Lorvirix.S7FileLogger;

internal sealed partial class S7FileLoggerSettings : IdentifiedElement
{
    private PlcAddress mAcknowledgementAddress;
    private AcknowledgementType mAcknowledgement;
    private IPAddress mIpAddress;
    private bool mIsEnabled;
    private int mBreakDetectionTimeout;
    private int mConnectTimeout;
    /// <summary>
    /// CSV writer; its AutoStart is true only while the format is Csv, and its directory,
    /// subdirectory and base name are reused for the event log unless the application settings
    /// route the event log elsewhere.
    /// </summary>
    private DelimitedFileLogger mDelimitedLogger;
    private string mDateFormat;
    private string mDateTimeFormat;
    /// <summary>
    /// Holds both a SimaticDevice and a VirtualDevice; SetTargetKind picks the active one, and its
    /// EndPoint is the IPDeviceEndPoint that SetIpAddress, SetRack and SetSlot cast to and update.
    /// </summary>
    private PlcDeviceHost mDevice;
    private DeviceType mDeviceKind;
    private string mOutputDirectory;
    private bool mDoNotIncludeHeader;
    /// <summary>
    /// Event log writer; it observes the monitor like the two file writers, but SetFormat never
    /// changes it, and BuildRecorder caps it with mEventLogRecordLimit.
    /// </summary>
    private FileLogSink mLogSink;
    private int mEventLogRecordLimit;
    private FileFormat mFormat;
    /// <summary>
    /// Stays null until SetFileName runs; ToXElement then falls back to the CSV writer's base name.
    /// </summary>
    private string mFileName;
    private bool mIncludeTimeStamp;
    private PlcAddress mLifeCounterAddress;
    private TimeSpan mLifeCounterInterval;
    private FileLoggerMode mLoggerMode;
    /// <summary>
    /// Only the AppendToFile bit of this field is saved, as HistoryEnabled; the other bits are
    /// rebuilt on load from the header choice.
    /// </summary>
    private LoggerOptions mOptions;
    private bool mLogRecurringEvents;
    private string mLogName;
    private ChannelData mTargetKind;
    /// <summary>
    /// Cached by BuildRecorder and replaced only when null or disposed, so repeated calls reuse the
    /// same monitor and its observer list.
    /// </summary>
    private DeviceMonitor mMonitor;
    private ProjectConfiguration mProject;
    private int mRack;
    private int mReceiveTimeout;
    private PlcAddress mRingStorageEndPointerAddress;
    private TimeSpan mRingStorageInterval;
    private int mRingStorageManualRecordByteOffset;
    private int mRingStorageRecords;
    private PlcAddress mRingStorageStartPointerAddress;
    private int mSlot;
    private int mStackStorageManualRecordByteOffset;
    private int mStackStorageRecords;
    private StorageType mStorage;
    private string mSubDirectoryName;
    private string mTimeFormat;
    private TimeStampType mTimeStamp;
    private int mTransmitTimeout;
    /// <summary>
    /// TriggerConfig items; BuildRecorder turns them into connections keyed by each trigger's Id.
    /// </summary>
    private IdentifiedCollection mTriggers;
    private ChannelType mChannel;
    private bool mUseAcknowledgement;
    private bool mUseBreakDetection;
    private bool mUseLifeCounter;
    private bool mUseRingStorageManualRecordByteOffset;
    private bool mUseStackStorageManualRecordByteOffset;
    /// <summary>
    /// LoggedVariable items in load or insertion order; BuildRecorder copies at most the license
    /// row limit of them, counted from the start, into the monitor.
    /// </summary>
    private ItemByIdCollection mMappings;
    private XmlFileLogger mXmlLogger;

    /// <summary>
    /// Builds a new job from defaults alone; mainId becomes the log name, the Name placeholder of
    /// every writer and later the saved MainId.
    /// </summary>
    public S7FileLoggerSettings(ProjectConfiguration project, string mainId)
    {
        this.SetDefaults(project, mainId);
    }

    /// <summary>
    /// The base class receives the element first, then Initialize lays the saved values over the
    /// defaults.
    /// </summary>
    internal S7FileLoggerSettings(ProjectConfiguration project, XElement element)
        : base(element)
    {
        this.Initialize(project, element);
    }

    public PlcAddress GetAcknowledgementAddress()
    {
        return this.mAcknowledgementAddress;
    }

    public void SetAcknowledgementAddress(PlcAddress value)
    {
        this.mAcknowledgementAddress = value;
    }

    public AcknowledgementType GetAcknowledgement()
    {
        return this.mAcknowledgement;
    }

    public void SetAcknowledgement(AcknowledgementType value)
    {
        this.mAcknowledgement = value;
    }

    public IPAddress GetIpAddress()
    {
        return this.mIpAddress;
    }

    public void SetIpAddress(IPAddress value)
    {
        Guard.DenyNull(value, "value", false);
        this.mIpAddress = value;
        // The address is also copied into the host's endpoint, so the device connection uses it
        // and not only the field.
        IPDeviceEndPoint endPoint = (IPDeviceEndPoint)this.mDevice.EndPoint;
        endPoint.Address = this.mIpAddress;
    }

    public bool GetIsEnabled()
    {
        return this.mIsEnabled;
    }

    /// <summary>
    /// Saved as the UseTag attribute; within this class only ToXElement and Initialize touch it.
    /// </summary>
    public void SetIsEnabled(bool value)
    {
        this.mIsEnabled = value;
    }

    public int GetBreakDetectionTimeout()
    {
        return this.mBreakDetectionTimeout;
    }

    public void SetBreakDetectionTimeout(int value)
    {
        // Accepts 0 through Int32.MaxValue; the connect, receive and transmit timeout setters use
        // the same range, so a negative value is rejected.
        Guard.DenyOutOfRange(value, "value", 0, Int32.MaxValue);
        this.mBreakDetectionTimeout = value;
    }

    public int GetConnectTimeout()
    {
        return this.mConnectTimeout;
    }

    public void SetConnectTimeout(int value)
    {
        Guard.DenyOutOfRange(value, "value", 0, Int32.MaxValue);
        this.mConnectTimeout = value;
    }

    public string GetDateFormat()
    {
        return this.mDateFormat;
    }

    public void SetDateFormat(string value)
    {
        // The writers are updated only when the string actually changes; the date-time, time, file
        // name, header and time stamp setters use the same equality guard.
        if (this.mDateFormat != value)
        {
            this.mDateFormat = value;
            this.mLogSink.DateFormat = this.mDateFormat;
            this.mDelimitedLogger.DateFormat = this.mDateFormat;
            this.mXmlLogger.DateFormat = this.mDateFormat;
        }
    }

    public string GetDateTimeFormat()
    {
        return this.mDateTimeFormat;
    }

    public void SetDateTimeFormat(string value)
    {
        if (this.mDateTimeFormat != value)
        {
            this.mDateTimeFormat = value;
            this.mLogSink.DateTimeFormat = this.mDateTimeFormat;
            this.mDelimitedLogger.DateTimeFormat = this.mDateTimeFormat;
            this.mXmlLogger.DateTimeFormat = this.mDateTimeFormat;
        }
    }

    /// <summary>
    /// Returns the host itself, typed as IPlcDevice; which device is active inside it depends on
    /// SetTargetKind.
    /// </summary>
    public IPlcDevice GetDevice()
    {
        return this.mDevice;
    }

    public DeviceType GetDeviceKind()
    {
        return this.mDeviceKind;
    }

    public void SetDeviceKind(DeviceType value)
    {
        EnumExtensions.EnsureDefined(value, "value");

        this.mDeviceKind = value;
        // The cast gives null when the active device is not a SimaticDevice, for example after
        // SetTargetKind chose Virtual; then only the field changes.
        SimaticDevice device = this.mDevice.GetActiveDevice() as SimaticDevice;

        if (device != null)
        {
            // Maps the job's device kind onto the Simatic type: S7300_400_1500 becomes S71500, and
            // any defined kind other than the three tested here becomes Logo.
            if (this.mDeviceKind == DeviceType.S7200)
            {
                device.Type = SimaticDeviceType.S7200;
            }
            else if (this.mDeviceKind == DeviceType.S7300_400_1500)
            {
                device.Type = SimaticDeviceType.S71500;
            }
            else if (this.mDeviceKind == DeviceType.S71200)
            {
                device.Type = SimaticDeviceType.S71200;
            }
            else
            {
                device.Type = SimaticDeviceType.Logo;
            }

            // After the type change, the endpoint's rack and slot are copied back into the fields
            // unless the endpoint reports them as custom, so the fields follow what the endpoint
            // now holds.
            IPDeviceEndPoint endPoint = (IPDeviceEndPoint)this.mDevice.GetActiveDevice().EndPoint;

            if (!endPoint.IsCustomRack)
            {
                this.mRack = endPoint.Rack;
            }

            if (!endPoint.IsCustomSlot)
            {
                this.mSlot = endPoint.Slot;
            }
        }
    }

    public string GetOutputDirectory()
    {
        return this.mOutputDirectory;
    }

    public void SetOutputDirectory(string value)
    {
        // The trimmed value is stored and given to all three writers; BuildRecorder may later
        // point the event log sink at a different directory.
        this.mOutputDirectory = StringHelper.TrimToEmpty(value);
        this.mLogSink.SetDirectory(this.mOutputDirectory);
        this.mDelimitedLogger.SetDirectory(this.mOutputDirectory);
        this.mXmlLogger.SetDirectory(this.mOutputDirectory);
    }

    public int GetEventLogRecordLimit()
    {
        return this.mEventLogRecordLimit;
    }

    public void SetEventLogRecordLimit(int value)
    {
        // There is no range check; BuildRecorder copies this value into the event log sink's
        // MaxEntries every time it runs.
        this.mEventLogRecordLimit = value;
    }

    public FileFormat GetFormat()
    {
        return this.mFormat;
    }

    public void SetFormat(FileFormat value)
    {
        EnumExtensions.EnsureDefined(value, "value");
        this.mFormat = value;
        // For Csv or Xml exactly one of the two file writers auto-starts; for any other defined
        // format neither does. The event log sink is not touched.
        this.mDelimitedLogger.AutoStart = this.mFormat == FileFormat.Csv;
        this.mXmlLogger.AutoStart = this.mFormat == FileFormat.Xml;
    }

    public string GetFileName()
    {
        return this.mFileName;
    }

    public void SetFileName(string value)
    {
        // Null or empty names are rejected before trimming; the trimmed name becomes the base file
        // name of every writer.
        Guard.DenyNullOrEmpty(value, "value");
        value = value.Trim();
        if (this.mFileName != value)
        {
            this.mFileName = value;
            this.mLogSink.SetFileBaseName(this.mFileName);
            this.mDelimitedLogger.SetFileBaseName(this.mFileName);
            this.mXmlLogger.SetFileBaseName(this.mFileName);
        }
    }

    public bool GetDoNotIncludeHeader()
    {
        return this.mDoNotIncludeHeader;
    }

    public void SetDoNotIncludeHeader(bool value)
    {
        if (this.mDoNotIncludeHeader != value)
        {
            this.mDoNotIncludeHeader = value;
            this.mLogSink.DoNotIncludeHeader = this.mDoNotIncludeHeader;
            this.mDelimitedLogger.DoNotIncludeHeader = this.mDoNotIncludeHeader;
            this.mXmlLogger.DoNotIncludeHeader = this.mDoNotIncludeHeader;
        }
    }

    public bool GetIncludeTimeStamp()
    {
        return this.mIncludeTimeStamp;
    }

    public void SetIncludeTimeStamp(bool value)
    {
        if (this.mIncludeTimeStamp != value)
        {
            this.mIncludeTimeStamp = value;
            this.mLogSink.IncludeTimeStamp = this.mIncludeTimeStamp;
            this.mDelimitedLogger.IncludeTimeStamp = this.mIncludeTimeStamp;
            this.mXmlLogger.IncludeTimeStamp = this.mIncludeTimeStamp;
        }
    }

    public PlcAddress GetLifeCounterAddress()
    {
        return this.mLifeCounterAddress;
    }

    public void SetLifeCounterAddress(PlcAddress value)
    {
        this.mLifeCounterAddress = value;
    }

    public TimeSpan GetLifeCounterInterval()
    {
        return this.mLifeCounterInterval;
    }

    public void SetLifeCounterInterval(TimeSpan value)
    {
        this.mLifeCounterInterval = value;
    }

    public FileLoggerMode GetLoggerMode()
    {
        return this.mLoggerMode;
    }

    public void SetLoggerMode(FileLoggerMode value)
    {
        EnumExtensions.EnsureDefined(value, "value");
        this.mLoggerMode = value;
        // The validated mode goes to all three writers with no change check.
        this.mLogSink.SetMode(this.mLoggerMode);
        this.mDelimitedLogger.SetMode(this.mLoggerMode);
        this.mXmlLogger.SetMode(this.mLoggerMode);
    }

    public LoggerOptions GetOptions()
    {
        return this.mOptions;
    }

    public void SetOptions(LoggerOptions value)
    {
        // Replaces the whole flag set on all three writers; to change one bit, combine with
        // GetOptions first, as Initialize does.
        this.mOptions = value;
        this.mLogSink.SetOptions(this.mOptions);
        this.mDelimitedLogger.SetOptions(this.mOptions);
        this.mXmlLogger.SetOptions(this.mOptions);
    }

    public bool GetLogRecurringEvents()
    {
        return this.mLogRecurringEvents;
    }

    /// <summary>
    /// Forwarded to all three writers with no change check and saved as the ReplaceFile attribute.
    /// </summary>
    public void SetLogRecurringEvents(bool value)
    {
        this.mLogRecurringEvents = value;
        this.mLogSink.LogRecurringEvents = this.mLogRecurringEvents;
        this.mDelimitedLogger.LogRecurringEvents = this.mLogRecurringEvents;
        this.mXmlLogger.LogRecurringEvents = this.mLogRecurringEvents;
    }

    public string GetLogName()
    {
        return this.mLogName;
    }

    public void SetLogName(string value)
    {
        Guard.DenyNullOrEmpty(value, "value");
        this.mLogName = value.Trim();
        // The indexer relies on the Name entry that SetDefaults added to each writer's
        // placeholders.
        this.mLogSink.GetPlaceholders()["Name"].Value = this.mLogName;
        this.mDelimitedLogger.GetPlaceholders()["Name"].Value = this.mLogName;
        this.mXmlLogger.GetPlaceholders()["Name"].Value = this.mLogName;
    }

    public ChannelData GetTargetKind()
    {
        return this.mTargetKind;
    }

    public void SetTargetKind(ChannelData value)
    {
        EnumExtensions.EnsureDefined(value, "value");
        this.mTargetKind = value;

        // Siemens and Virtual each activate the matching device in the host; any other defined
        // value changes only the field and leaves the active device as it was.
        if (this.mTargetKind == ChannelData.Siemens)
        {
            this.mDevice.ActivateDevice<SimaticDevice>();
            return;
        }

        if (this.mTargetKind == ChannelData.Virtual)
        {
            this.mDevice.ActivateDevice<VirtualDevice>();
        }
    }

    public DeviceMonitor BuildRecorder()
    {
        // A new monitor gets the event log sink and both file writers as observers; a reused
        // monitor keeps its existing list, so they are not added twice.
        if (this.mMonitor == null || this.mMonitor.GetState() == ConnectionState.Disposed)
        {
            this.mMonitor = new DeviceMonitor(this);
            ObserverList observers = this.mMonitor.GetObservers();
            observers.Add(this.mLogSink);
            observers.Add(this.mDelimitedLogger);
            observers.Add(this.mXmlLogger);
        }

        // The event log limit is applied again on every call, even when the monitor is running.
        this.mLogSink.MaxEntries = this.mEventLogRecordLimit;
        MainApplication application = LorvirixApplication.Root as MainApplication;

        // If the application settings send the event log to the application, the sink writes under
        // that directory, in a subdirectory named after the project, using the log name as its
        // base name. Otherwise it copies the CSV writer's location and base name, whatever the
        // file format is.
        if (application != null && application.Settings.EventLogTarget == EventLogTarget.Application)
        {
            this.mLogSink.SetDirectory(application.Settings.EventLogDirectoryPath);
            this.mLogSink.SetSubDirectory(this.mProject.ProjectName);
            this.mLogSink.SetFileBaseName(this.mLogName);
        }
        else
        {
            this.mLogSink.SetDirectory(this.mDelimitedLogger.GetDirectory());
            this.mLogSink.SetSubDirectory(this.mDelimitedLogger.GetSubDirectory());
            this.mLogSink.SetFileBaseName(this.mDelimitedLogger.GetFileBaseName());
        }

        // Options, connections and records are rebuilt only while the monitor is not running; a
        // running monitor keeps what it already has.
        if (this.mMonitor.GetState() != ConnectionState.Running)
        {
            // If any trigger both auto-starts and controls logging, every file logger observer
            // switches to trigger-only logging; if no trigger does, each switches to change and
            // interval logging with OnTrigger cleared.
            bool triggered = this.mTriggers.Any(IsTriggerActive);

            foreach (IChannelView view in this.mMonitor.GetObservers())
            {
                // Observers that are not FileLoggerBase are skipped, so only file writers get
                // their flags changed.
                FileLoggerBase logger = view as FileLoggerBase;

                if (logger == null)
                {
                    continue;
                }

                if (triggered)
                {
                    // Each change is a separate SetOptions call that reads the logger's current
                    // flags back, and it acts on the logger itself, so mOptions keeps its value.
                    logger.SetOptions(logger.GetOptions() & ~LoggerOptions.OnChange);
                    logger.SetOptions(logger.GetOptions() | LoggerOptions.OnTrigger);
                    logger.SetOptions(logger.GetOptions() & ~LoggerOptions.OnInterval);
                }
                else
                {
                    logger.SetOptions(logger.GetOptions() | LoggerOptions.OnChange);
                    logger.SetOptions(logger.GetOptions() & ~LoggerOptions.OnTrigger);
                    logger.SetOptions(logger.GetOptions() | LoggerOptions.OnInterval);
                }
            }

            // The entry list is cleared and refilled with newly created trigger connections, so
            // connections from an earlier build are dropped from it.
            ChannelList channels = this.mMonitor.GetEntries();
            channels.Clear();

            foreach (PlcConnectionBase connection in this.CreateConnections())
            {
                channels.Add(connection);
            }

            ItemByIdCollection records = this.mMonitor.Records;
            records.Clear();

            // For example, 30 mappings with a row limit of 10 give count 10, so only indexes 0 to
            // 9 reach the monitor; 5 mappings with the same limit copy all 5.
            int count = this.mMappings.Count > LicenseLimits.GetRowLimit() ? LicenseLimits.GetRowLimit() : this.mMappings.Count;

            for (int index = 0; index < count; index++)
            {
                records.Add(this.mMappings[index]);
            }
        }

        return this.mMonitor;
    }

    public string GetPathPattern()
    {
        // Returns the resolved directory of the writer that matches the format, or null for any
        // format other than Csv or Xml.
        if (this.mFormat == FileFormat.Csv)
        {
            return this.mDelimitedLogger.ResolveDirectory();
        }

        if (this.mFormat == FileFormat.Xml)
        {
            return this.mXmlLogger.ResolveDirectory();
        }

        return null;
    }

    public string GetFilePattern()
    {
        // Same choice as GetPathPattern, but returns the writer's full resolved file path.
        if (this.mFormat == FileFormat.Csv)
        {
            return this.mDelimitedLogger.ResolveFullPath();
        }

        if (this.mFormat == FileFormat.Xml)
        {
            return this.mXmlLogger.ResolveFullPath();
        }

        return null;
    }

    public ProjectConfiguration GetProject()
    {
        return this.mProject;
    }

    public int GetRack()
    {
        return this.mRack;
    }

    public void SetRack(int value)
    {
        // Rack and slot are limited to 0 through UInt16.MaxValue (65535) and written through to
        // the host's endpoint.
        Guard.DenyOutOfRange(value, "value", 0, UInt16.MaxValue);
        this.mRack = value;
        IPDeviceEndPoint endPoint = (IPDeviceEndPoint)this.mDevice.EndPoint;
        endPoint.Rack = this.mRack;
    }

    public int GetReceiveTimeout()
    {
        return this.mReceiveTimeout;
    }

    public void SetReceiveTimeout(int value)
    {
        Guard.DenyOutOfRange(value, "value", 0, Int32.MaxValue);
        this.mReceiveTimeout = value;
    }

    public PlcAddress GetRingStorageEndPointerAddress()
    {
        return this.mRingStorageEndPointerAddress;
    }

    public void SetRingStorageEndPointerAddress(PlcAddress value)
    {
        this.mRingStorageEndPointerAddress = value;
    }

    public TimeSpan GetRingStorageInterval()
    {
        return this.mRingStorageInterval;
    }

    public void SetRingStorageInterval(TimeSpan value)
    {
        // There is no range check; ToXElement saves the interval in milliseconds as
        // FileErrorHandlingTriggerTimeout.
        this.mRingStorageInterval = value;
    }

    public int GetRingStorageManualRecordByteOffset()
    {
        return this.mRingStorageManualRecordByteOffset;
    }

    public void SetRingStorageManualRecordByteOffset(int value)
    {
        Guard.DenyOutOfRange(value, "value", 0, Int32.MaxValue);
        this.mRingStorageManualRecordByteOffset = value;
    }

    public int GetRingStorageRecords()
    {
        return this.mRingStorageRecords;
    }

    public void SetRingStorageRecords(int value)
    {
        // The smallest record count accepted is 1, the same as for the stack area.
        Guard.DenyOutOfRange(value, "value", 1, Int32.MaxValue);
        this.mRingStorageRecords = value;
    }

    public PlcAddress GetRingStorageStartPointerAddress()
    {
        return this.mRingStorageStartPointerAddress;
    }

    public void SetRingStorageStartPointerAddress(PlcAddress value)
    {
        this.mRingStorageStartPointerAddress = value;
    }

    public int GetSlot()
    {
        return this.mSlot;
    }

    public void SetSlot(int value)
    {
        Guard.DenyOutOfRange(value, "value", 0, UInt16.MaxValue);
        this.mSlot = value;
        IPDeviceEndPoint endPoint = (IPDeviceEndPoint)this.mDevice.EndPoint;
        endPoint.Slot = this.mSlot;
    }

    public int GetStackStorageManualRecordByteOffset()
    {
        return this.mStackStorageManualRecordByteOffset;
    }

    public void SetStackStorageManualRecordByteOffset(int value)
    {
        // The offset must be 0 or more; the ring area's offset has the same range.
        Guard.DenyOutOfRange(value, "value", 0, Int32.MaxValue);
        this.mStackStorageManualRecordByteOffset = value;
    }

    public int GetStackStorageRecords()
    {
        return this.mStackStorageRecords;
    }

    public void SetStackStorageRecords(int value)
    {
        Guard.DenyOutOfRange(value, "value", 1, Int32.MaxValue);
        this.mStackStorageRecords = value;
    }

    public StorageType GetStorage()
    {
        return this.mStorage;
    }

    public void SetStorage(StorageType value)
    {
        this.mStorage = value;
    }

    public string GetSubDirectoryName()
    {
        return this.mSubDirectoryName;
    }

    public void SetSubDirectoryName(string value)
    {
        // Blank input is stored as null, and ToXElement then writes an empty Office attribute.
        this.mSubDirectoryName = StringHelper.TrimToNull(value);
        this.mLogSink.SetSubDirectory(this.mSubDirectoryName);
        this.mDelimitedLogger.SetSubDirectory(this.mSubDirectoryName);
        this.mXmlLogger.SetSubDirectory(this.mSubDirectoryName);
    }

    public string GetTimeFormat()
    {
        return this.mTimeFormat;
    }

    public void SetTimeFormat(string value)
    {
        if (this.mTimeFormat != value)
        {
            this.mTimeFormat = value;
            this.mLogSink.TimeFormat = this.mTimeFormat;
            this.mDelimitedLogger.TimeFormat = this.mTimeFormat;
            this.mXmlLogger.TimeFormat = this.mTimeFormat;
        }
    }

    public TimeStampType GetTimeStamp()
    {
        return this.mTimeStamp;
    }

    public void SetTimeStamp(TimeStampType value)
    {
        if (this.mTimeStamp != value)
        {
            this.mTimeStamp = value;
            this.mLogSink.TimeStamp = this.mTimeStamp;
            this.mDelimitedLogger.TimeStamp = this.mTimeStamp;
            this.mXmlLogger.TimeStamp = this.mTimeStamp;
        }
    }

    public int GetTransmitTimeout()
    {
        return this.mTransmitTimeout;
    }

    public void SetTransmitTimeout(int value)
    {
        Guard.DenyOutOfRange(value, "value", 0, Int32.MaxValue);
        this.mTransmitTimeout = value;
    }

    /// <summary>
    /// Returns the live collection, so items added through it are used by the next BuildRecorder
    /// and ToXElement.
    /// </summary>
    public IdentifiedCollection GetTriggers()
    {
        return this.mTriggers;
    }

    public ChannelType GetChannel()
    {
        return this.mChannel;
    }

    public void SetChannel(ChannelType value)
    {
        EnumExtensions.EnsureDefined(value, "value");
        this.mChannel = value;
    }

    public bool GetUseAcknowledgement()
    {
        return this.mUseAcknowledgement;
    }

    /// <summary>
    /// Saved as the UseRelayEnabled attribute of StoreType.
    /// </summary>
    public void SetUseAcknowledgement(bool value)
    {
        this.mUseAcknowledgement = value;
    }

    public bool GetUseBreakDetection()
    {
        return this.mUseBreakDetection;
    }

    public void SetUseBreakDetection(bool value)
    {
        this.mUseBreakDetection = value;
    }

    public bool GetUseLifeCounter()
    {
        return this.mUseLifeCounter;
    }

    public void SetUseLifeCounter(bool value)
    {
        this.mUseLifeCounter = value;
    }

    public bool GetUseRingStorageManualRecordByteOffset()
    {
        return this.mUseRingStorageManualRecordByteOffset;
    }

    public void SetUseRingStorageManualRecordByteOffset(bool value)
    {
        this.mUseRingStorageManualRecordByteOffset = value;
    }

    public bool GetUseStackStorageManualRecordByteOffset()
    {
        return this.mUseStackStorageManualRecordByteOffset;
    }

    public void SetUseStackStorageManualRecordByteOffset(bool value)
    {
        this.mUseStackStorageManualRecordByteOffset = value;
    }

    /// <summary>
    /// Returns the live mappings collection; its order decides which variables fit under the
    /// license row limit.
    /// </summary>
    public ItemByIdCollection GetVariables()
    {
        return this.mMappings;
    }

    protected override string ElementName
    {
        get { return "F01"; }
    }

    public override XElement ToXElement()
    {
        // Starts from the base element and adds MainId from the log name, which Initialize passes
        // back to SetDefaults when loading.
        XElement element = base.ToXElement();
        element.Add(new XAttribute("MainId", this.mLogName));

        // Attribute names here do not follow the field names, and Initialize reads the same names,
        // so a rename must be made in both places; for example, the connect timeout is saved as
        // TransferTimeout and the receive timeout as TransferMaxAttempts. Intervals are saved as
        // TotalMilliseconds, so the default one-second life counter interval is written as 1000.
        element.Add(new XElement("Device",
            new XAttribute("Type", EnumExtensions.GetEnumName(this.mDeviceKind)),
            new XAttribute("IpAddress", this.mIpAddress.ToString()),
            new XAttribute("Rack", this.mRack),
            new XAttribute("Slot", this.mSlot),
            new XElement("Channel",
                new XAttribute("Type", EnumExtensions.GetEnumName(this.mChannel)),
                new XAttribute("TransferTimeout", this.mConnectTimeout),
                new XAttribute("TransferTriggerTimeout", this.mTransmitTimeout),
                new XAttribute("TransferMaxAttempts", this.mReceiveTimeout),
                new XAttribute("EntireDBTransferEnabled", this.mUseBreakDetection),
                new XAttribute("DataInterval", this.mBreakDetectionTimeout)),
            new XElement("Heartbeat",
                new XAttribute("HeartbeatEnable", this.mUseLifeCounter),
                new XAttribute("HeartbeatAddress", this.mLifeCounterAddress.ToString()),
                new XAttribute("HeartbeatTimeout", this.mLifeCounterInterval.TotalMilliseconds))));

        // HistoryEnabled is true exactly when the AppendToFile bit is set, so AppendToFile plus
        // DoNotIncludeHeader saves as true, and the other bits are not saved. A null directory or
        // subdirectory is written as an empty string.
        XElement fileElement = new XElement("File",
            new XAttribute("UseTag", this.mIsEnabled),
            new XAttribute("ErrorMaxAttempts", this.mEventLogRecordLimit),
            new XElement("StoreType",
                new XAttribute("Value", EnumExtensions.GetEnumName(this.mStorage)),
                new XAttribute("UseRelayEnabled", this.mUseAcknowledgement),
                new XAttribute("AcknowledgementFlag", this.mAcknowledgementAddress.ToString()),
                new XAttribute("AcknowledgementType", EnumExtensions.GetEnumName(this.mAcknowledgement)),
                new XElement("ErrorAreaSize",
                    new XAttribute("Addtiontal", this.mStackStorageRecords),
                    new XAttribute("Msd", this.mStackStorageManualRecordByteOffset),
                    new XAttribute("Strict", this.mUseStackStorageManualRecordByteOffset)),
                new XElement("DataAreaSize",
                    new XAttribute("Addtiontal", this.mRingStorageRecords),
                    new XAttribute("Msd", this.mRingStorageManualRecordByteOffset),
                    new XAttribute("Strict", this.mUseRingStorageManualRecordByteOffset),
                    new XAttribute("FileErrorHandlingTriggerTimeout", this.mRingStorageInterval.TotalMilliseconds),
                    new XAttribute("FileErrorHandlingTrigger", this.mRingStorageStartPointerAddress.ToString()),
                    new XAttribute("RecordSetDataErrorHandlingTrigger", this.mRingStorageEndPointerAddress.ToString()))),
            new XElement("Format",
                new XAttribute("Type", EnumExtensions.GetEnumName(this.mFormat)),
                new XAttribute("FileLoggerMode", EnumExtensions.GetEnumName(this.mLoggerMode)),
                new XAttribute("HistoryEnabled", (this.mOptions & LoggerOptions.AppendToFile) == LoggerOptions.AppendToFile),
                new XAttribute("ReplaceFile", this.mLogRecurringEvents),
                new XAttribute("Directory", this.mOutputDirectory ?? String.Empty),
                new XAttribute("Office", this.mSubDirectoryName ?? String.Empty),
                new XAttribute("File", this.mFileName ?? this.mDelimitedLogger.GetFileBaseName()),
                new XAttribute("CreateAuxiliaryFile", this.mIncludeTimeStamp),
                new XAttribute("TimeStampType", EnumExtensions.GetEnumName(this.mTimeStamp)),
                new XAttribute("ErrorCodeDescription", this.mDateTimeFormat),
                new XAttribute("DateTimeFormat", this.mDateFormat),
                new XAttribute("ErrorTimestampFormat", this.mTimeFormat),
                new XAttribute("AppendWhenFileExists", this.mDoNotIncludeHeader)));

        // Each trigger, and then each variable, writes its own child element in collection order,
        // which is also the order Initialize reads them back.
        XElement errors = new XElement("Errors");

        foreach (TriggerConfig item in this.mTriggers)
        {
            errors.Add(item.ToXElement());
        }

        fileElement.Add(errors);
        element.Add(fileElement);

        XElement recordSets = new XElement("RecordSets");

        foreach (LoggedVariable item in this.mMappings)
        {
            recordSets.Add(item.ToXElement());
        }

        element.Add(recordSets);

        return element;
    }

    /// <summary>
    /// A trigger that is enabled and controls logging.
    /// </summary>
    private static bool IsTriggerActive(TriggerConfig trigger)
    {
        // BuildRecorder uses this with Any, so a single matching trigger puts every file logger
        // into trigger mode.
        return trigger.AutoStart && trigger.ControlsLogging;
    }

    private IEnumerable<PlcConnectionBase> CreateConnections()
    {
        // Connections are keyed by trigger Id. A duplicate Id makes Dictionary.Add throw, and a
        // StartTriggerId or StopTriggerId that names no trigger in this collection makes the
        // indexer throw KeyNotFoundException.
        Dictionary<Guid, PlcConnectionBase> connections = new Dictionary<Guid, PlcConnectionBase>();

        foreach (TriggerConfig trigger in this.mTriggers)
        {
            connections.Add(trigger.Id, trigger.CreateTrigger());
        }

        // Links are made in a second pass because a start or stop trigger may come later in the
        // collection than the trigger that names it; Guid.Empty means no link.
        foreach (TriggerConfig trigger in this.mTriggers)
        {
            if (trigger.StartTriggerId != Guid.Empty)
            {
                connections[trigger.Id].SetPrimary(connections[trigger.StartTriggerId]);
            }

            if (trigger.StopTriggerId != Guid.Empty)
            {
                connections[trigger.Id].SetSecondary(connections[trigger.StopTriggerId]);
            }
        }

        return connections.Values;
    }

    private void Initialize(ProjectConfiguration project, XElement element)
    {
        // Defaults come first so the writers and collections exist and every fallback below is a
        // default value. MainId and IpAddress have no fallback: when the attribute is missing,
        // Attribute returns null and reading Value throws.
        this.SetDefaults(project, element.Attribute("MainId").Value);

        XElement deviceElement = element.Element("Device");

        if (deviceElement != null)
        {
            // SetDeviceKind runs before SetRack and SetSlot because it can copy the endpoint's
            // rack and slot into the fields; the saved Rack and Slot are then applied, with those
            // copied values as fallback.
            this.SetDeviceKind(deviceElement.AttributeValue("Type", this.mDeviceKind));
            this.SetIpAddress(IPAddress.Parse(deviceElement.Attribute("IpAddress").Value));
            this.SetRack(deviceElement.AttributeValue("Rack", this.mRack));
            this.SetSlot(deviceElement.AttributeValue("Slot", this.mSlot));

            XElement channelElement = deviceElement.Element("Channel");

            if (channelElement != null)
            {
                // These values are loaded through the setters, so a negative saved timeout fails
                // the range check instead of being stored.
                this.SetChannel(channelElement.AttributeValue("Type", this.mChannel));
                this.SetConnectTimeout(channelElement.AttributeValue("TransferTimeout", this.mConnectTimeout));
                this.SetTransmitTimeout(channelElement.AttributeValue("TransferTriggerTimeout", this.mTransmitTimeout));
                this.SetReceiveTimeout(channelElement.AttributeValue("TransferMaxAttempts", this.mReceiveTimeout));
                this.SetBreakDetectionTimeout(channelElement.AttributeValue("DataInterval", this.mBreakDetectionTimeout));
                this.SetUseBreakDetection(channelElement.AttributeValue("EntireDBTransferEnabled", this.mUseBreakDetection));
            }

            XElement heartbeatElement = deviceElement.Element("Heartbeat");

            if (heartbeatElement != null)
            {
                this.SetUseLifeCounter(heartbeatElement.AttributeValue("HeartbeatEnable", this.mUseLifeCounter));
                // A missing address falls back to the current address's string form, which is
                // parsed back; HeartbeatTimeout is read as milliseconds.
                this.SetLifeCounterAddress(PlcAddress.Parse(heartbeatElement.AttributeValue("HeartbeatAddress", this.mLifeCounterAddress.ToString())));
                this.SetLifeCounterInterval(TimeSpan.FromMilliseconds(heartbeatElement.AttributeValue("HeartbeatTimeout", this.mLifeCounterInterval.TotalMilliseconds)));
            }
        }

        XElement fileElement = element.Element("File");

        if (fileElement != null)
        {
            // Written straight to the fields with no validation or forwarding, since the writers
            // take neither value.
            this.mIsEnabled = fileElement.AttributeValue("UseTag", this.mIsEnabled);
            this.mEventLogRecordLimit = fileElement.AttributeValue("ErrorMaxAttempts", this.mEventLogRecordLimit);

            XElement storeTypeElement = fileElement.Element("StoreType");

            if (storeTypeElement != null)
            {
                this.mStorage = storeTypeElement.AttributeValue("Value", this.mStorage);

                int offset, range;

                // FileHeapAddressOff and FileLockAddressOff give the starting offset and record
                // count for both storage areas, and default to 0 and 1.
                offset = storeTypeElement.AttributeValue("FileHeapAddressOff", 0);
                range = storeTypeElement.AttributeValue("FileLockAddressOff", 1);

                // With a basic license, the offset, count and storage type are forced to 0, 1 and
                // Struct before the area elements are read.
                if (!LicenseLimits.IsNotBasicLicense())
                {
                    offset = 0;
                    range = 1;
                    this.mStorage = StorageType.Struct;
                }

                this.mStackStorageManualRecordByteOffset = offset;
                this.mStackStorageRecords = range;

                XElement errorAreaSizeElement = storeTypeElement.Element("ErrorAreaSize");

                if (errorAreaSizeElement != null)
                {
                    // These are assigned to the fields directly rather than through
                    // SetStackStorageRecords and SetStackStorageManualRecordByteOffset, so the range
                    // checks (length at least 1, offset at least 0) are not applied to loaded values.
                    this.mStackStorageRecords = errorAreaSizeElement.AttributeValue("Addtiontal", this.mStackStorageRecords);
                    this.mStackStorageManualRecordByteOffset = errorAreaSizeElement.AttributeValue("Msd", this.mStackStorageManualRecordByteOffset);
                    this.mUseStackStorageManualRecordByteOffset = errorAreaSizeElement.AttributeValue("Strict", this.mUseStackStorageManualRecordByteOffset);
                }

                // The ring area starts from the same offset and count as the stack area, not from
                // the values ErrorAreaSize loaded.
                this.mRingStorageManualRecordByteOffset = offset;
                this.mRingStorageRecords = range;

                XElement dataAreaSizeElement = storeTypeElement.Element("DataAreaSize");

                if (dataAreaSizeElement != null)
                {
                    // As with the error area, the fields are set directly, bypassing the minimum
                    // of 1 that SetRingStorageRecords enforces.
                    this.mRingStorageRecords = dataAreaSizeElement.AttributeValue("Addtiontal", this.mRingStorageRecords);
                    this.mRingStorageManualRecordByteOffset = dataAreaSizeElement.AttributeValue("Msd", this.mRingStorageManualRecordByteOffset);
                    this.mUseRingStorageManualRecordByteOffset = dataAreaSizeElement.AttributeValue("Strict", this.mUseRingStorageManualRecordByteOffset);
                    this.mRingStorageInterval = TimeSpan.FromMilliseconds(dataAreaSizeElement.AttributeValue("FileErrorHandlingTriggerTimeout", this.mRingStorageInterval.TotalMilliseconds));
                    this.mRingStorageStartPointerAddress = PlcAddress.Parse(dataAreaSizeElement.AttributeValue("FileErrorHandlingTrigger", this.mRingStorageStartPointerAddress.ToString()));
                    this.mRingStorageEndPointerAddress = PlcAddress.Parse(dataAreaSizeElement.AttributeValue("RecordSetDataErrorHandlingTrigger", this.mRingStorageEndPointerAddress.ToString()));
                }

                this.mUseAcknowledgement = storeTypeElement.AttributeValue("UseRelayEnabled", this.mUseAcknowledgement);
                // Parsed like the other PLC addresses, falling back to the string form of the
                // current address.
                this.mAcknowledgementAddress = PlcAddress.Parse(storeTypeElement.AttributeValue("AcknowledgementFlag", this.mAcknowledgementAddress.ToString()));
                this.mAcknowledgement = storeTypeElement.AttributeValue("AcknowledgementType", this.mAcknowledgement);
            }

            XElement formatElement = fileElement.Element("Format");

            if (formatElement != null)
            {
                // Format and mode go through their setters so that AutoStart and each writer's
                // mode follow the loaded values.
                this.SetFormat(formatElement.AttributeValue("Type", this.mFormat));
                this.SetLoggerMode(formatElement.AttributeValue("FileLoggerMode", this.mLoggerMode));

                // Only the AppendToFile bit changes here; the rest of the flags are kept.
                if (formatElement.AttributeValue("HistoryEnabled", true))
                {
                    this.SetOptions(this.GetOptions() | LoggerOptions.AppendToFile);
                }
                else
                {
                    this.SetOptions(this.GetOptions() & ~LoggerOptions.AppendToFile);
                }

                this.SetLogRecurringEvents(formatElement.AttributeValue("ReplaceFile", this.mLogRecurringEvents));
                this.SetOutputDirectory(formatElement.AttributeValue("Directory", this.mOutputDirectory));
                this.SetSubDirectoryName(formatElement.AttributeValue("Office", this.mSubDirectoryName));
                this.SetFileName(formatElement.AttributeValue("File", this.mFileName));
                this.SetIncludeTimeStamp(formatElement.AttributeValue("CreateAuxiliaryFile", this.mIncludeTimeStamp));
                this.SetTimeStamp(formatElement.AttributeValue("TimeStampType", this.mTimeStamp));
                // These attribute names differ from the fields: ErrorCodeDescription holds the
                // date-time format, DateTimeFormat the date format, and ErrorTimestampFormat the
                // time format.
                this.SetDateTimeFormat(formatElement.AttributeValue("ErrorCodeDescription", this.mDateTimeFormat));
                this.SetDateFormat(formatElement.AttributeValue("DateTimeFormat", this.mDateFormat));
                this.SetTimeFormat(formatElement.AttributeValue("ErrorTimestampFormat", this.mTimeFormat));
                this.SetDoNotIncludeHeader(formatElement.AttributeValue("AppendWhenFileExists", this.mDoNotIncludeHeader));
                // Only the header choice is saved; the options' DoNotIncludeHeader bit follows it.
                if (this.mDoNotIncludeHeader)
                    this.SetOptions(this.GetOptions() | LoggerOptions.DoNotIncludeHeader);
            }

            XElement errorsElement = fileElement.Element("Errors");

            if (errorsElement != null)
            {
                foreach (XElement errorElement in errorsElement.Elements())
                {
                    // Child elements whose name starts with Removed are skipped; all others are
                    // parsed as triggers and appended to the collection that SetDefaults created
                    // empty.
                    if (!errorElement.Name.LocalName.StartsWith("Removed"))
                    {
                        this.mTriggers.Add(new TriggerConfig(errorElement));
                    }
                }
            }
        }

        XElement recordSetsElement = element.Element("RecordSets");

        if (recordSetsElement != null)
        {
            foreach (XElement recordSetElement in recordSetsElement.Elements())
            {
                // Each record set becomes a LoggedVariable and keeps its file order, which is the
                // order BuildRecorder's row limit counts from.
                this.mMappings.Add(new LoggedVariable(recordSetElement));
            }
        }
    }

    private void SetDefaults(ProjectConfiguration project, string mainId)
    {
        // Sets every field to its default and creates the device host and writers; both
        // constructors need this to run before any setter that forwards to the writers or touches
        // mDevice.
        Guard.DenyNull(project, "proj", false);
        Guard.DenyNullOrEmpty(mainId, "mainId");
        this.mProject = project;
        // The log name must be set before the writers are built, because each writer's Name
        // placeholder is seeded from it.
        this.mLogName = StringHelper.TrimToNull(mainId);
        this.mDoNotIncludeHeader = false;
        this.mIncludeTimeStamp = true;
        this.mTimeStamp = TimeStampType.Compound;
        this.mDateTimeFormat = "G";
        this.mTimeFormat = "T";
        this.mDateFormat = "d";
        // The default output folder is an S7FileLogger folder under the user's Personal special
        // folder.
        this.mOutputDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "S7FileLogger");
        this.mDevice = new PlcDeviceHost();
        this.mDevice.AddDevice<SimaticDevice>();
        this.mDevice.AddDevice<VirtualDevice>();
        // Both device kinds are registered so SetTargetKind can switch between them; the Simatic
        // device starts active, and its type is cast directly from the default device kind.
        this.mDevice.ActivateDevice<SimaticDevice>();
        this.mDeviceKind = DeviceType.S7300_400_1500;
        ((SimaticDevice)this.mDevice.GetActiveDevice()).Type = (SimaticDeviceType)this.mDeviceKind;
        // The endpoint starts at IPAddress.Any, and rack and slot are read from its initial values
        // so the fields agree with the endpoint.
        IPDeviceEndPoint endPoint = new IPDeviceEndPoint(IPAddress.Any);
        this.mIpAddress = IPAddress.Any;
        this.mRack = endPoint.Rack;
        this.mSlot = endPoint.Slot;
        this.mDevice.EndPoint = endPoint;
        this.mChannel = ChannelType.OP;
        // All four timeouts start at the library's PlcDeviceConnection.DefaultTimeout.
        this.mConnectTimeout = PlcDeviceConnection.DefaultTimeout;
        this.mBreakDetectionTimeout = PlcDeviceConnection.DefaultTimeout;
        this.mReceiveTimeout = PlcDeviceConnection.DefaultTimeout;
        this.mTransmitTimeout = PlcDeviceConnection.DefaultTimeout;
        this.mLifeCounterAddress = PlcAddress.Parse("AWTA0 0");
        this.mUseLifeCounter = false;
        this.mLifeCounterInterval = TimeSpan.FromSeconds(1d);
        this.mFormat = FileFormat.Csv;
        // The writers start out appending, as a loaded file without HistoryEnabled does.
        this.mOptions = LoggerOptions.AppendToFile;

        // Each writer gets the same directory, Name placeholder, time stamp settings and format
        // strings; only the two file writers get AutoStart, and only the CSV writer gets
        // DoNotIncludeHeader here.
        this.mLogSink = new FileLogSink();
        this.mLogSink.SetDirectory(this.mOutputDirectory);
        this.mLogSink.GetPlaceholders().AddEntry("Name", this.mLogName);
        this.mLogSink.IncludeTimeStamp = this.mIncludeTimeStamp;
        this.mLogSink.TimeStamp = this.mTimeStamp;
        this.mLogSink.DateTimeFormat = this.mDateTimeFormat;
        this.mLogSink.DateFormat = this.mDateFormat;
        this.mLogSink.TimeFormat = this.mTimeFormat;

        this.mDelimitedLogger = new DelimitedFileLogger();
        this.mDelimitedLogger.SetDirectory(this.mOutputDirectory);
        this.mDelimitedLogger.GetPlaceholders().AddEntry("Name", this.mLogName);
        this.mDelimitedLogger.IncludeTimeStamp = this.mIncludeTimeStamp;
        this.mDelimitedLogger.TimeStamp = this.mTimeStamp;
        this.mDelimitedLogger.DateTimeFormat = this.mDateTimeFormat;
        this.mDelimitedLogger.DateFormat = this.mDateFormat;
        this.mDelimitedLogger.TimeFormat = this.mTimeFormat;
        this.mDelimitedLogger.AutoStart = this.mFormat == FileFormat.Csv;
        this.mDelimitedLogger.DoNotIncludeHeader = this.mDoNotIncludeHeader;

        this.mXmlLogger = new XmlFileLogger();
        this.mXmlLogger.SetDirectory(this.mOutputDirectory);
        this.mXmlLogger.GetPlaceholders().AddEntry("Name", this.mLogName);
        this.mXmlLogger.IncludeTimeStamp = this.mIncludeTimeStamp;
        this.mXmlLogger.TimeStamp = this.mTimeStamp;
        this.mXmlLogger.DateTimeFormat = this.mDateTimeFormat;
        this.mXmlLogger.DateFormat = this.mDateFormat;
        this.mXmlLogger.TimeFormat = this.mTimeFormat;
        this.mXmlLogger.AutoStart = this.mFormat == FileFormat.Xml;

        // Storage defaults are one record per area at offset 0 with manual offsets off, a 250 ms
        // ring interval and acknowledgement off; the event log is capped at 100 entries.
        this.mEventLogRecordLimit = 100;
        this.mStackStorageRecords = 1;
        this.mStackStorageManualRecordByteOffset = 0;
        this.mUseStackStorageManualRecordByteOffset = false;
        this.mRingStorageRecords = 1;
        this.mRingStorageManualRecordByteOffset = 0;
        this.mUseRingStorageManualRecordByteOffset = false;
        this.mRingStorageStartPointerAddress = PlcAddress.Parse("AWTA5 0");
        this.mRingStorageEndPointerAddress = PlcAddress.Parse("AWTA1 0");
        this.mRingStorageInterval = TimeSpan.FromMilliseconds(250d);
        this.mAcknowledgementAddress = PlcAddress.Parse("AWTA1 0");
        this.mAcknowledgement = AcknowledgementType.SetFlag;
        this.mUseAcknowledgement = false;
        // Both collections start empty; Initialize appends the loaded triggers and variables to
        // them.
        this.mTriggers = new IdentifiedCollection();
        this.mMappings = new ItemByIdCollection();
    }
}
