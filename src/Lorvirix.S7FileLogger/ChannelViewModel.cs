/*
 * Turns the S7FileLoggerSettings of one logging channel into an editable view model that raises
 * change notifications, and runs that channel's logging session. Most properties read and write
 * the settings object directly, raising PropertyChanging before a real change and PropertyChanged
 * after it. String mirrors, name-format enums and the trigger and variable binding lists are kept
 * here and copied back into the settings. StartLoggingWithHandlers registers this object as an
 * observer of the device monitor, and records then arrive through IChannelView.Write. Those
 * records are posted to the SynchronizingObject's thread when one is set. StopLoggingInBackground
 * ends the session on a separate thread, and logger errors also end up there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using IPS7Lnk.Advanced;
using Lorvirix.ComponentModel;
using Lorvirix.Diagnostics;
using Lorvirix.Dialogs;
using Lorvirix.Globalization;
using Lorvirix.S7FileLogger;

internal sealed class ChannelViewModel : Lorvirix.ComponentModel.ViewModel, IChannelView
{
	/// <summary>
	/// Property name used by the CurrentTrigger setter when it raises its change notifications.
	/// </summary>
	public const string CurrentTriggerPropertyName = "CurrentTrigger";

	/// <summary>
	/// Text shown for the acknowledgement address. It can hold text that does not parse, while the
	/// settings keep the last address that parsed.
	/// </summary>
	private string _acknowledgementAddress;

	/// <summary>
	/// Text form of the IP address. It is kept apart from the settings so that partly typed input
	/// survives until IPAddress.TryParse accepts it.
	/// </summary>
	private string _ipAddress;

	private S7FileLoggerSettings _entity;

	private TriggerViewModel _currentTrigger;

	private VariableViewModel _currentVariable;

	private IPlcDeviceInfo _deviceInfo;

	private BindingList<DeviceEvent> _eventRecords;

	private Exception _exception;

	/// <summary>
	/// Lives only in the view model. The entity constructor derives it from the stored file name,
	/// and the CreateFileName step turns it back into a name token.
	/// </summary>
	private FileNameFormat _fileNameFormat;

	/// <summary>
	/// Volatile because StopLogging clears it on a worker thread, while CanEdit and the start and
	/// stop methods read it elsewhere.
	/// </summary>
	private volatile bool _isLogging;

	private string _lifeCounterAddress;

	/// <summary>
	/// Holds the variable built by OnVariableAddingNew until AddVariable picks it up, so that the
	/// same object is not created twice.
	/// </summary>
	private VariableViewModel _newVariable;

	private ProjectViewModel _project;

	private BindingList<PlcVariableCollection> _records;

	/// <summary>
	/// Like _fileNameFormat, this is held only here and mapped to and from the stored subdirectory
	/// name.
	/// </summary>
	private DirectoryNameFormat _subdirectoryFormat;

	private BindingList<TriggerViewModel> _triggers;

	private BindingList<VariableViewModel> _variables;

	/// <summary>
	/// Creates a new channel under the given name. It derives the file and subdirectory names from
	/// the default values of the two format fields and adds one Interval trigger to both the view
	/// list and the settings.
	/// </summary>
	public ChannelViewModel(ProjectViewModel project, string name)
		: this()
	{
		Lorvirix.Guard.DenyNull(project, "project", false);
		Lorvirix.Guard.DenyNullOrEmpty(name, "name");
		_project = project;
		_entity = new S7FileLoggerSettings(project.Project, name);
		// These run through the validating setters. A format value with no matching case leaves
		// the stored name as it is.
		CreateSubDirectoryName();
		CreateFileName();
		TriggerViewModel trigger = new TriggerViewModel(LocalizationManager.Localize("Interval", null), _triggers);
		trigger.Type = TriggerType.Interval;
		_triggers.Add(trigger);
		// The trigger is added to _triggers and to the entity list by hand, because no ListChanged
		// handler links the two for triggers.
		_entity.GetTriggers().Add(trigger.Trigger);
		_currentTrigger = _triggers.FirstOrDefault();
	}

	/// <summary>
	/// Wraps settings that already exist, for example after a project was loaded. It fills the text
	/// mirrors, variable list and trigger list from them and works out the two name-format enums
	/// from the stored names.
	/// </summary>
	public ChannelViewModel(ProjectViewModel project, S7FileLoggerSettings entity)
		: this()
	{
		Lorvirix.Guard.DenyNull(project, "project", false);
		Lorvirix.Guard.DenyNull(entity, "entity", false);
		_project = project;
		_entity = entity;
		if (_entity.GetIpAddress() != IPAddress.Any)
		{
			_ipAddress = _entity.GetIpAddress().ToString();
		}
		if (_entity.GetLifeCounterAddress() != null)
		{
			_lifeCounterAddress = _entity.GetLifeCounterAddress().ToString();
		}
		if (_entity.GetAcknowledgementAddress() != null)
		{
			_acknowledgementAddress = _entity.GetAcknowledgementAddress().ToString();
		}
		// List events are off while loading, so OnVariablesListChanged does not insert each
		// variable into the entity collection a second time.
		_variables.RaiseListChangedEvents = false;
		foreach (LoggedVariable variable in _entity.GetVariables())
		{
			_variables.Add(new VariableViewModel(variable));
		}
		_variables.RaiseListChangedEvents = true;
		_currentVariable = _variables.FirstOrDefault();
		_triggers.RaiseListChangedEvents = false;
		foreach (TriggerConfig trigger in _entity.GetTriggers())
		{
			_triggers.Add(new TriggerViewModel(trigger, _triggers));
		}
		// Dependencies are resolved only after every trigger is in the list, so that a start or
		// stop reference can point to a trigger that comes later in the list.
		foreach (TriggerViewModel t in _triggers)
		{
			t.ResolveDependencies();
		}
		_triggers.RaiseListChangedEvents = true;
		_currentTrigger = _triggers.FirstOrDefault();
		// This runs after the triggers are loaded. Its default branch goes through the
		// SubDirectoryNameFormat setter, which raises change events.
		CreateSubDirectoryNameFormat();
		CreateFileNameFormat();
	}

	/// <summary>
	/// Shared setup for both public constructors. It sets the default address texts and the empty
	/// lists, and hooks the variable-list handlers before any item is added.
	/// </summary>
	private ChannelViewModel()
	{
		_ipAddress = "0.0.0.0";
		_lifeCounterAddress = "DB2.DBX0.0";
		_acknowledgementAddress = "DB1.DBX0.0";
		_variables = new BindingList<VariableViewModel>();
		_variables.AddingNew += OnVariableAddingNew;
		_variables.ListChanged += OnVariablesListChanged;
		_triggers = new BindingList<TriggerViewModel>();
		_eventRecords = new BindingList<DeviceEvent>();
		_records = new BindingList<PlcVariableCollection>();
	}

	[Category("Acknowledgement")]
	[DisplayName("Address")]
	[DefaultValue(null)]
	[TypeConverter(typeof(PlcAddressConverter))]
	public PlcAddress AcknowledgementAddress
	{
		get
		{
			return _entity.GetAcknowledgementAddress();
		}
		set
		{
			// Both names get PropertyChanging before the entity changes, so the typed address and
			// its text mirror are announced as a pair. A null value clears the text as well.
			if (_entity.GetAcknowledgementAddress() != value)
			{
				RaisePropertyChanging("AcknowledgementAddress");
				RaisePropertyChanging("AcknowledgementAddressValue");
				_entity.SetAcknowledgementAddress(value);
				if (value == null)
				{
					_acknowledgementAddress = null;
				}
				else
				{
					_acknowledgementAddress = _entity.GetAcknowledgementAddress().ToString();
				}
				RaisePropertyChanged("AcknowledgementAddress");
				RaisePropertyChanged("AcknowledgementAddressValue");
			}
		}
	}

	[Category("Acknowledgement")]
	[DisplayName("Address Value")]
	public string AcknowledgementAddressValue
	{
		get
		{
			return _acknowledgementAddress;
		}
		set
		{
			// The text is stored and announced even when it does not parse. The entity is updated
			// only if PlcAddress.TryParse succeeds, so invalid or empty input leaves the previous
			// address in effect.
			if (_acknowledgementAddress != value)
			{
				RaisePropertyChanging("AcknowledgementAddressValue");
				_acknowledgementAddress = value;
				RaisePropertyChanged("AcknowledgementAddressValue");
				if (!string.IsNullOrEmpty(_acknowledgementAddress))
				{
					PlcAddress result;
					if (PlcAddress.TryParse(_acknowledgementAddress, out result))
					{
						// This goes through the typed setter. That setter writes the text mirror
						// again using the parsed address's ToString, so the text can change to
						// that form.
						AcknowledgementAddress = result;
					}
				}
			}
		}
	}

	[Category("Acknowledgement")]
	[DisplayName("Type")]
	public AcknowledgementType AcknowledgementType
	{
		get
		{
			return _entity.GetAcknowledgement();
		}
		set
		{
			if (_entity.GetAcknowledgement() != value)
			{
				RaisePropertyChanging("AcknowledgementType");
				_entity.SetAcknowledgement(value);
				RaisePropertyChanged("AcknowledgementType");
			}
		}
	}

	[Category("General")]
	[DisplayName("IP Address")]
	[DefaultValue("0.0.0.0")]
	[TypeConverter(typeof(IPAddressConverter))]
	public IPAddress Address
	{
		get
		{
			return _entity.GetIpAddress();
		}
		set
		{
			// This is a reference comparison. A newly parsed address equal to the stored one still
			// counts as a change and raises the events.
			if (_entity.GetIpAddress() != value)
			{
				RaisePropertyChanging("Address");
				_entity.SetIpAddress(value);
				RaisePropertyChanged("Address");
			}
		}
	}

	[Category("General")]
	[DisplayName("IP Address Value")]
	[DefaultValue("0.0.0.0")]
	public string AddressValue
	{
		get
		{
			return _ipAddress;
		}
		set
		{
			if (_ipAddress != value)
			{
				RaisePropertyChanging("AddressValue");
				_ipAddress = value;
				RaisePropertyChanged("AddressValue");
				// Follows the same pattern as AcknowledgementAddressValue: text that fails
				// IPAddress.TryParse is kept for display, but Address is left as it was.
				if (!string.IsNullOrEmpty(_ipAddress))
				{
					IPAddress result;
					if (IPAddress.TryParse(_ipAddress, out result))
					{
						Address = result;
					}
				}
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Autostart Is Enabled")]
	[DefaultValue(true)]
	public bool AutostartIsEnabled
	{
		get
		{
			return _entity.GetIsEnabled();
		}
		set
		{
			if (_entity.GetIsEnabled() != value)
			{
				RaisePropertyChanging("AutostartIsEnabled");
				_entity.SetIsEnabled(value);
				RaisePropertyChanged("AutostartIsEnabled");
			}
		}
	}

	[Category("Timeout")]
	[DisplayName("Break Detection")]
	public int BreakDetectionTimeout
	{
		get
		{
			return _entity.GetBreakDetectionTimeout();
		}
		set
		{
			if (_entity.GetBreakDetectionTimeout() != value)
			{
				RaisePropertyChanging("BreakDetectionTimeout");
				_entity.SetBreakDetectionTimeout(value);
				RaisePropertyChanged("BreakDetectionTimeout");
			}
		}
	}

	/// <summary>
	/// Settings can be edited only while no logging session is active. The IsLogging setter raises
	/// a change for this property too.
	/// </summary>
	public bool CanEdit
	{
		get
		{
			return !_isLogging;
		}
	}

	[Browsable(false)]
	[Bindable(false)]
	public S7FileLoggerSettings Channel
	{
		get
		{
			return _entity;
		}
	}

	[Category("Timeout")]
	[DisplayName("Connect")]
	public int ConnectTimeout
	{
		get
		{
			return _entity.GetConnectTimeout();
		}
		set
		{
			if (_entity.GetConnectTimeout() != value)
			{
				RaisePropertyChanging("ConnectTimeout");
				_entity.SetConnectTimeout(value);
				RaisePropertyChanged("ConnectTimeout");
			}
		}
	}

	public TriggerViewModel CurrentTrigger
	{
		get
		{
			return _currentTrigger;
		}
		set
		{
			if (_currentTrigger != value)
			{
				RaisePropertyChanging(CurrentTriggerPropertyName);
				_currentTrigger = value;
				RaisePropertyChanged(CurrentTriggerPropertyName);
			}
		}
	}

	public VariableViewModel CurrentVariable
	{
		get
		{
			return _currentVariable;
		}
		set
		{
			if (_currentVariable != value)
			{
				RaisePropertyChanging("CurrentVariable");
				_currentVariable = value;
				RaisePropertyChanged("CurrentVariable");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Date Format")]
	public string DateFormat
	{
		get
		{
			return _entity.GetDateFormat();
		}
		set
		{
			if (_entity.GetDateFormat() != value)
			{
				RaisePropertyChanging("DateFormat");
				_entity.SetDateFormat(value);
				RaisePropertyChanged("DateFormat");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Date + Time Format")]
	public string DateTimeFormat
	{
		get
		{
			return _entity.GetDateTimeFormat();
		}
		set
		{
			if (_entity.GetDateTimeFormat() != value)
			{
				RaisePropertyChanging("DateTimeFormat");
				_entity.SetDateTimeFormat(value);
				RaisePropertyChanged("DateTimeFormat");
			}
		}
	}

	[Browsable(false)]
	public IPlcDeviceInfo DeviceInfo
	{
		get
		{
			return _deviceInfo;
		}
		private set
		{
			if (_deviceInfo != value)
			{
				RaisePropertyChanging("DeviceInfo");
				_deviceInfo = value;
				RaisePropertyChanged("DeviceInfo");
			}
		}
	}

	[Category("General")]
	[DisplayName("Device Type")]
	[DefaultValue(DeviceType.S71200)]
	public DeviceType DeviceType
	{
		get
		{
			return _entity.GetDeviceKind();
		}
		set
		{
			if (_entity.GetDeviceKind() != value)
			{
				// Rack and slot are saved before the change, because SetDeviceKind may change
				// them. Only PropertyChanged (not PropertyChanging) is raised for them, and only
				// if they actually differ afterwards.
				int rack = _entity.GetRack();
				int slot = _entity.GetSlot();
				RaisePropertyChanging("DeviceType");
				_entity.SetDeviceKind(value);
				RaisePropertyChanged("DeviceType");
				if (_entity.GetRack() != rack)
				{
					RaisePropertyChanged("Rack");
				}
				if (_entity.GetSlot() != slot)
				{
					RaisePropertyChanged("Slot");
				}
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Directory Path")]
	[DefaultValue(null)]
	public string DirectoryPath
	{
		get
		{
			return _entity.GetOutputDirectory();
		}
		set
		{
			if (_entity.GetOutputDirectory() != value)
			{
				RaisePropertyChanging("DirectoryPath");
				_entity.SetOutputDirectory(value);
				RaisePropertyChanged("DirectoryPath");
				// Records and FileTasks are notified because they depend on where the output files
				// go.
				RaisePropertyChanged("Records");
				RaisePropertyChanged("FileTasks");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Do not Include Header in CSV File")]
	public bool DoNotIncludeHeader
	{
		get
		{
			return _entity.GetDoNotIncludeHeader();
		}
		set
		{
			if (_entity.GetDoNotIncludeHeader() != value)
			{
				RaisePropertyChanging("DoNotIncludeHeader");
				_entity.SetDoNotIncludeHeader(value);
				RaisePropertyChanged("DoNotIncludeHeader");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Event Log Record Limit")]
	[DefaultValue(true)]
	public int EventLogRecordLimit
	{
		get
		{
			return _entity.GetEventLogRecordLimit();
		}
		set
		{
			if (_entity.GetEventLogRecordLimit() != value)
			{
				RaisePropertyChanging("EventLogRecordLimit");
				_entity.SetEventLogRecordLimit(value);
				RaisePropertyChanged("EventLogRecordLimit");
			}
		}
	}

	public BindingList<DeviceEvent> EventRecords
	{
		get
		{
			return _eventRecords;
		}
	}

	[Browsable(false)]
	public Exception Exception
	{
		// Holds the last failure from connecting, reading device info, loading, unloading or an
		// error record passed to Write. Setting it also refreshes ExceptionText and HasException.
		get
		{
			return _exception;
		}
		private set
		{
			if (_exception != value)
			{
				RaisePropertyChanging("Exception");
				_exception = value;
				RaisePropertyChanged("Exception");
				RaisePropertyChanged("ExceptionText");
				RaisePropertyChanged("HasException");
			}
		}
	}

	public string ExceptionText
	{
		get
		{
			if (_exception == null)
			{
				return null;
			}
			// Gives null when there is no exception or when its message is empty or only
			// whitespace. The callers use that to decide whether to show an error dialog.
			return Lorvirix.StringHelper.TrimToNull(_exception.Message);
		}
	}

	[Category("Logging")]
	[DisplayName("File Format")]
	[DefaultValue(FileFormat.Csv)]
	public FileFormat FileFormat
	{
		get
		{
			return _entity.GetFormat();
		}
		set
		{
			if (_entity.GetFormat() != value)
			{
				RaisePropertyChanging("FileFormat");
				_entity.SetFormat(value);
				RaisePropertyChanged("FileFormat");
				// Creating the file name again lets a system-generated name follow the new file
				// format. Under a custom format it leaves the name as it is.
				CreateFileName();
				RaisePropertyChanged("FileName");
				RaisePropertyChanged("Records");
				RaisePropertyChanged("FileTasks");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("File Name")]
	[DefaultValue(null)]
	public string FileName
	{
		get
		{
			return _entity.GetFileName();
		}
		set
		{
			if (_entity.GetFileName() != value)
			{
				// Rejected names only record an error and return, leaving the stored file name
				// unchanged.
				if (string.IsNullOrEmpty(value))
				{
					SetError("FileName", "@ERR_INVALID_FILENAME", new object[0]);
					return;
				}
				// A space is the marker for no bad character found. The loop keeps the first
				// character of GetInvalidFileNameChars that appears in the value, so "log:1"
				// reports ':'.
				char invalidChar = ' ';
				char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
				foreach (char ch in invalidFileNameChars)
				{
					if (value.IndexOf(ch) != -1)
					{
						invalidChar = ch;
						break;
					}
				}
				if (invalidChar != ' ')
				{
					SetError("FileName", "@ERR_INVALID_FILENAME_CHAR", invalidChar);
					return;
				}
				ClearError("FileName");
				RaisePropertyChanging("FileName");
				_entity.SetFileName(value);
				RaisePropertyChanged("FileName");
				RaisePropertyChanged("Records");
				RaisePropertyChanged("FileTasks");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("File Name Format")]
	[DefaultValue(FileNameFormat.Date)]
	public FileNameFormat FileNameFormat
	{
		get
		{
			return _fileNameFormat;
		}
		set
		{
			// Changing the format creates the name token again through the FileName setter.
			// Switching to Custom keeps the current name, which the user can then edit because
			// IsSystemFileName becomes false.
			if (_fileNameFormat != value)
			{
				RaisePropertyChanging("FileNameFormat");
				_fileNameFormat = value;
				RaisePropertyChanged("FileNameFormat");
				CreateFileName();
				RaisePropertyChanged("FileName");
				RaisePropertyChanged("IsSystemFileName");
				RaisePropertyChanged("Records");
				RaisePropertyChanged("FileTasks");
			}
		}
	}

	[Browsable(false)]
	public bool HasException
	{
		get
		{
			return _exception != null;
		}
	}

	bool GetWorkerSupportsCancellation()
	{
		return true;
	}

	void SetWorkerSupportsCancellation(bool value)
	{
	}

	[Category("Logging")]
	[DisplayName("Is Logging")]
	[DefaultValue(false)]
	public bool IsLogging
	{
		get
		{
			return _isLogging;
		}
		private set
		{
			// Also raises a change for CanEdit, because that property is derived from this flag.
			if (_isLogging != value)
			{
				RaisePropertyChanging("IsLogging");
				_isLogging = value;
				RaisePropertyChanged("IsLogging");
				RaisePropertyChanged("CanEdit");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Is System File Name")]
	[DefaultValue(false)]
	public bool IsSystemFileName
	{
		get
		{
			// True for any format that CreateFileName turns into a generated token, and false only
			// for Custom.
			return _fileNameFormat != FileNameFormat.Custom;
		}
	}

	[Category("Logging")]
	[DisplayName("Is System Sub Directory Name")]
	[DefaultValue(false)]
	public bool IsSystemSubDirectoryName
	{
		get
		{
			return _subdirectoryFormat != DirectoryNameFormat.Custom;
		}
	}

	[Category("Logging")]
	[DisplayName("Include Time Stamp")]
	public bool IncludeTimeStamp
	{
		get
		{
			return _entity.GetIncludeTimeStamp();
		}
		set
		{
			if (_entity.GetIncludeTimeStamp() != value)
			{
				RaisePropertyChanging("IncludeTimeStamp");
				_entity.SetIncludeTimeStamp(value);
				RaisePropertyChanged("IncludeTimeStamp");
			}
		}
	}

	[Category("Interaction")]
	[DisplayName("Life Counter Address")]
	[DefaultValue(null)]
	[TypeConverter(typeof(PlcAddressConverter))]
	public PlcAddress LifeCounterAddress
	{
		get
		{
			return _entity.GetLifeCounterAddress();
		}
		set
		{
			if (_entity.GetLifeCounterAddress() != value)
			{
				RaisePropertyChanging("LifeCounterAddress");
				RaisePropertyChanging("LifeCounterAddressValue");
				_entity.SetLifeCounterAddress(value);
				if (value == null)
				{
					_lifeCounterAddress = null;
				}
				else
				{
					_lifeCounterAddress = _entity.GetLifeCounterAddress().ToString();
				}
				RaisePropertyChanged("LifeCounterAddress");
				RaisePropertyChanged("LifeCounterAddressValue");
			}
		}
	}

	[Category("Interaction")]
	[DisplayName("Life Counter Address Value")]
	public string LifeCounterAddressValue
	{
		get
		{
			return _lifeCounterAddress;
		}
		set
		{
			if (_lifeCounterAddress != value)
			{
				RaisePropertyChanging("LifeCounterAddressValue");
				_lifeCounterAddress = value;
				RaisePropertyChanged("LifeCounterAddressValue");
				if (!string.IsNullOrEmpty(_lifeCounterAddress))
				{
					PlcAddress result;
					if (PlcAddress.TryParse(_lifeCounterAddress, out result))
					{
						LifeCounterAddress = result;
					}
				}
			}
		}
	}

	[Category("Interaction")]
	[DisplayName("Lifer Counter Interval")]
	public DateTime LifeCounterInterval
	{
		get
		{
			// Only the time components are put onto today's date, so the whole-day part of a
			// longer interval is dropped. For example, an interval of 1500 ms is shown as today at
			// 00:00:01.500.
			DateTime now = DateTime.Now;
			TimeSpan timeOfDay = _entity.GetLifeCounterInterval();
			return new DateTime(now.Year, now.Month, now.Day, timeOfDay.Hours, timeOfDay.Minutes, timeOfDay.Seconds, timeOfDay.Milliseconds);
		}
		set
		{
			// Only TimeOfDay is kept, so the date part of the picked value is ignored. Both this
			// property and the milliseconds view are announced, because they share the same stored
			// interval.
			TimeSpan timeOfDay = value.TimeOfDay;
			if (_entity.GetLifeCounterInterval() != timeOfDay)
			{
				RaisePropertyChanging("LifeCounterInterval");
				RaisePropertyChanging("LifeCounterIntervalInMilliseconds");
				_entity.SetLifeCounterInterval(timeOfDay);
				RaisePropertyChanged("LifeCounterInterval");
				RaisePropertyChanged("LifeCounterIntervalInMilliseconds");
			}
		}
	}

	[Category("Interaction")]
	[DisplayName("Life Counter Interval in Milliseconds")]
	public double LifeCounterIntervalInMilliseconds
	{
		get
		{
			return _entity.GetLifeCounterInterval().TotalMilliseconds;
		}
		set
		{
			// Other form of the same interval. Setting 2500 stores
			// TimeSpan.FromMilliseconds(2500), which is 2.5 seconds, and LifeCounterInterval also
			// shows it as today at 00:00:02.500.
			if (_entity.GetLifeCounterInterval().TotalMilliseconds != value)
			{
				RaisePropertyChanging("LifeCounterIntervalInMilliseconds");
				RaisePropertyChanging("LifeCounterInterval");
				_entity.SetLifeCounterInterval(TimeSpan.FromMilliseconds(value));
				RaisePropertyChanged("LifeCounterIntervalInMilliseconds");
				RaisePropertyChanged("LifeCounterInterval");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Logger Mode")]
	[DefaultValue(Lorvirix.Diagnostics.FileLoggerMode.Append)]
	public FileLoggerMode LoggerMode
	{
		get
		{
			return _entity.GetLoggerMode();
		}
		set
		{
			if (_entity.GetLoggerMode() != value)
			{
				RaisePropertyChanging("LoggerMode");
				_entity.SetLoggerMode(value);
				RaisePropertyChanged("LoggerMode");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Logger Options")]
	public LoggerOptions LoggerOptions
	{
		get
		{
			return _entity.GetOptions();
		}
		set
		{
			if (_entity.GetOptions() != value)
			{
				RaisePropertyChanging("LoggerOptions");
				_entity.SetOptions(value);
				RaisePropertyChanged("LoggerOptions");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Log Recurring Events")]
	[DefaultValue(true)]
	public bool LogRecurringEvents
	{
		get
		{
			return _entity.GetLogRecurringEvents();
		}
		set
		{
			if (_entity.GetLogRecurringEvents() != value)
			{
				RaisePropertyChanging("LogRecurringEvents");
				_entity.SetLogRecurringEvents(value);
				RaisePropertyChanged("LogRecurringEvents");
			}
		}
	}

	[Category("General")]
	[DisplayName("Name")]
	[DefaultValue(null)]
	public string Name
	{
		get
		{
			// While the name has a validation error this gives null instead of the stored name.
			if (GetError("Name") != null)
			{
				return null;
			}
			return _entity.GetLogName();
		}
		set
		{
			// The stored name is trimmed, so the text is trimmed before it is compared.
			value = Lorvirix.StringHelper.TrimToNull(value);
			if (_entity.GetLogName() != value)
			{
				// An empty or whitespace-only name is rejected with an error, and the stored name
				// stays as it is.
				if (string.IsNullOrEmpty(value))
				{
					SetError("Name", "@ERR_INVALID_FILENAME", new object[0]);
					return;
				}
				ClearError("Name");
				RaisePropertyChanging("Name");
				_entity.SetLogName(value);
				RaisePropertyChanged("Name");
				RaisePropertyChanged("Records");
				RaisePropertyChanged("FileTasks");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Preview Directory Path")]
	[DefaultValue(null)]
	public string PreviewDirectoryPath
	{
		get
		{
			return _entity.GetPathPattern();
		}
	}

	[Category("Logging")]
	[DisplayName("Preview File Path")]
	[DefaultValue(null)]
	public string PreviewFilePath
	{
		get
		{
			return _entity.GetFilePattern();
		}
	}

	[Browsable(false)]
	public ProjectViewModel Project
	{
		get
		{
			return _project;
		}
	}

	[Category("General")]
	[DisplayName("Rack")]
	[DefaultValue(0)]
	public int Rack
	{
		get
		{
			return _entity.GetRack();
		}
		set
		{
			if (_entity.GetRack() != value)
			{
				RaisePropertyChanging("Rack");
				_entity.SetRack(value);
				RaisePropertyChanged("Rack");
			}
		}
	}

	[Category("Timeout")]
	[DisplayName("Receive")]
	public int ReceiveTimeout
	{
		get
		{
			return _entity.GetReceiveTimeout();
		}
		set
		{
			if (_entity.GetReceiveTimeout() != value)
			{
				RaisePropertyChanging("ReceiveTimeout");
				_entity.SetReceiveTimeout(value);
				RaisePropertyChanged("ReceiveTimeout");
			}
		}
	}

	public BindingList<PlcVariableCollection> Records
	{
		get
		{
			return _records;
		}
	}

	[Category("Ring Storage")]
	[DisplayName("End Pointer Byte Number")]
	public int RingStorageEndPointerByteNumber
	{
		// This property and the three other ring-pointer properties each edit one half of a
		// PlcAddress. The other half is kept from the current address.
		get
		{
			return _entity.GetRingStorageEndPointerAddress().ByteNumber;
		}
		set
		{
			if (_entity.GetRingStorageEndPointerAddress().ByteNumber != value)
			{
				RaisePropertyChanging("RingStorageEndPointerByteNumber");
				// Builds a new address instead of changing the old one. With operand 10 and value
				// 4, the new address is data block 10, raw type Word, byte 4.
				_entity.SetRingStorageEndPointerAddress(new PlcAddress(PlcOperand.DataBlock(_entity.GetRingStorageEndPointerAddress().OperandNumber), PlcRawType.Word, value));
				RaisePropertyChanged("RingStorageEndPointerByteNumber");
			}
		}
	}

	[Category("Ring Storage")]
	[DisplayName("End Pointer Operand Number")]
	public int RingStorageEndPointerOperandNumber
	{
		get
		{
			return _entity.GetRingStorageEndPointerAddress().OperandNumber;
		}
		set
		{
			if (_entity.GetRingStorageEndPointerAddress().OperandNumber != value)
			{
				RaisePropertyChanging("RingStorageEndPointerOperandNumber");
				_entity.SetRingStorageEndPointerAddress(new PlcAddress(PlcOperand.DataBlock(value), PlcRawType.Word, _entity.GetRingStorageEndPointerAddress().ByteNumber));
				RaisePropertyChanged("RingStorageEndPointerOperandNumber");
			}
		}
	}

	[Category("Ring Storage")]
	[DisplayName("Interval")]
	public DateTime RingStorageInterval
	{
		get
		{
			DateTime now = DateTime.Now;
			TimeSpan timeOfDay = _entity.GetRingStorageInterval();
			return new DateTime(now.Year, now.Month, now.Day, timeOfDay.Hours, timeOfDay.Minutes, timeOfDay.Seconds, timeOfDay.Milliseconds);
		}
		set
		{
			TimeSpan timeOfDay = value.TimeOfDay;
			if (_entity.GetRingStorageInterval() != timeOfDay)
			{
				RaisePropertyChanging("RingStorageInterval");
				RaisePropertyChanging("RingStorageIntervalInMilliseconds");
				_entity.SetRingStorageInterval(timeOfDay);
				RaisePropertyChanged("RingStorageInterval");
				RaisePropertyChanged("RingStorageIntervalInMilliseconds");
			}
		}
	}

	[Category("Ring Storage")]
	[DisplayName("Interval in Milliseconds")]
	public double RingStorageIntervalInMilliseconds
	{
		get
		{
			return _entity.GetRingStorageInterval().TotalMilliseconds;
		}
		set
		{
			if (_entity.GetRingStorageInterval().TotalMilliseconds != value)
			{
				RaisePropertyChanging("RingStorageIntervalInMilliseconds");
				RaisePropertyChanging("RingStorageInterval");
				_entity.SetRingStorageInterval(TimeSpan.FromMilliseconds(value));
				RaisePropertyChanged("RingStorageIntervalInMilliseconds");
				RaisePropertyChanged("RingStorageInterval");
			}
		}
	}

	[Category("Ring Storage")]
	[DisplayName("Manual Record Byte Offset")]
	public int RingStorageManualRecordByteOffset
	{
		get
		{
			return _entity.GetRingStorageManualRecordByteOffset();
		}
		set
		{
			if (_entity.GetRingStorageManualRecordByteOffset() != value)
			{
				RaisePropertyChanging("RingStorageManualRecordByteOffset");
				_entity.SetRingStorageManualRecordByteOffset(value);
				RaisePropertyChanged("RingStorageManualRecordByteOffset");
			}
		}
	}

	[Category("Ring Storage")]
	[DisplayName("Records")]
	public int RingStorageRecords
	{
		get
		{
			return _entity.GetRingStorageRecords();
		}
		set
		{
			if (_entity.GetRingStorageRecords() != value)
			{
				RaisePropertyChanging("RingStorageRecords");
				_entity.SetRingStorageRecords(value);
				RaisePropertyChanged("RingStorageRecords");
			}
		}
	}

	[Category("Ring Storage")]
	[DisplayName("Start Pointer Byte Number")]
	public int RingStorageStartPointerByteNumber
	{
		get
		{
			return _entity.GetRingStorageStartPointerAddress().ByteNumber;
		}
		set
		{
			if (_entity.GetRingStorageStartPointerAddress().ByteNumber != value)
			{
				RaisePropertyChanging("RingStorageStartPointerByteNumber");
				_entity.SetRingStorageStartPointerAddress(new PlcAddress(PlcOperand.DataBlock(_entity.GetRingStorageStartPointerAddress().OperandNumber), PlcRawType.Word, value));
				RaisePropertyChanged("RingStorageStartPointerByteNumber");
			}
		}
	}

	[Category("Ring Storage")]
	[DisplayName("Start Pointer Operand Number")]
	public int RingStorageStartPointerOperandNumber
	{
		get
		{
			return _entity.GetRingStorageStartPointerAddress().OperandNumber;
		}
		set
		{
			if (_entity.GetRingStorageStartPointerAddress().OperandNumber != value)
			{
				RaisePropertyChanging("RingStorageStartPointerOperandNumber");
				_entity.SetRingStorageStartPointerAddress(new PlcAddress(PlcOperand.DataBlock(value), PlcRawType.Word, _entity.GetRingStorageStartPointerAddress().ByteNumber));
				RaisePropertyChanged("RingStorageStartPointerOperandNumber");
			}
		}
	}

	[Category("General")]
	[DisplayName("Slot")]
	[DefaultValue(0)]
	public int Slot
	{
		get
		{
			return _entity.GetSlot();
		}
		set
		{
			if (_entity.GetSlot() != value)
			{
				RaisePropertyChanging("Slot");
				_entity.SetSlot(value);
				RaisePropertyChanged("Slot");
			}
		}
	}

	[Category("Stack Storage")]
	[DisplayName("Manual Record Byte Offset")]
	public int StackStorageManualRecordByteOffset
	{
		get
		{
			return _entity.GetStackStorageManualRecordByteOffset();
		}
		set
		{
			if (_entity.GetStackStorageManualRecordByteOffset() != value)
			{
				RaisePropertyChanging("StackStorageManualRecordByteOffset");
				_entity.SetStackStorageManualRecordByteOffset(value);
				RaisePropertyChanged("StackStorageManualRecordByteOffset");
			}
		}
	}

	[Category("Stack Storage")]
	[DisplayName("Records")]
	public int StackStorageRecords
	{
		get
		{
			return _entity.GetStackStorageRecords();
		}
		set
		{
			if (_entity.GetStackStorageRecords() != value)
			{
				RaisePropertyChanging("StackStorageRecords");
				_entity.SetStackStorageRecords(value);
				RaisePropertyChanged("StackStorageRecords");
			}
		}
	}

	[Category("Observer")]
	[DisplayName("StorageType")]
	public StorageType StorageType
	{
		get
		{
			return _entity.GetStorage();
		}
		set
		{
			if (_entity.GetStorage() != value)
			{
				RaisePropertyChanging("StorageType");
				_entity.SetStorage(value);
				RaisePropertyChanged("StorageType");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Sub Directory Name")]
	[DefaultValue(null)]
	public string SubDirectoryName
	{
		get
		{
			return _entity.GetSubDirectoryName();
		}
		set
		{
			if (_entity.GetSubDirectoryName() != value)
			{
				char invalidChar = ' ';
				// Null or empty is allowed here and means no subdirectory. Only non-empty text is
				// checked, against GetInvalidPathChars rather than the file-name list, so
				// separators between nested folders are accepted.
				if (!string.IsNullOrEmpty(value))
				{
					char[] invalidPathChars = Path.GetInvalidPathChars();
					foreach (char ch in invalidPathChars)
					{
						if (value.IndexOf(ch) != -1)
						{
							invalidChar = ch;
							break;
						}
					}
				}
				if (invalidChar != ' ')
				{
					SetError("SubDirectoryName", "@ERR_INVALID_FILENAME_CHAR", invalidChar);
					return;
				}
				ClearError("SubDirectoryName");
				RaisePropertyChanging("SubDirectoryName");
				_entity.SetSubDirectoryName(value);
				RaisePropertyChanged("SubDirectoryName");
				RaisePropertyChanged("Records");
				RaisePropertyChanged("FileTasks");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Sub Directory Name Format")]
	[DefaultValue(DirectoryNameFormat.None)]
	public DirectoryNameFormat SubDirectoryNameFormat
	{
		get
		{
			return _subdirectoryFormat;
		}
		set
		{
			// Setting the format writes the subdirectory name again through the SubDirectoryName
			// setter. None clears it and Custom keeps what is there.
			if (_subdirectoryFormat != value)
			{
				RaisePropertyChanging("SubDirectoryNameFormat");
				_subdirectoryFormat = value;
				RaisePropertyChanged("SubDirectoryNameFormat");
				CreateSubDirectoryName();
				RaisePropertyChanged("IsSystemSubDirectoryName");
				RaisePropertyChanged("Records");
				RaisePropertyChanged("FileTasks");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Time Format")]
	public string TimeFormat
	{
		get
		{
			return _entity.GetTimeFormat();
		}
		set
		{
			if (_entity.GetTimeFormat() != value)
			{
				RaisePropertyChanging("TimeFormat");
				_entity.SetTimeFormat(value);
				RaisePropertyChanged("TimeFormat");
			}
		}
	}

	[Category("Logging")]
	[DisplayName("Time Stamp Type")]
	public TimeStampType TimeStampType
	{
		get
		{
			return _entity.GetTimeStamp();
		}
		set
		{
			if (_entity.GetTimeStamp() != value)
			{
				RaisePropertyChanging("TimeStampType");
				_entity.SetTimeStamp(value);
				RaisePropertyChanged("TimeStampType");
			}
		}
	}

	[Category("Timeout")]
	[DisplayName("Transmit")]
	public int TransmitTimeout
	{
		get
		{
			return _entity.GetTransmitTimeout();
		}
		set
		{
			if (_entity.GetTransmitTimeout() != value)
			{
				RaisePropertyChanging("TransmitTimeout");
				_entity.SetTransmitTimeout(value);
				RaisePropertyChanged("TransmitTimeout");
			}
		}
	}

	public BindingList<TriggerViewModel> Triggers
	{
		get
		{
			return _triggers;
		}
	}

	[Category("General")]
	[DisplayName("Channel Type")]
	[DefaultValue(ChannelType.OP)]
	public ChannelType Type
	{
		get
		{
			return _entity.GetChannel();
		}
		set
		{
			if (_entity.GetChannel() != value)
			{
				RaisePropertyChanging("Type");
				_entity.SetChannel(value);
				RaisePropertyChanged("Type");
			}
		}
	}

	[Category("Acknowledgement")]
	[DisplayName("Use")]
	public bool UseAcknowledgement
	{
		get
		{
			return _entity.GetUseAcknowledgement();
		}
		set
		{
			if (_entity.GetUseAcknowledgement() != value)
			{
				RaisePropertyChanging("UseAcknowledgement");
				_entity.SetUseAcknowledgement(value);
				RaisePropertyChanged("UseAcknowledgement");
			}
		}
	}

	[Category("Timeout")]
	[DisplayName("Use Break Detection")]
	public bool UseBreakDetection
	{
		get
		{
			return _entity.GetUseBreakDetection();
		}
		set
		{
			if (_entity.GetUseBreakDetection() != value)
			{
				RaisePropertyChanging("UseBreakDetection");
				_entity.SetUseBreakDetection(value);
				RaisePropertyChanged("UseBreakDetection");
			}
		}
	}

	[Category("Interaction")]
	[DisplayName("Use Life Counter")]
	public bool UseLifeCounter
	{
		get
		{
			return _entity.GetUseLifeCounter();
		}
		set
		{
			if (_entity.GetUseLifeCounter() != value)
			{
				RaisePropertyChanging("UseLifeCounter");
				_entity.SetUseLifeCounter(value);
				RaisePropertyChanged("UseLifeCounter");
			}
		}
	}

	[Category("Ring Storage")]
	[DisplayName("Use Manual Record Byte Offset")]
	public bool UseRingStorageManualRecordByteOffset
	{
		get
		{
			return _entity.GetUseRingStorageManualRecordByteOffset();
		}
		set
		{
			if (_entity.GetUseRingStorageManualRecordByteOffset() != value)
			{
				RaisePropertyChanging("UseRingStorageManualRecordByteOffset");
				_entity.SetUseRingStorageManualRecordByteOffset(value);
				RaisePropertyChanged("UseRingStorageManualRecordByteOffset");
			}
		}
	}

	[Category("Stack Storage")]
	[DisplayName("Use Manual Record Byte Offset")]
	public bool UseStackStorageManualRecordByteOffset
	{
		get
		{
			return _entity.GetUseStackStorageManualRecordByteOffset();
		}
		set
		{
			if (_entity.GetUseStackStorageManualRecordByteOffset() != value)
			{
				RaisePropertyChanging("UseStackStorageManualRecordByteOffset");
				_entity.SetUseStackStorageManualRecordByteOffset(value);
				RaisePropertyChanged("UseStackStorageManualRecordByteOffset");
			}
		}
	}

	public BindingList<VariableViewModel> Variables
	{
		get
		{
			return _variables;
		}
	}

	public void AddTrigger()
	{
		// The number of triggers is capped by the license sample limit. AllowNew on the bound list
		// is updated on every call, so the UI stops offering new rows once the cap is reached.
		bool canAdd = _triggers.Count < LicenseLimits.GetSampleLimit();
		Triggers.AllowNew = canAdd;
		if (!canAdd)
		{
			return;
		}
		// The new trigger's name fills the localized "New Name" pattern with a number one above
		// the highest trailing number among existing trigger names.
		TriggerViewModel viewModel = new TriggerViewModel(Lorvirix.StringHelper.Format(LocalizationManager.Localize("New Name", null), GetNewTriggerNumber()), _triggers);
		_triggers.Add(viewModel);
		// The new trigger is selected so the editor shows it right away.
		_entity.GetTriggers().Add(viewModel.Trigger);
		CurrentTrigger = viewModel;
	}

	public void AddVariable()
	{
		// The row limit from the license caps the number of variables in the same way that the
		// sample limit caps triggers.
		bool canAdd = _variables.Count < LicenseLimits.GetRowLimit();
		Variables.AllowNew = canAdd;
		if (canAdd)
		{
			// If the grid's AddNew already created a variable through OnVariableAddingNew, that
			// object is reused. The Contains check stops it from being added a second time when
			// AddNew has already put it in the list.
			VariableViewModel variable = _newVariable;
			if (variable == null)
			{
				variable = CreateNextVariable();
			}
			if (!_variables.Contains(variable))
			{
				_variables.Add(variable);
			}
			CurrentVariable = variable;
			_newVariable = null;
		}
	}

	/// <summary>
	/// Copies every setting from another channel through the public setters, so each value is
	/// validated, stored and announced as a normal edit would be. Then it rebuilds the triggers and
	/// variables as independent copies.
	/// </summary>
	public void CopyFrom(ChannelViewModel channel)
	{
		Lorvirix.Guard.DenyNull(channel, "channel", false);
		Type = channel.Type;
		// The text mirrors are copied instead of the typed addresses, so the parsing setters
		// update the entity only when the source text parses.
		AddressValue = channel.AddressValue;
		Rack = channel.Rack;
		Slot = channel.Slot;
		// DeviceType comes after Rack and Slot. Its setter raises Rack and Slot changes if the
		// entity adjusts them when the device kind changes.
		DeviceType = channel.DeviceType;
		AutostartIsEnabled = channel.AutostartIsEnabled;
		ConnectTimeout = channel.ConnectTimeout;
		ReceiveTimeout = channel.ReceiveTimeout;
		TransmitTimeout = channel.TransmitTimeout;
		UseBreakDetection = channel.UseBreakDetection;
		BreakDetectionTimeout = channel.BreakDetectionTimeout;
		UseLifeCounter = channel.UseLifeCounter;
		LifeCounterAddressValue = channel.LifeCounterAddressValue;
		LifeCounterInterval = channel.LifeCounterInterval;
		// This and the LifeCounterInterval line before it write the same stored interval. The
		// millisecond value is assigned last, so it is the one that stays.
		LifeCounterIntervalInMilliseconds = channel.LifeCounterIntervalInMilliseconds;
		EventLogRecordLimit = channel.EventLogRecordLimit;
		UseAcknowledgement = channel.UseAcknowledgement;
		AcknowledgementAddressValue = channel.AcknowledgementAddressValue;
		AcknowledgementType = channel.AcknowledgementType;
		FileFormat = channel.FileFormat;
		// FileFormat, FileName and FileNameFormat are set in this order. For a generated format
		// the last setter builds the name again; for Custom the copied name stays.
		FileName = channel.FileName;
		FileNameFormat = channel.FileNameFormat;
		SubDirectoryName = channel.SubDirectoryName;
		SubDirectoryNameFormat = channel.SubDirectoryNameFormat;
		DirectoryPath = channel.DirectoryPath;
		LoggerMode = channel.LoggerMode;
		LoggerOptions = channel.LoggerOptions;
		IncludeTimeStamp = channel.IncludeTimeStamp;
		TimeStampType = channel.TimeStampType;
		DateTimeFormat = channel.DateTimeFormat;
		DateFormat = channel.DateFormat;
		TimeFormat = channel.TimeFormat;
		StorageType = channel.StorageType;
		StackStorageRecords = channel.StackStorageRecords;
		StackStorageManualRecordByteOffset = channel.StackStorageManualRecordByteOffset;
		UseStackStorageManualRecordByteOffset = channel.UseStackStorageManualRecordByteOffset;
		RingStorageRecords = channel.RingStorageRecords;
		RingStorageInterval = channel.RingStorageInterval;
		RingStorageIntervalInMilliseconds = channel.RingStorageIntervalInMilliseconds;
		RingStorageManualRecordByteOffset = channel.RingStorageManualRecordByteOffset;
		UseRingStorageManualRecordByteOffset = channel.UseRingStorageManualRecordByteOffset;
		RingStorageStartPointerOperandNumber = channel.RingStorageStartPointerOperandNumber;
		RingStorageStartPointerByteNumber = channel.RingStorageStartPointerByteNumber;
		RingStorageEndPointerOperandNumber = channel.RingStorageEndPointerOperandNumber;
		RingStorageEndPointerByteNumber = channel.RingStorageEndPointerByteNumber;
		// Trigger list events are turned off while the list is rebuilt. The entity's trigger
		// collection is cleared and filled by hand alongside it.
		_triggers.RaiseListChangedEvents = false;
		_triggers.Clear();
		_entity.GetTriggers().Clear();
		TriggerViewModel source;
		TriggerViewModel linked;
		// First pass: each source trigger is copied and its copy stored under the source Id. The
		// copy sits at the same index as its source, which the second pass relies on.
		Dictionary<Guid, TriggerViewModel> copies = new Dictionary<Guid, TriggerViewModel>();
		foreach (TriggerViewModel trigger in channel._triggers)
		{
			TriggerViewModel copy = trigger.CopyWithTriggers(_triggers);
			copies.Add(trigger.Id, copy);
			_triggers.Add(copy);
			_entity.GetTriggers().Add(copy.Trigger);
		}
		// Second pass: start and stop references that point to other triggers of the source
		// channel are redirected to the matching copies. The default triggers and null references
		// are left as CopyWithTriggers produced them.
		for (int i = 0; i < channel._triggers.Count; i++)
		{
			source = channel._triggers[i];
			if (source.StartTrigger != TriggerViewModel.DefaultStartTrigger() && source.StartTrigger != null && copies.TryGetValue(source.StartTrigger.Id, out linked))
			{
				_triggers[i].StartTriggerId = linked.Id;
			}
			if (source.StopTrigger != TriggerViewModel.DefaultStopTrigger() && source.StopTrigger != null && copies.TryGetValue(source.StopTrigger.Id, out linked))
			{
				_triggers[i].StopTriggerId = linked.Id;
			}
		}
		_currentTrigger = _triggers.FirstOrDefault();
		_triggers.RaiseListChangedEvents = true;
		// With events off, Clear and Add do not reach OnVariablesListChanged. That is why the
		// entity's variable collection is cleared and filled here by hand, using each duplicate's
		// Variable.
		_variables.RaiseListChangedEvents = false;
		_variables.Clear();
		_entity.GetVariables().Clear();
		foreach (VariableViewModel variable in channel._variables)
		{
			VariableViewModel copy = variable.Duplicate();
			_variables.Add(copy);
			_entity.GetVariables().Add(copy.Variable);
		}
		_currentVariable = _variables.FirstOrDefault();
		_variables.RaiseListChangedEvents = true;
	}

	/// <summary>
	/// Suggests the next variable for the grid. With an empty list it gets a numbered default name.
	/// Otherwise it continues from the last variable: its name number plus one, the same type,
	/// enabled state, format and length, and an address placed right after it.
	/// </summary>
	public VariableViewModel CreateNextVariable()
	{
		VariableViewModel variable = null;
		if (_variables.Count == 0)
		{
			variable = new VariableViewModel(GetNewVariableName(null));
		}
		else
		{
			VariableViewModel previous = _variables[_variables.Count - 1];
			variable = new VariableViewModel(GetNewVariableName(previous.Name));
			variable.IsEnabled = previous.IsEnabled;
			PlcAddress address = previous.Address;
			PlcAddress nextAddress = null;
			int? length = previous.Length;
			// For Bit addresses the step (Length when set, otherwise 1) is the third Offset
			// argument. For other raw types the step is the second argument: the raw-type size, or
			// Length times that size.
			switch (address.RawType)
			{
			case PlcRawType.Bit:
				nextAddress = ((!length.HasValue) ? address.Offset(0, 0, 1) : address.Offset(0, 0, length.Value));
				break;
			default:
				{
					int size = PlcRawTypes.GetSize(address.RawType);
					// String lengths get two extra units before the step is worked out. If GetSize
					// returned 1, a string of Length 10 would move the next address by 12. A null
					// length stays null.
					if (previous.Type == VariableType.String)
					{
						length += 2;
					}
					nextAddress = ((!length.HasValue) ? address.Offset(0, size) : address.Offset(0, length.Value * size));
					break;
				}
			}
			variable.Type = previous.Type;
			variable.Address = nextAddress;
			variable.Format = previous.Format.CloneFormat();
			// This copies the original Length. The +2 above changed only the local copy.
			variable.Length = previous.Length;
		}
		return variable;
	}

	void IChannelView.Close()
	{
	}

	void IChannelView.DisablePulse()
	{
	}

	/// <summary>
	/// Called by the device monitor with a batch of records. Variable snapshots go into Records,
	/// device events into EventRecords, and Exception becomes the exception of the first error
	/// event in the batch. A batch with no error sets it to null.
	/// </summary>
	void IChannelView.Write(object e)
	{
		IEnumerable<LogRecord> records = e as IEnumerable<LogRecord>;
		if (records != null)
		{
			AddRecords(_records, records.OfType<PlcVariableCollection>());
			IEnumerable<DeviceEvent> events = records.OfType<DeviceEvent>();
			AddRecords(_eventRecords, events);
			IEnumerable<DeviceEvent> errors = from v in events
				where v.Type == EventRecordType.Error
				select v;
			Exception = (from v in errors
				select v.Exception).FirstOrDefault();
		}
	}

	public void RefreshConnectionState(ChannelData data)
	{
		// If a session is already running it is left as it is. Otherwise the target is set,
		// earlier errors are cleared, and IsLogging is true only for the length of the refresh,
		// with finally restoring it even on failure.
		bool wasLogging = _isLogging;
		if (!wasLogging)
		{
			_entity.SetTargetKind(data);
			Exception = null;
		}
		// This object is inserted at position 0 of the observers, so it sees records before any
		// observer that was added earlier.
		if (!_entity.BuildRecorder().GetObservers().Contains(this))
		{
			_entity.BuildRecorder().GetObservers().Insert(0, this);
		}
		try
		{
			if (!wasLogging)
			{
				IsLogging = true;
			}
			_entity.BuildRecorder().RefreshConnectionState();
		}
		catch (Exception exception)
		{
			Exception = exception;
		}
		finally
		{
			if (!wasLogging)
			{
				IsLogging = false;
			}
		}
		// The error dialog shows whatever Exception holds afterwards. If logging was already
		// running, Exception is not reset first, so a value set earlier also leads to the dialog.
		if (HasException)
		{
			MessageDialog.ShowError(Lorvirix.StringHelper.Format(LocalizationManager.Localize("ChannelErrorMessage", null), ExceptionText));
		}
	}

	public void RemoveCurrentTrigger()
	{
		// Removes the selected trigger from the settings and the list. Any trigger that used it as
		// a start or stop trigger gets Guid.Empty instead.
		int index = _triggers.IndexOf(_currentTrigger);
		if (index != -1)
		{
			_entity.GetTriggers().Remove(_currentTrigger.Trigger);
			foreach (TriggerViewModel trigger in _triggers)
			{
				if (trigger.StartTrigger == _currentTrigger)
				{
					trigger.StartTriggerId = Guid.Empty;
				}
				if (trigger.StopTrigger == _currentTrigger)
				{
					trigger.StopTriggerId = Guid.Empty;
				}
			}
			_triggers.RemoveAt(index);
			// Selection moves to the trigger that takes the removed one's index, or to the new
			// last trigger, or to nothing. Removing index 2 of 3 selects index 1; removing index 0
			// of 3 selects the trigger that was at index 1.
			if (index < _triggers.Count)
			{
				CurrentTrigger = _triggers[index];
			}
			else if (index >= _triggers.Count && _triggers.Count != 0)
			{
				CurrentTrigger = _triggers[--index];
			}
			else
			{
				CurrentTrigger = null;
			}
		}
	}

	public void ReplaceText(string oldText, ChannelTextProperty textPropertyType, string newText)
	{
		// Does nothing unless both texts are non-empty. Address mode replaces the text in each
		// address's string form and keeps the result only if it parses to the same raw type.
		// Replacing "DB1" with "DB2" turns "DB1.DBW4" into "DB2.DBW4", and it also turns "DB10..."
		// into "DB20...".
		if (!string.IsNullOrEmpty(oldText) && !string.IsNullOrEmpty(newText))
		{
			foreach (VariableViewModel variable in _variables)
			{
				if (textPropertyType == ChannelTextProperty.Address)
				{
					PlcAddress result;
					if (PlcAddress.TryParse(variable.Address.ToString().Replace(oldText, newText), out result) && result.RawType == variable.Address.RawType)
					{
						variable.Address = result;
					}
				}
				else if (textPropertyType == ChannelTextProperty.Name)
				{
					string name = variable.Name;
					variable.Name = name.Replace(oldText, newText);
				}
			}
		}
	}

	void IChannelView.Pulse()
	{
	}

	public void BrowseDirectory()
	{
		using FolderBrowserDialog dialog = new FolderBrowserDialog();
		dialog.Description = LocalizationManager.Localize("Directory Path", null);
		dialog.ShowNewFolderButton = true;
		if (!string.IsNullOrEmpty(DirectoryPath))
		{
			dialog.SelectedPath = DirectoryPath;
		}
		if (dialog.ShowDialog() == DialogResult.OK)
		{
			DirectoryPath = dialog.SelectedPath;
		}
	}

	public void StartLoggingDefault()
	{
		// Starts again with the target kind already stored in the settings.
		StartLoggingWithHandlers(_entity.GetTargetKind());
	}

	public void StartLoggingWithHandlers(ChannelData data)
	{
		// Calls made while a session is running are ignored. Otherwise it sets the target, clears
		// the last error and the two record lists, and registers this object as the first
		// observer.
		if (!_isLogging)
		{
			_entity.SetTargetKind(data);
			Exception = null;
			_eventRecords.Clear();
			_records.Clear();
			DeviceMonitor monitor = _entity.BuildRecorder();
			if (!monitor.GetObservers().Contains(this))
			{
				monitor.GetObservers().Insert(0, this);
			}
			try
			{
				// Removing before adding keeps exactly one subscription over repeated starts.
				// Delegates compare equal by target and method, so the new delegate instance
				// removes the earlier one.
				monitor.RemoveErrorHandler(new EventHandler<ExceptionEventArgs>(OnLoggerError));
				monitor.AddErrorHandler(new EventHandler<ExceptionEventArgs>(OnLoggerError));
				// IsLogging turns true only after Load returns. A failure is stored in Exception
				// and leaves the channel not logging.
				monitor.Load();
				IsLogging = true;
			}
			catch (Exception exception)
			{
				Exception = exception;
				IsLogging = false;
			}
		}
	}

	public Thread StopLoggingInBackground()
	{
		// Unloading runs on a new thread named after the channel, and that thread is returned so
		// that callers can Join it. The method returns null when nothing is logging.
		if (_isLogging)
		{
			Thread thread = new Thread(StopLogging);
			thread.Name = "ChannelWorker " + _entity.GetLogName();
			thread.Start();
			return thread;
		}
		return null;
	}

	public void ReadDeviceInfo(ChannelData data)
	{
		string message;
		try
		{
			// Exception is cleared before the read, so the error dialog below shows only a failure
			// from this call.
			_entity.SetTargetKind(data);
			Exception = null;
			DeviceInfo = _entity.GetDevice().GetInfo();
			bool isEmpty = false;
			// When the device reports none of the listed fields, the information dialog is shown
			// with the no-info message key instead of the normal one.
			if (!_deviceInfo.HasCopyright && !_deviceInfo.HasLocation && !_deviceInfo.HasMemoryCardSerial && !_deviceInfo.HasModuleName && !_deviceInfo.HasModuleSerial && !_deviceInfo.HasModuleType && !_deviceInfo.HasName && !_deviceInfo.HasPlantId && !_deviceInfo.HasTime)
			{
				isEmpty = true;
			}
			MessageDialog.ShowInformation(isEmpty ? "NoDeviceInfoMessage" : "DeviceInfoMessage");
		}
		catch (Exception ex)
		{
			// On failure, DeviceInfo is reset so that no stale information from an earlier read
			// remains bound.
			DeviceInfo = null;
			Exception = ex;
		}
		message = ExceptionText;
		if (!string.IsNullOrEmpty(message))
		{
			MessageDialog.ShowError(Lorvirix.StringHelper.Format(LocalizationManager.Localize("DeviceInfoErrorMessage", null), message));
		}
	}

	public override string ToString()
	{
		// Bound controls show the channel by its log name. The base type name is used only while
		// no name is set.
		if (!string.IsNullOrEmpty(_entity.GetLogName()))
		{
			return _entity.GetLogName();
		}
		return base.ToString();
	}

	public void Touch()
	{
	}

	private int GetNewTriggerNumber()
	{
		// Gives one more than the highest trailing number among the trigger names, and at least 1.
		// For names "New 1", "New 3" and "X" the result is 4.
		int number = 1;
		foreach (TriggerViewModel trigger in _triggers)
		{
			int trailingNumber = GetNumber(trigger.Name);
			if (trailingNumber < number)
			{
				continue;
			}
			number = trailingNumber + 1;
		}
		return number;
	}

	/// <summary>
	/// Without a name it scans all variables as GetNewTriggerNumber does for triggers. With a name
	/// it only increases that name's own trailing number, so "Temp 4" gives 5 and "Temp" gives 1.
	/// </summary>
	private int GetNewVariableNumber(string name)
	{
		int number = 1;
		if (string.IsNullOrEmpty(name))
		{
			foreach (VariableViewModel variable in _variables)
			{
				int trailingNumber = GetNumber(variable.Name);
				if (trailingNumber < number)
				{
					continue;
				}
				number = trailingNumber + 1;
			}
		}
		else
		{
			int trailingNumber = GetNumber(name);
			if (trailingNumber >= number)
			{
				number = trailingNumber + 1;
			}
		}
		return number;
	}

	/// <summary>
	/// Builds a name from the given one by swapping its trailing number. "Temp 4" becomes "Temp 5",
	/// and "Temp", which has no number, becomes "Temp 1". A null name uses the localized "New Name"
	/// pattern instead.
	/// </summary>
	private string GetNewVariableName(string name)
	{
		int newVariableNumber = GetNewVariableNumber(name);
		if (string.IsNullOrEmpty(name))
		{
			name = LocalizationManager.Localize("New Name", null);
			return Lorvirix.StringHelper.Format(name, newVariableNumber);
		}
		int separator = name.LastIndexOf(' ');
		int result;
		if (separator == -1 || !int.TryParse(name.Substring(separator + 1), out result))
		{
			return Lorvirix.StringHelper.Format("{0} {1}", name, newVariableNumber);
		}
		return Lorvirix.StringHelper.Format("{0} {1}", name.Substring(0, separator), newVariableNumber);
	}

	/// <summary>
	/// Reads the integer after the last space. It gives -1 when there is no space or the suffix
	/// does not parse, so "Value 7" gives 7 while "Value" and "Value 7a" give -1.
	/// </summary>
	private int GetNumber(string name)
	{
		int separator = name.LastIndexOf(' ');
		if (separator != -1)
		{
			int result;
			if (int.TryParse(name.Substring(separator + 1), out result))
			{
				return result;
			}
		}
		return -1;
	}

	private void OnLoggerError(object sender, ExceptionEventArgs e)
	{
		// Logger errors may be raised on a monitor thread. The stop and the error are posted to
		// the synchronizing object's thread when one needs it, and otherwise they are handled
		// right away. Stopping is started before Exception is set.
		ISynchronizeInvoke synchronizingObject = SynchronizingObject;
		if (synchronizingObject != null && synchronizingObject.InvokeRequired)
		{
			synchronizingObject.BeginInvoke(new Action(() =>
			{
				StopLoggingInBackground();
				Exception = e.Error;
			}), null);
			return;
		}
		StopLoggingInBackground();
		Exception = e.Error;
	}

	private void OnVariableAddingNew(object sender, AddingNewEventArgs e)
	{
		// Called by BindingList.AddNew. It supplies the suggested next variable and remembers it
		// so that AddVariable can reuse the same object.
		_newVariable = CreateNextVariable();
		e.NewObject = _newVariable;
	}

	private void OnVariablesListChanged(object sender, ListChangedEventArgs e)
	{
		// Keeps the entity's variable collection in the same order as the bound list. A reset
		// rebuilds it, an add inserts at the same index and a delete removes at that index. Other
		// change types, such as item edits, are ignored.
		ItemByIdCollection mappings = _entity.GetVariables();
		if (e.ListChangedType == ListChangedType.Reset)
		{
			mappings.Clear();
			ISynchronizeInvoke synchronizingObject = SynchronizingObject;
			foreach (VariableViewModel variable in _variables)
			{
				// Every variable in the list, and each one added later, gets this channel's
				// synchronizing object.
				variable.SynchronizingObject = synchronizingObject;
				mappings.Add(variable.Variable);
			}
		}
		else if (e.ListChangedType == ListChangedType.ItemAdded)
		{
			VariableViewModel variable = _variables[e.NewIndex];
			variable.SynchronizingObject = SynchronizingObject;
			mappings.Insert(e.NewIndex, variable.Variable);
		}
		else if (e.ListChangedType == ListChangedType.ItemDeleted)
		{
			mappings.RemoveAt(e.NewIndex);
		}
	}

	private void AddRecords<T>(BindingList<T> list, IEnumerable<T> items) where T : LogRecord
	{
		// Trims entries from the end of the list (the oldest) until the count is below the license
		// record limit, then inserts each new item at index 0 so the newest come first. With a
		// limit of 3 and three entries, one entry is removed and the new item goes on top.
		Action update = () =>
		{
			while (list.Count >= LicenseLimits.GetRecordLimit())
			{
				list.RemoveAt(list.Count - 1);
			}
			foreach (T item in items)
			{
				list.Insert(0, item);
			}
		};
		ISynchronizeInvoke synchronizingObject = SynchronizingObject;
		// When marshalling is needed, the update is posted with BeginInvoke and this method
		// returns before it runs. The items are enumerated on the UI thread at that later time.
		if (synchronizingObject != null && synchronizingObject.InvokeRequired)
		{
			synchronizingObject.BeginInvoke(update, null);
			return;
		}
		update();
	}

	private void CreateFileName()
	{
		// Maps the format to the token stored as the file name. Custom has no case, so the current
		// name stays. Each assignment goes through the validating FileName setter.
		switch (_fileNameFormat)
		{
		case FileNameFormat.Date:
			FileName = "@DATETIME";
			break;
		case FileNameFormat.DateTime:
			FileName = "@DATETIMEWITHMILLISECONDS";
			break;
		case FileNameFormat.ChannelNameWithDate:
			FileName = "@CHANNELNAMEWITHDATETIME";
			break;
		case FileNameFormat.ChannelNameWithDateTime:
			FileName = "@CHANNELNAMEWITHMILLISECONDS";
			break;
		}
	}

	private void CreateFileNameFormat()
	{
		// Reverses CreateFileName when loading. Any name that is not one of the four tokens is
		// treated as a custom name.
		switch (FileName)
		{
		case "@DATETIME":
			_fileNameFormat = FileNameFormat.Date;
			break;
		case "@DATETIMEWITHMILLISECONDS":
			_fileNameFormat = FileNameFormat.DateTime;
			break;
		case "@CHANNELNAMEWITHDATETIME":
			_fileNameFormat = FileNameFormat.ChannelNameWithDate;
			break;
		case "@CHANNELNAMEWITHMILLISECONDS":
			_fileNameFormat = FileNameFormat.ChannelNameWithDateTime;
			break;
		default:
			_fileNameFormat = FileNameFormat.Custom;
			break;
		}
	}

	private void CreateSubDirectoryName()
	{
		// Same mapping as for file names, plus None, which clears the subdirectory name. Custom
		// leaves the name as it is.
		switch (_subdirectoryFormat)
		{
		case DirectoryNameFormat.None:
			SubDirectoryName = null;
			break;
		case DirectoryNameFormat.Date:
			SubDirectoryName = "@DATETIME";
			break;
		case DirectoryNameFormat.DateTime:
			SubDirectoryName = "@DATETIMEWITHMILLISECONDS";
			break;
		case DirectoryNameFormat.ChannelNameWithDate:
			SubDirectoryName = "@CHANNELNAMEWITHDATETIME";
			break;
		case DirectoryNameFormat.ChannelNameWithDateTime:
			SubDirectoryName = "@CHANNELNAMEWITHMILLISECONDS";
			break;
		}
	}

	private void CreateSubDirectoryNameFormat()
	{
		// Reverses CreateSubDirectoryName. A null name means None, and any other text that is not
		// a token means Custom.
		switch (SubDirectoryName)
		{
		case "@DATETIME":
			_subdirectoryFormat = DirectoryNameFormat.Date;
			break;
		case "@DATETIMEWITHMILLISECONDS":
			_subdirectoryFormat = DirectoryNameFormat.DateTime;
			break;
		case "@CHANNELNAMEWITHDATETIME":
			_subdirectoryFormat = DirectoryNameFormat.ChannelNameWithDate;
			break;
		case "@CHANNELNAMEWITHMILLISECONDS":
			_subdirectoryFormat = DirectoryNameFormat.ChannelNameWithDateTime;
			break;
		case null:
			_subdirectoryFormat = DirectoryNameFormat.None;
			break;
		default:
			// This branch assigns through the property, not the field, so it raises the format
			// change events and calls CreateSubDirectoryName, which leaves a Custom name
			// unchanged.
			SubDirectoryNameFormat = DirectoryNameFormat.Custom;
			break;
		}
	}

	/// <summary>
	/// Runs on the thread started by StopLoggingInBackground. An Unload failure is kept in
	/// Exception, and IsLogging is cleared in every case, so its change events are raised on that
	/// worker thread.
	/// </summary>
	private void StopLogging()
	{
		try
		{
			_entity.BuildRecorder().Unload();
		}
		catch (Exception exception)
		{
			Exception = exception;
		}
		IsLogging = false;
	}
}
