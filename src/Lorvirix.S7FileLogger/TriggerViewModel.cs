/*
 * Wraps a TriggerConfig for property-grid editing, mapping display-friendly properties onto config
 * fields and raising change notifications around writes. Each trigger can depend on a start
 * trigger and a stop trigger. Their Guids are stored in the config, while the matching view models
 * are looked up in a shared triggers sequence. When no match is found, two shared placeholder
 * instances with localized default names are used. Address and AddressValue are kept in step, and
 * the address is normalized to a bit address whenever the type is Flag. Dependencies resolve
 * through ResolveDependencies or the ID setters once the sequence holds the peers, and
 * CopyWithTriggers rebuilds a trigger against another sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.ComponentModel;
using Lorvirix.Globalization;
using Lorvirix.S7FileLogger;

sealed class TriggerViewModel : ViewModel
{
  /// <summary>
  /// Placeholders shared by every instance and created on first request. They stand for "no
  /// dependency" and map to Guid.Empty in the ID setters.
  /// </summary>
  private static TriggerViewModel _defaultStartTrigger;
  private static TriggerViewModel _defaultStopTrigger;

  /// <summary>
  /// Text form of the address, as typed or as last normalized. It may hold text that does not
  /// parse, while the config keeps the last valid address.
  /// </summary>
  private string _addressValue;
  private TriggerConfig _triggerSettings;
  /// <summary>
  /// Peer triggers searched when resolving StartTriggerId and StopTriggerId. The sequence is kept
  /// as given and re-enumerated on each lookup, so peers added to it later can still be found.
  /// </summary>
  private IEnumerable<TriggerViewModel> _triggers;
  /// <summary>
  /// Resolved dependency models. The StartTrigger and StopTrigger setters keep a PropertyChanged
  /// handler attached to whichever model is current.
  /// </summary>
  private TriggerViewModel _startTriggerModel;
  private TriggerViewModel _stopTriggerModel;

  /// <summary>
  /// Starts a new config with the given name and points both dependencies at the shared
  /// placeholders. The fields are set directly, so no handler is attached to the placeholders here.
  /// </summary>
  public TriggerViewModel(string name, IEnumerable<TriggerViewModel> triggers) : this(name)
  {
    Guard.DenyNull(triggers, nameof(triggers));
    _triggers = triggers;
    _startTriggerModel = DefaultStartTrigger();
    _stopTriggerModel = DefaultStopTrigger();
  }

  /// <summary>
  /// Wraps an existing config and copies its address into text form. Stored dependency IDs are then
  /// resolved through the setters, so handlers get attached.
  /// </summary>
  public TriggerViewModel(TriggerConfig triggerSettings, IEnumerable<TriggerViewModel> triggers) : base()
  {
    Guard.DenyNull(triggerSettings, nameof(triggerSettings));
    Guard.DenyNull(triggers, nameof(triggers));
    _triggerSettings = triggerSettings;
    _triggers = triggers;

    if (_triggerSettings.TriggerAddress != null)
    {
      _addressValue = _triggerSettings.TriggerAddress.ToString();
    }

    // The IDs resolve only if triggers already holds the referenced peers; otherwise the
    // placeholders are used. ResolveDependencies can be called again later.
    ResolveDependencies();
  }

  /// <summary>
  /// Shared by the public name constructor and the placeholders. It leaves _triggers and both
  /// dependency models unset.
  /// </summary>
  private TriggerViewModel(string name) : base()
  {
    Guard.DenyNullOrEmpty(name, nameof(name));
    _triggerSettings = new TriggerConfig(name);
    _addressValue = _triggerSettings.TriggerAddress.ToString();
  }

  /// <summary>
  /// Creates the placeholder on the first call and returns the same instance afterwards, which lets
  /// the ID setters recognize it by comparison.
  /// </summary>
  public static TriggerViewModel DefaultStartTrigger()
  {
    if (_defaultStartTrigger == null)
    {
      _defaultStartTrigger = new TriggerViewModel(LocalizationManager.Localize(Literals.Content.DefaultStartTriggerName));
    }
    return _defaultStartTrigger;
  }

  public static TriggerViewModel DefaultStopTrigger()
  {
    if (_defaultStopTrigger == null)
    {
      _defaultStopTrigger = new TriggerViewModel(LocalizationManager.Localize(Literals.Content.DefaultStopTriggerName));
    }
    return _defaultStopTrigger;
  }

  /// <summary>
  /// Setting the address stores its normalized form and rewrites AddressValue from it, announcing
  /// both properties before and after the write. Null clears the text as well. The equality check
  /// uses the incoming value, before normalization.
  /// </summary>
  [Category("Flag/Value/Conditional Trigger")]
  [DisplayName("Address")]
  [DefaultValue(null)]
  [TypeConverter(typeof(PlcAddressConverter))]
  public PlcAddress Address
  {
    get { return _triggerSettings.TriggerAddress; }
    set
    {
      if (_triggerSettings.TriggerAddress != value)
      {
        RaisePropertyChanging(nameof(Address));
        RaisePropertyChanging(nameof(AddressValue));
        _triggerSettings.TriggerAddress = GetNormalizedPlcAddress(value);

        if (value == null)
        {
          _addressValue = null;
        }
        else
        {
          // The text comes from the normalized address, so with Type Flag an address given without
          // bit form is shown back as a bit address.
          _addressValue = _triggerSettings.TriggerAddress.ToString();
        }

        RaisePropertyChanged(nameof(Address));
        RaisePropertyChanged(nameof(AddressValue));
      }
    }
  }

  /// <summary>
  /// Accepts any text: it is stored and announced first. The config address changes only when the
  /// text parses, so invalid input stays visible without touching the config.
  /// </summary>
  [Category("Flag/Value/Conditional Trigger")]
  [DisplayName("Address Value")]
  public string AddressValue
  {
    get { return _addressValue; }
    set
    {
      if (_addressValue != value)
      {
        RaisePropertyChanging(nameof(AddressValue));
        _addressValue = value;
        RaisePropertyChanged(nameof(AddressValue));

        // Parse address directly
        if (!EnumerableExtensions.IsNullOrEmpty(_addressValue))
        {
          PlcAddress address = null;

          // On success the Address setter may replace _addressValue with the normalized form,
          // raising AddressValue a second time.
          if (PlcAddress.TryParse(_addressValue, out address))
          {
            // intentionally using setter (important, don't replace it)
            Address = address;
          }
        }
      }
    }
  }

  /// <summary>
  /// Stored in the config's FlagInitialValue.
  /// </summary>
  [Category("Flag Trigger")]
  [DisplayName("Auto Reset")]
  public bool AutoReset
  {
    get { return _triggerSettings.FlagInitialValue; }
    set
    {
      if (_triggerSettings.FlagInitialValue != value)
      {
        RaisePropertyChanging(nameof(AutoReset));
        _triggerSettings.FlagInitialValue = value;
        RaisePropertyChanged(nameof(AutoReset));
      }
    }
  }

  /// <summary>
  /// Stored in the config's ExtendedFormat flag.
  /// </summary>
  [Category("General")]
  [DisplayName("Controls File Creation")]
  [DefaultValue(true)]
  public bool ControlsFileCreation
  {
    get { return _triggerSettings.ExtendedFormat; }
    set
    {
      if (_triggerSettings.ExtendedFormat != value)
      {
        RaisePropertyChanging(nameof(ControlsFileCreation));
        _triggerSettings.ExtendedFormat = value;
        RaisePropertyChanged(nameof(ControlsFileCreation));
      }
    }
  }

  [Category("General")]
  [DisplayName("Controls Logging")]
  [DefaultValue(true)]
  public bool ControlsLogging
  {
    get { return _triggerSettings.ControlsLogging; }
    set
    {
      if (_triggerSettings.ControlsLogging != value)
      {
        RaisePropertyChanging(nameof(ControlsLogging));
        _triggerSettings.ControlsLogging = value;
        RaisePropertyChanged(nameof(ControlsLogging));
      }
    }
  }

  /// <summary>
  /// Presents Timeout as a DateTime on today's date. The day part of the TimeSpan is not shown, so
  /// a timeout of 1 day 2 hours reads as 02:00.
  /// </summary>
  [Category("Behaviour")]
  [DisplayName("Duration")]
  public DateTime Duration
  {
    get
    {
      var now = DateTime.Now;
      var duration = _triggerSettings.Timeout;
      return new DateTime(now.Year, now.Month, now.Day, duration.Hours, duration.Minutes, duration.Seconds, duration.Milliseconds);
    }
    set
    {
      // Only the time of day is kept, so values set here stay under 24 hours.
      // DurationInMilliseconds is announced too because it reads the same Timeout.
      var duration = value.TimeOfDay;
      if (_triggerSettings.Timeout != duration)
      {
        RaisePropertyChanging(nameof(Duration));
        RaisePropertyChanging(nameof(DurationInMilliseconds));
        _triggerSettings.Timeout = duration;
        RaisePropertyChanged(nameof(Duration));
        RaisePropertyChanged(nameof(DurationInMilliseconds));
      }
    }
  }

  [Category("Behaviour")]
  [DisplayName("Duration in Milliseconds")]
  public double DurationInMilliseconds
  {
    // Full Timeout in milliseconds, days included. For example, 90000 sets a timeout of 1 minute
    // 30 seconds, which Duration shows as 00:01:30.
    get { return _triggerSettings.Timeout.TotalMilliseconds; }
    set
    {
      if (_triggerSettings.Timeout.TotalMilliseconds != value)
      {
        RaisePropertyChanging(nameof(DurationInMilliseconds));
        RaisePropertyChanging(nameof(Duration));
        _triggerSettings.Timeout = TimeSpan.FromMilliseconds(value);
        RaisePropertyChanged(nameof(DurationInMilliseconds));
        RaisePropertyChanged(nameof(Duration));
      }
    }
  }

  /// <summary>
  /// Stored as the config's CompareValue and paired with IsEqualsConditionEnabled, which maps to
  /// UseValueMatch.
  /// </summary>
  [Category("Conditional Trigger")]
  [DisplayName("Equals Condition")]
  public int EqualsCondition
  {
    get { return _triggerSettings.CompareValue; }
    set
    {
      if (_triggerSettings.CompareValue != value)
      {
        RaisePropertyChanging(nameof(EqualsCondition));
        _triggerSettings.CompareValue = value;
        RaisePropertyChanged(nameof(EqualsCondition));
      }
    }
  }

  [Category("Flag Trigger")]
  [DisplayName("Condition")]
  public bool FlagCondition
  {
    get { return _triggerSettings.FlagCondition; }
    set
    {
      if (_triggerSettings.FlagCondition != value)
      {
        RaisePropertyChanging(nameof(FlagCondition));
        _triggerSettings.FlagCondition = value;
        RaisePropertyChanged(nameof(FlagCondition));
      }
    }
  }

  /// <summary>
  /// The greater-than bound is stored in the config's LowerValue, switched by UseLower and made
  /// inclusive by LowerInclusive. The lower-than side uses the Upper fields.
  /// </summary>
  [Category("Conditional Trigger")]
  [DisplayName("Greater Condition")]
  public int GreaterCondition
  {
    get { return _triggerSettings.LowerValue; }
    set
    {
      if (_triggerSettings.LowerValue != value)
      {
        RaisePropertyChanging(nameof(GreaterCondition));
        _triggerSettings.LowerValue = value;
        RaisePropertyChanged(nameof(GreaterCondition));
      }
    }
  }

  [Browsable(false)]
  public Guid Id
  {
    get { return _triggerSettings.Id; }
  }

  /// <summary>
  /// Same today's-date presentation as Duration, applied to the config's Interval, and likewise
  /// limited to under 24 hours when set.
  /// </summary>
  [Category("Behaviour")]
  [DisplayName("Interval")]
  public DateTime Interval
  {
    get
    {
      var now = DateTime.Now;
      var interval = _triggerSettings.Interval;
      return new DateTime(now.Year, now.Month, now.Day, interval.Hours, interval.Minutes, interval.Seconds, interval.Milliseconds);
    }
    set
    {
      var interval = value.TimeOfDay;
      if (_triggerSettings.Interval != interval)
      {
        RaisePropertyChanging(nameof(Interval));
        RaisePropertyChanging(nameof(IntervalInMilliseconds));
        _triggerSettings.Interval = interval;
        RaisePropertyChanged(nameof(Interval));
        RaisePropertyChanged(nameof(IntervalInMilliseconds));
      }
    }
  }

  [Category("Behaviour")]
  [DisplayName("Interval in Milliseconds")]
  public double IntervalInMilliseconds
  {
    // Exact Interval length. Setting it announces Interval as well, since both read the same
    // TimeSpan.
    get { return _triggerSettings.Interval.TotalMilliseconds; }
    set
    {
      if (_triggerSettings.Interval.TotalMilliseconds != value)
      {
        RaisePropertyChanging(nameof(IntervalInMilliseconds));
        RaisePropertyChanging(nameof(Interval));
        _triggerSettings.Interval = TimeSpan.FromMilliseconds(value);
        RaisePropertyChanged(nameof(IntervalInMilliseconds));
        RaisePropertyChanged(nameof(Interval));
      }
    }
  }

  /// <summary>
  /// Stored in the config's AutoStart flag.
  /// </summary>
  [Category("General")]
  [DisplayName("Is Enabled")]
  [DefaultValue(true)]
  public bool IsEnabled
  {
    get { return _triggerSettings.AutoStart; }
    set
    {
      if (_triggerSettings.AutoStart != value)
      {
        RaisePropertyChanging(nameof(IsEnabled));
        _triggerSettings.AutoStart = value;
        RaisePropertyChanged(nameof(IsEnabled));
      }
    }
  }

  [Category("Conditional Trigger")]
  [DisplayName("Is Equals Condition")]
  public bool IsEqualsConditionEnabled
  {
    get { return _triggerSettings.UseValueMatch; }
    set
    {
      if (_triggerSettings.UseValueMatch != value)
      {
        RaisePropertyChanging(nameof(IsEqualsConditionEnabled));
        _triggerSettings.UseValueMatch = value;
        RaisePropertyChanged(nameof(IsEqualsConditionEnabled));
      }
    }
  }

  [Category("Conditional Trigger")]
  [DisplayName("Is Greater Condition")]
  public bool IsGreaterConditionEnabled
  {
    get { return _triggerSettings.UseLower; }
    set
    {
      if (_triggerSettings.UseLower != value)
      {
        RaisePropertyChanging(nameof(IsGreaterConditionEnabled));
        _triggerSettings.UseLower = value;
        RaisePropertyChanged(nameof(IsGreaterConditionEnabled));
      }
    }
  }

  [Category("Conditional Trigger")]
  [DisplayName("Is Greater Equals Condition")]
  public bool IsGreaterEqualsConditionEnabled
  {
    get { return _triggerSettings.LowerInclusive; }
    set
    {
      if (_triggerSettings.LowerInclusive != value)
      {
        RaisePropertyChanging(nameof(IsGreaterEqualsConditionEnabled));
        _triggerSettings.LowerInclusive = value;
        RaisePropertyChanged(nameof(IsGreaterEqualsConditionEnabled));
      }
    }
  }

  /// <summary>
  /// Stored in the config's NoTimeout flag.
  /// </summary>
  [Category("Behaviour")]
  [DisplayName("Is Infinite")]
  [DefaultValue(true)]
  public bool IsInfinite
  {
    get { return _triggerSettings.NoTimeout; }
    set
    {
      if (_triggerSettings.NoTimeout != value)
      {
        RaisePropertyChanging(nameof(IsInfinite));
        _triggerSettings.NoTimeout = value;
        RaisePropertyChanged(nameof(IsInfinite));
      }
    }
  }

  [Category("Conditional Trigger")]
  [DisplayName("Is Lower Condition")]
  public bool IsLowerConditionEnabled
  {
    get { return _triggerSettings.UseUpper; }
    set
    {
      if (_triggerSettings.UseUpper != value)
      {
        RaisePropertyChanging(nameof(IsLowerConditionEnabled));
        _triggerSettings.UseUpper = value;
        RaisePropertyChanged(nameof(IsLowerConditionEnabled));
      }
    }
  }

  [Category("Conditional Trigger")]
  [DisplayName("Is Lower Equals Condition")]
  public bool IsLowerEqualsConditionEnabled
  {
    get { return _triggerSettings.UpperInclusive; }
    set
    {
      if (_triggerSettings.UpperInclusive != value)
      {
        RaisePropertyChanging(nameof(IsLowerEqualsConditionEnabled));
        _triggerSettings.UpperInclusive = value;
        RaisePropertyChanged(nameof(IsLowerEqualsConditionEnabled));
      }
    }
  }

  [Category("Conditional Trigger")]
  [DisplayName("Is Lower Condition")]
  public bool IsNegated
  {
    get { return _triggerSettings.IsNegated; }
    set
    {
      if (_triggerSettings.IsNegated != value)
      {
        RaisePropertyChanging(nameof(IsNegated));
        _triggerSettings.IsNegated = value;
        RaisePropertyChanged(nameof(IsNegated));
      }
    }
  }

  [Category("Conditional Trigger")]
  [DisplayName("Lower Condition")]
  public int LowerCondition
  {
    get { return _triggerSettings.UpperValue; }
    set
    {
      if (_triggerSettings.UpperValue != value)
      {
        RaisePropertyChanging(nameof(LowerCondition));
        _triggerSettings.UpperValue = value;
        RaisePropertyChanged(nameof(LowerCondition));
      }
    }
  }

  /// <summary>
  /// Input is trimmed to null first. Blank or whitespace-only input records an error on Name and
  /// leaves the stored name unchanged, while a valid new name clears the error. For example, "
  /// Start  " is stored as "Start".
  /// </summary>
  [Category("General")]
  [DisplayName("Name")]
  [DefaultValue(null)]
  public string Name
  {
    get { return _triggerSettings.TriggerName; }
    set
    {
      value = StringHelper.TrimToNull(value);

      // When the trimmed value equals the stored name nothing happens, so an earlier error is not
      // cleared either.
      if (_triggerSettings.TriggerName != value)
      {
        if (EnumerableExtensions.IsNullOrEmpty(value))
        {
          SetError(nameof(Name), Literals.Content.NamePropertyCannotBeNull);
        }
        else
        {
          ClearError(nameof(Name));
          RaisePropertyChanging(nameof(Name));
          _triggerSettings.TriggerName = value;
          RaisePropertyChanged(nameof(Name));
        }
      }
    }
  }

  /// <summary>
  /// Stored as the config's CountLimit.
  /// </summary>
  [Category("Behaviour")]
  [DisplayName("Run Count")]
  public int RunCount
  {
    get { return _triggerSettings.CountLimit; }
    set
    {
      if (_triggerSettings.CountLimit != value)
      {
        RaisePropertyChanging(nameof(RunCount));
        _triggerSettings.CountLimit = value;
        RaisePropertyChanged(nameof(RunCount));
      }
    }
  }

  /// <summary>
  /// Refuses the trigger itself and an unchanged value. Otherwise it moves the PropertyChanged
  /// handler from the old model to the new one, so edits to the dependency re-raise StartTrigger
  /// here.
  /// </summary>
  [Browsable(false)]
  [Bindable(false)]
  public TriggerViewModel StartTrigger
  {
    get { return _startTriggerModel; }
    private set
    {
      if (_startTriggerModel != value && this != value)
      {
        if (_startTriggerModel != null)
        {
          _startTriggerModel.PropertyChanged -= new PropertyChangedEventHandler(OnStartTriggerPropertyChanged);
        }

        RaisePropertyChanging(nameof(StartTrigger));
        _startTriggerModel = value;
        RaisePropertyChanged(nameof(StartTrigger));

        if (_startTriggerModel != null)
        {
          _startTriggerModel.PropertyChanged += new PropertyChangedEventHandler(OnStartTriggerPropertyChanged);
        }
      }
    }
  }

  /// <summary>
  /// An ID found in the triggers sequence selects that peer. An unknown ID or Guid.Empty selects
  /// the placeholder and stores Guid.Empty, so setting an ID no peer has leaves the stored value
  /// empty rather than the one requested.
  /// </summary>
  [Category("Dependencies")]
  [DisplayName("Start Trigger ID")]
  public Guid StartTriggerId
  {
    get { return _triggerSettings.StartTriggerId; }
    set
    {
      if (_triggerSettings.StartTriggerId != value)
      {
        RaisePropertyChanging(nameof(StartTriggerId));

        StartTrigger = _triggers.FirstOrDefault(t => t.Id == value) ?? DefaultStartTrigger();

        if (_startTriggerModel == DefaultStartTrigger())
        {
          _triggerSettings.StartTriggerId = Guid.Empty;
        }
        else
        {
          // The trigger's own ID is refused by StartTrigger, so the dependency kept is stored.
          _triggerSettings.StartTriggerId = _startTriggerModel.Id;
        }

        RaisePropertyChanged(nameof(StartTriggerId));
      }
    }
  }

  /// <summary>
  /// Mirrors StartTrigger for the stop dependency, with the same self and unchanged-value checks.
  /// </summary>
  [Browsable(false)]
  [Bindable(false)]
  public TriggerViewModel StopTrigger
  {
    get { return _stopTriggerModel; }
    private set
    {
      if (_stopTriggerModel != value && this != value)
      {
        if (_stopTriggerModel != null)
        {
          _stopTriggerModel.PropertyChanged -= new PropertyChangedEventHandler(OnStopTriggerPropertyChanged);
        }

        RaisePropertyChanging(nameof(StopTrigger));
        _stopTriggerModel = value;
        RaisePropertyChanged(nameof(StopTrigger));

        if (_stopTriggerModel != null)
        {
          _stopTriggerModel.PropertyChanged += new PropertyChangedEventHandler(OnStopTriggerPropertyChanged);
        }
      }
    }
  }

  /// <summary>
  /// Same lookup and placeholder fallback as StartTriggerId. If the lookup finds this trigger, the
  /// setter refuses it and the previous stop model's ID is written back.
  /// </summary>
  [Category("Dependencies")]
  [DisplayName("Stop Trigger ID")]
  public Guid StopTriggerId
  {
    get { return _triggerSettings.StopTriggerId; }
    set
    {
      if (_triggerSettings.StopTriggerId != value)
      {
        RaisePropertyChanging(nameof(StopTriggerId));

        StopTrigger = _triggers.FirstOrDefault(t => t.Id == value) ?? DefaultStopTrigger();

        if (_stopTriggerModel == DefaultStopTrigger())
        {
          _triggerSettings.StopTriggerId = Guid.Empty;
        }
        else
        {
          _triggerSettings.StopTriggerId = _stopTriggerModel.Id;
        }

        RaisePropertyChanged(nameof(StopTriggerId));
      }
    }
  }

  /// <summary>
  /// Exposes the wrapped config itself; changes made through it raise none of this view model's
  /// change events.
  /// </summary>
  [Browsable(false)]
  [Bindable(false)]
  public TriggerConfig Trigger
  {
    get { return _triggerSettings; }
  }

  [Browsable(false)]
  [Bindable(false)]
  public IEnumerable<TriggerViewModel> Triggers
  {
    get { return _triggers; }
  }

  /// <summary>
  /// After the kind changes, the current address is passed back through the Address setter, so
  /// switching to Flag turns it into a bit address. Switching away keeps the bit address as it is.
  /// </summary>
  [Category("General")]
  [DisplayName("Type")]
  [DefaultValue(TriggerType.Interval)]
  public TriggerType Type
  {
    get { return _triggerSettings.TriggerKind; }
    set
    {
      if (_triggerSettings.TriggerKind != value)
      {
        RaisePropertyChanging(nameof(Type));
        _triggerSettings.TriggerKind = value;
        Address = GetNormalizedPlcAddress(_triggerSettings.TriggerAddress);
        RaisePropertyChanged(nameof(Type));
      }
    }
  }

  /// <summary>
  /// Stored as the config's HasCountLimit, next to RunCount's CountLimit.
  /// </summary>
  [Category("Behaviour")]
  [DisplayName("Use Run Count")]
  public bool UseRunCount
  {
    get { return _triggerSettings.HasCountLimit; }
    set
    {
      if (_triggerSettings.HasCountLimit != value)
      {
        RaisePropertyChanging(nameof(UseRunCount));
        _triggerSettings.HasCountLimit = value;
        RaisePropertyChanged(nameof(UseRunCount));
      }
    }
  }

  /// <summary>
  /// Builds a new trigger with the same name against another triggers sequence, copying values
  /// through the setters. Type is set before AddressValue so the address is normalized for the
  /// copied kind. Each millisecond property is set after its DateTime twin, so the full TimeSpan,
  /// days included, wins. Id and the start and stop dependency IDs are not copied, so the copy
  /// starts on the placeholders.
  /// </summary>
  public TriggerViewModel CopyWithTriggers(IEnumerable<TriggerViewModel> triggers)
  {
    var triggerModel = new TriggerViewModel(Name, triggers);
    triggerModel.Type = Type;
    triggerModel.AddressValue = AddressValue;
    triggerModel.AutoReset = AutoReset;
    triggerModel.ControlsFileCreation = ControlsFileCreation;
    triggerModel.ControlsLogging = ControlsLogging;
    triggerModel.IsEnabled = IsEnabled;
    triggerModel.IsInfinite = IsInfinite;
    triggerModel.IsNegated = IsNegated;
    triggerModel.UseRunCount = UseRunCount;
    triggerModel.RunCount = RunCount;
    triggerModel.Duration = Duration;
    triggerModel.DurationInMilliseconds = DurationInMilliseconds;
    triggerModel.Interval = Interval;
    triggerModel.IntervalInMilliseconds = IntervalInMilliseconds;
    triggerModel.FlagCondition = FlagCondition;
    triggerModel.IsEqualsConditionEnabled = IsEqualsConditionEnabled;
    triggerModel.EqualsCondition = EqualsCondition;
    triggerModel.IsGreaterConditionEnabled = IsGreaterConditionEnabled;
    triggerModel.IsGreaterEqualsConditionEnabled = IsGreaterEqualsConditionEnabled;
    triggerModel.GreaterCondition = GreaterCondition;
    triggerModel.IsLowerConditionEnabled = IsLowerConditionEnabled;
    triggerModel.IsLowerEqualsConditionEnabled = IsLowerEqualsConditionEnabled;
    triggerModel.LowerCondition = LowerCondition;
    return triggerModel;
  }

  /// <summary>
  /// Looks up the stored start and stop IDs in the triggers sequence and assigns the matches, or
  /// the placeholders, through the setters so handlers move with them. The stored IDs themselves
  /// are not changed, and a stored ID equal to this trigger's own is refused by the setters.
  /// </summary>
  public void ResolveDependencies()
  {
    var startTriggerModel = _triggers.FirstOrDefault(CompareStartTriggerModel) ?? DefaultStartTrigger();
    var stopTriggerModel = _triggers.FirstOrDefault(CompareStopTriggerModel) ?? DefaultStopTrigger();

    StartTrigger = startTriggerModel;
    StopTrigger = stopTriggerModel;
  }

  public override string ToString()
  {
    return _triggerSettings.TriggerName;
  }

  /// <summary>
  /// Null is returned as is, and non-Flag kinds keep the address unchanged. For Flag, a new Bit
  /// address is built with the same operand and byte, and data blocks keep their block number. For
  /// example, an address at byte 10 with a negative bit number becomes byte 10, bit 0.
  /// </summary>
  private PlcAddress GetNormalizedPlcAddress(PlcAddress address)
  {
    if (address == null)
    {
      return address;
    }

    if (_triggerSettings.TriggerKind == TriggerType.Flag)
    {
      int bitNumber = address.BitNumber < 0 ? 0 : address.BitNumber;

      if (address.OperandType == PlcOperandType.DataBlock)
      {
        address = new PlcAddress(address.OperandType, address.OperandNumber, PlcRawType.Bit, address.ByteNumber, bitNumber);
      }
      else
      {
        address = new PlcAddress(address.OperandType, PlcRawType.Bit, address.ByteNumber, bitNumber);
      }
    }
    return address;
  }

  #region Event handling

  /// <summary>
  /// Detaches while re-raising so loops end. If A and B start after each other, a change on B makes
  /// A raise StartTrigger, and B's handler then re-raises for B. A is detached at that moment, so
  /// it does not receive B's event again.
  /// </summary>
  private void OnStartTriggerPropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    _startTriggerModel.PropertyChanged -= new PropertyChangedEventHandler(OnStartTriggerPropertyChanged);
    RaisePropertyChanged(nameof(StartTrigger));
    _startTriggerModel.PropertyChanged += new PropertyChangedEventHandler(OnStartTriggerPropertyChanged);
  }

  /// <summary>
  /// Same detach, re-raise and reattach sequence for the stop dependency.
  /// </summary>
  private void OnStopTriggerPropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    _stopTriggerModel.PropertyChanged -= new PropertyChangedEventHandler(OnStopTriggerPropertyChanged);
    RaisePropertyChanged(nameof(StopTrigger));
    _stopTriggerModel.PropertyChanged += new PropertyChangedEventHandler(OnStopTriggerPropertyChanged);
  }

  /// <summary>
  /// Predicate for ResolveDependencies. With a stored Guid.Empty it matches only a peer whose own
  /// Id is empty.
  /// </summary>
  private bool CompareStartTriggerModel(TriggerViewModel trigger)
  {
    return trigger.Id == _triggerSettings.StartTriggerId;
  }

  private bool CompareStopTriggerModel(TriggerViewModel trigger)
  {
    return trigger.Id == _triggerSettings.StopTriggerId;
  }

  #endregion
}
