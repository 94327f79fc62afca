using System;
using System.Xml.Linq;

using Lorvirix;
using IPS7Lnk.Advanced;
using System.Threading;
using Lorvirix.S7FileLogger;

/// <summary>
/// Configuration of one trigger, kept as plain fields so it can be round-tripped through XML and
/// turned into a runtime trigger by CreateTrigger.
/// </summary>
sealed
class TriggerConfig : IdentifiedElement
{
    #region Fields

    PlcAddress triggerAddress;

    bool flagInitialValue;

    bool extendedFormat;

    bool controlsLogging;

    TimeSpan timeout;

    int compareValue;

    bool flagCondition;

    int lowerValue;

    TimeSpan interval;

    bool autoStart;

    bool useValueMatch;

    bool useLower;

    bool lowerInclusive;

    bool noTimeout;

    bool useUpper;

    bool upperInclusive;

    bool isNegated;

    int upperValue;

    string name;

    int countLimit;

    Guid startTriggerId;

    Guid stopTriggerId;

    TriggerType triggerKind;

    bool hasCountLimit;

    #endregion

    #region Constructors

    /// <summary>
    /// Starts from the defaults set in Initialize; the name must not be empty or whitespace.
    /// </summary>
    public TriggerConfig(string name)
    {
        Initialize(name);
    }

    /// <summary>
    /// Reads the defaults first, then lets each attribute present in the element override them, so
    /// a missing attribute keeps its default value.
    /// </summary>
    public TriggerConfig(XElement element)
        : base(element)
    {
        // Throws if the name attribute is absent, because its Value is read directly.
        this.Initialize(element.Attribute(Constants.NameAttributeName).Value);

        autoStart = element.AttributeValue(Constants.EnabledAttributeName, autoStart);
        controlsLogging = element.AttributeValue(Constants.AdoptExceptionFromValueReadAttributeName, controlsLogging);
        extendedFormat = element.AttributeValue(Constants.ExpirationEnabledAttributeName, extendedFormat);
        noTimeout = element.AttributeValue(Constants.LogCompletedEventEnabledAttributeName, noTimeout);
        startTriggerId = element.AttributeValue(Constants.TriggerUuidAttributeName, startTriggerId);
        stopTriggerId = element.AttributeValue(Constants.UuidAttributeName, stopTriggerId);

        // Timeout is stored as milliseconds; for example, 1500 in the file becomes 1.5 seconds.
        timeout = TimeSpan.FromMilliseconds(element.AttributeValue(Constants.ScanTimeAttributeName, timeout.TotalMilliseconds));
        // The kind is picked by prefix of the element name, and the legacy interval name is still
        // accepted. An unmatched name leaves the kind at its default value.
        var localName = element.Name.LocalName;
        if (localName.StartsWith(Constants.CyclicCallTriggerElementName_legacy) || localName.StartsWith(Constants.CyclicCallTriggerElementName))
            triggerKind = TriggerType.Interval;
        else if (localName.StartsWith(Constants.FlagTriggerElementName))
            triggerKind = TriggerType.Flag;
        else if (localName.StartsWith(Constants.ValueChangeTriggerElementName))
            triggerKind = TriggerType.ValueChange;
        else if (localName.StartsWith(Constants.ConditionalTriggerElementName))
            triggerKind = TriggerType.Conditional;

        // The interval attribute is also stored in milliseconds.
        interval = TimeSpan.FromMilliseconds(element.AttributeValue(Constants.ExpirationTimeAttributeName, interval.TotalMilliseconds));

        hasCountLimit = element.AttributeValue(Constants.TriggerCountExceededAttributeName, hasCountLimit);
        countLimit = element.AttributeValue(Constants.WorkerAttributeName, countLimit);

        // Attributes that only apply to other kinds are ignored, so a value saved for a different
        // kind is not picked up after the kind changes.
        if (this.triggerKind == TriggerType.Flag)
        {
            // A flag trigger falls back to the legacy flag address when none is stored, while
            // value and condition triggers use a placeholder address.
            triggerAddress = (PlcAddress)element.AttributeValue<string>(Constants.TriggerAddressAttributeName, Constants.TriggerM0_0_legacy);
            flagInitialValue = element.AttributeValue(Constants.OnFallingEdgeAttributeName, flagInitialValue);
            flagCondition = element.AttributeValue(Constants.AutoResetAttributeName, flagCondition);
        }

        if (this.triggerKind == TriggerType.ValueChange || this.triggerKind == TriggerType.Conditional)
            triggerAddress = (PlcAddress)element.AttributeValue<string>(Constants.TriggerAddressAttributeName, Constants.TriggerPlaceholderAddress);

        if (this.triggerKind == TriggerType.Flag || this.triggerKind == TriggerType.Conditional)
            isNegated = element.AttributeValue(Constants.WithoutValueReadAttributeName, isNegated);

        // Comparison settings are read only for conditional triggers. Each flag that ToXElement
        // leaves out keeps its default of false.
        if (this.triggerKind == TriggerType.Conditional)
        {
            compareValue = element.AttributeValue(Constants.ConditionValueAttributeName, compareValue);
            upperValue = element.AttributeValue(Constants.ConditionMaskAttributeName, upperValue);
            lowerValue = element.AttributeValue(Constants.ConditionDelayAttributeName, lowerValue);
            useValueMatch = element.AttributeValue(Constants.ConditionIsFixedAttributeName, useValueMatch);
            useUpper = element.AttributeValue(Constants.GreaterThanValueIsFixedAttributeName, useUpper);
            upperInclusive = element.AttributeValue(Constants.LessThanValueIsFixedAttributeName, upperInclusive);
            useLower = element.AttributeValue(Constants.MaxValueIsFixedAttributeName, useLower);
            lowerInclusive = element.AttributeValue(Constants.MinValueIsFixedAttributeName, lowerInclusive);
        }
    }

    #endregion

    #region Properties

    public PlcAddress TriggerAddress
    {
        get { return triggerAddress; }
        set { triggerAddress = value; }
    }

    public bool FlagInitialValue
    {
        get { return flagInitialValue; }
        set { flagInitialValue = value; }
    }

    /// <summary>
    /// Without an advanced licence this reads as false and writes are dropped, even if the stored
    /// field is true.
    /// </summary>
    public bool ExtendedFormat
    {
        get
        {
            if (LicenseLimits.HasAdvancedLicense())
                return extendedFormat;

            return false;
        }
        set
        {
            if (LicenseLimits.HasAdvancedLicense())
                extendedFormat = value;
        }
    }

    public bool ControlsLogging
    {
        get { return controlsLogging; }
        set { controlsLogging = value; }
    }

    public TimeSpan Timeout
    {
        get { return timeout; }
        set { timeout = value; }
    }

    public int CompareValue
    {
        get { return compareValue; }
        set { compareValue = value; }
    }

    public bool FlagCondition
    {
        get { return flagCondition; }
        set { flagCondition = value; }
    }

    public int LowerValue
    {
        get { return lowerValue; }
        set { lowerValue = value; }
    }

    public TimeSpan Interval
    {
        get { return interval; }
        set { interval = value; }
    }

    public bool AutoStart
    {
        get { return autoStart; }
        set { autoStart = value; }
    }

    public bool UseValueMatch
    {
        get { return useValueMatch; }
        set { useValueMatch = value; }
    }

    public bool UseLower
    {
        get { return useLower; }
        set { useLower = value; }
    }

    public bool LowerInclusive
    {
        get { return lowerInclusive; }
        set { lowerInclusive = value; }
    }

    public bool NoTimeout
    {
        get { return noTimeout; }
        set { noTimeout = value; }
    }

    public bool UseUpper
    {
        get { return useUpper; }
        set { useUpper = value; }
    }

    public bool UpperInclusive
    {
        get { return upperInclusive; }
        set { upperInclusive = value; }
    }

    public bool IsNegated
    {
        get { return isNegated; }
        set { isNegated = value; }
    }

    public int UpperValue
    {
        get { return upperValue; }
        set { upperValue = value; }
    }

    /// <summary>
    /// Unlike the constructor, this setter does not trim the value before checking it.
    /// </summary>
    public string TriggerName
    {
        get { return name; }
        set
        {
            Guard.DenyNullOrEmpty(value, nameof(value));
            name = value;
        }
    }

    public int CountLimit
    {
        get { return countLimit; }
        set { countLimit = value; }
    }

    public Guid StartTriggerId
    {
        get { return startTriggerId; }
        set { startTriggerId = value; }
    }

    public Guid StopTriggerId
    {
        get { return stopTriggerId; }
        set { stopTriggerId = value; }
    }

    public TriggerType TriggerKind
    {
        get { return triggerKind; }
        set { triggerKind = value; }
    }

    public bool HasCountLimit
    {
        get { return hasCountLimit; }
        set { hasCountLimit = value; }
    }

    protected
    override
    string ElementName
    {
        get
        {
            // Each kind writes its own element name, which the XML constructor later matches by
            // prefix. Any other kind falls back to the generic trigger name.
            if (triggerKind == TriggerType.Interval) return Constants.IntervalTriggerElementName;
            if (triggerKind == TriggerType.Flag) return Constants.FlagTriggerElementName;
            if (triggerKind == TriggerType.ValueChange) return Constants.ValueChangeTriggerElementName;
            if (triggerKind == TriggerType.Conditional) return Constants.ConditionalTriggerElementName;

            return Constants.TriggerElementName;
        }
    }

    #endregion

    #region Methods

    public override
    string
    ToString()
    {
        return this.name;
    }

    /// <summary>
    /// Creates a trigger with the current settings of this object.
    /// </summary>
    /// <returns>The created trigger.</returns>
    public
    PlcConnectionBase
    CreateTrigger()
    {
        // Interval and flag triggers are built directly. Value-change and conditional triggers
        // first wrap the address in a typed value that matches its raw width.
        IntervalTimer trigger = null;

        if (triggerKind == TriggerType.Interval)
        {
            trigger = new IntervalTimer(name);
        }
        else if (triggerKind == TriggerType.Flag)
        {
            var flagTrigger = new ChangeTrackingBoolean(name, triggerAddress);

            // The initial value and condition are copied onto the tracker before it is returned as
            // the trigger.
            flagTrigger.HasChanged = flagInitialValue;
            flagTrigger.ExpectedValue = flagCondition;

            trigger = flagTrigger;
        }
        else
        {
            IPlcValue value = null;

            // An address whose raw type is not in this list leaves the value null.
            if (triggerAddress.RawType == PlcRawType.Bit)
                value = new PlcBoolean(triggerAddress);
            else if (triggerAddress.RawType == PlcRawType.Byte)
                value = new PlcByte(triggerAddress);
            else if (triggerAddress.RawType == PlcRawType.Word)
                value = new PlcInt16(triggerAddress);
            else if (triggerAddress.RawType == PlcRawType.DWord)
                value = new PlcInt32(triggerAddress);
            else if (triggerAddress.RawType == PlcRawType.LWord)
                value = new PlcInt64(triggerAddress);

            if (triggerKind == TriggerType.ValueChange)
            {
                trigger = new PlcValueBinding(name, value);
            }
            else if (triggerKind == TriggerType.Conditional)
            {
                var conditionalTrigger = new ConditionalTrigger(name, value);

                ValueCriterion upperCriterion;
                ValueCondition lowerCondition;

                // A value match takes priority, and the upper and lower limits are then not used.
                // In that case isNegated negates the single match.
                if (useValueMatch)
                {
                    var matchCondition = new FilterCondition(compareValue);
                    matchCondition.SetNegated(isNegated);
                    conditionalTrigger.GetItems().Add(matchCondition);
                }
                else
                {
                    upperCriterion = new ValueCriterion(upperValue);
                    // Each limit is strict unless its inclusive flag is set.
                    upperCriterion.SetStrict(!upperInclusive);

                    lowerCondition = new ValueCondition(lowerValue);
                    lowerCondition.IsStrict = !lowerInclusive;

                    // With both limits set, isNegated inverts their combined result. With only
                    // one set, isNegated negates that single condition instead.
                    if ((useUpper || upperInclusive) && (useLower || lowerInclusive))
                    {
                        var compositeFilter = new CompositeFilter(upperCriterion, lowerCondition);
                        compositeFilter.IsNegated = isNegated;

                        conditionalTrigger.GetItems().Add(compositeFilter);
                    }
                    else if (useUpper || upperInclusive)
                    {
                        upperCriterion.SetNegated(isNegated);
                        conditionalTrigger.GetItems().Add(upperCriterion);
                    }
                    else if (useLower || lowerInclusive)
                    {
                        lowerCondition.IsNegated = isNegated;
                        conditionalTrigger.GetItems().Add(lowerCondition);
                    }
                }

                trigger = conditionalTrigger;
            }
        }

        // The order of these calls matters, because each call sets a different setting:
        // interval, then timeout (null disables it), then the count limit (null means unlimited).
        trigger.SetInterval(interval);

        if (noTimeout)
            trigger.SetInterval(default(TimeSpan?));
        else
            trigger.SetInterval(new TimeSpan?(timeout));

        if (hasCountLimit)
            trigger.SetLimit(new Nullable<int>(countLimit));
        else
            trigger.SetLimit(default(int?));

        trigger.SetAutoStart(autoStart);

        // The extended flag is OR-ed onto the profile afterwards, so it needs the enabled or
        // disabled profile to be set first. It goes through the licence-checked property.
        if (controlsLogging)
            trigger.SetProfile(DeviceProfile.Enabled);
        else
            trigger.SetProfile(DeviceProfile.Disabled);

        if (ExtendedFormat)
            trigger.SetProfile(trigger.GetProfile() | DeviceProfile.Extended);

        return trigger;
    }

    /// <summary>
    /// Clones this item as a <see cref="XElement"/> structure.
    /// </summary>
    /// <returns>A <see cref="XElement"/> structure with the settings model informations.</returns>
    public override
    XElement
    ToXElement()
    {
        // Attributes are written under the same names the XML constructor reads. Guids are written
        // in upper case using the shared format.
        var element = base.ToXElement();

        element.Add(new XAttribute(Constants.NameAttributeName, this.name),
                    new XAttribute(Constants.EnabledAttributeName, this.autoStart),
                    new XAttribute(Constants.AdoptExceptionFromValueReadAttributeName, this.controlsLogging),
                    new XAttribute(Constants.ExpirationEnabledAttributeName, this.extendedFormat),
                    new XAttribute(Constants.LogCompletedEventEnabledAttributeName, this.noTimeout),
                    new XAttribute(Constants.ScanTimeAttributeName, this.timeout.TotalMilliseconds),
                    new XAttribute(Constants.TriggerUuidAttributeName, this.startTriggerId.ToString(Constants.GuidFormat).ToUpper()),
                    new XAttribute(Constants.UuidAttributeName, this.stopTriggerId.ToString(Constants.GuidFormat).ToUpper()));

        element.Add(new XAttribute(Constants.ExpirationTimeAttributeName, this.interval.TotalMilliseconds));
        element.Add(new XAttribute(Constants.TriggerCountExceededAttributeName, this.hasCountLimit));
        element.Add(new XAttribute(Constants.WorkerAttributeName, this.countLimit));

        if (triggerKind == TriggerType.Flag)
        {
            element.Add(new XAttribute(Constants.TriggerAddressAttributeName, this.triggerAddress));
            element.Add(new XAttribute(Constants.OnFallingEdgeAttributeName, this.flagInitialValue));
            element.Add(new XAttribute(Constants.AutoResetAttributeName, this.flagCondition));
        }

        if (triggerKind == TriggerType.ValueChange || triggerKind == TriggerType.Conditional)
            element.Add(new XAttribute(Constants.TriggerAddressAttributeName, this.triggerAddress));

        if (triggerKind == TriggerType.Flag || triggerKind == TriggerType.Conditional)
            element.Add(new XAttribute(Constants.WithoutValueReadAttributeName, this.isNegated));

        if (triggerKind == TriggerType.Conditional)
        {
            // Only the flags that are set are written, together with their limit value, so an
            // unset flag comes back as false when loaded.
            if (useValueMatch)
            {
                element.Add(new XAttribute(Constants.ConditionIsFixedAttributeName, this.useValueMatch), new XAttribute(Constants.ConditionValueAttributeName, this.compareValue));
            }
            else if (useUpper || upperInclusive)
            {
                if (upperInclusive)
                    element.Add(new XAttribute(Constants.LessThanValueIsFixedAttributeName, this.upperInclusive));
                if (useUpper)
                    element.Add(new XAttribute(Constants.GreaterThanValueIsFixedAttributeName, this.useUpper));

                element.Add(new XAttribute(Constants.ConditionMaskAttributeName, this.upperValue));
            }

            if (useLower || lowerInclusive)
            {
                if (lowerInclusive)
                    element.Add(new XAttribute(Constants.MinValueIsFixedAttributeName, this.lowerInclusive));
                if (useLower)
                    element.Add(new XAttribute(Constants.MaxValueIsFixedAttributeName, this.useLower));

                element.Add(new XAttribute(Constants.ConditionDelayAttributeName, this.lowerValue));
            }
        }

        return element;
    }

    /// <summary>
    /// Sets the defaults that every constructor starts from. The name is trimmed, and a
    /// whitespace-only name is rejected.
    /// </summary>
    void Initialize(string name)
    {
        name = StringHelper.TrimToNull(name);
        Guard.DenyNullOrEmpty(name, nameof(name));
        this.name = name;

        autoStart = true;
        controlsLogging = true;
        extendedFormat = false;
        // The timeout is off by default and the count limit is 1 but inactive.
        noTimeout = true;
        hasCountLimit = false;

        countLimit = 1;

        triggerAddress = (PlcAddress)Constants.TriggerM0_0_legacy;
        // If the base class has no default interval, the timeout falls back to zero.
        timeout = PlcConnectionBase.DefaultInterval ?? TimeSpan.Zero;
        interval = IntervalTimer.DefaultTimerInterval;
    }

    #endregion
}
