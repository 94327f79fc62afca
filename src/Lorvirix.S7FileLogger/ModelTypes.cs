using System;
using System.Collections.ObjectModel;

/// <summary>
/// An object with a fixed identity.
/// </summary>
internal interface IdentifiedItem
{
    Guid Id { get; }
}

/// <summary>
/// A filter on one value; ConditionGroup and the value conditions implement it.
/// </summary>
internal interface BaseFlagFilter
{
    bool Matches(object value);
}

/// <summary>
/// Filters in the order given.
/// </summary>
internal sealed class ConditionList : Collection<BaseFlagFilter>
{
}

/// <summary>
/// The channels of a project, in the order shown.
/// </summary>
internal sealed class ChannelSettingsList : Collection<S7FileLoggerSettings>
{
}

/// <summary>
/// The XML names that the project model reads and writes.
/// </summary>
internal static class Constants
{
    public const string IdAttributeName = "Id";
    public const string GuidFormat = "D";
    public const string NameAttributeName = "Name";
    public const string EnabledAttributeName = "Enabled";
    public const string AdoptExceptionFromValueReadAttributeName = "AdoptExceptionFromValueRead";
    public const string ExpirationEnabledAttributeName = "ExpirationEnabled";
    public const string LogCompletedEventEnabledAttributeName = "LogCompletedEventEnabled";
    public const string TriggerUuidAttributeName = "TriggerUuid";
    public const string UuidAttributeName = "Uuid";
    public const string ScanTimeAttributeName = "ScanTime";
    public const string ExpirationTimeAttributeName = "ExpirationTime";
    public const string TriggerCountExceededAttributeName = "TriggerCountExceeded";
    public const string WorkerAttributeName = "Worker";
    public const string TriggerAddressAttributeName = "TriggerAddress";
    public const string OnFallingEdgeAttributeName = "OnFallingEdge";
    public const string AutoResetAttributeName = "AutoReset";
    public const string WithoutValueReadAttributeName = "WithoutValueRead";
    public const string ConditionValueAttributeName = "ConditionValue";
    public const string ConditionMaskAttributeName = "ConditionMask";
    public const string ConditionDelayAttributeName = "ConditionDelay";
    public const string ConditionIsFixedAttributeName = "ConditionIsFixed";
    public const string GreaterThanValueIsFixedAttributeName = "GreaterThanValueIsFixed";
    public const string LessThanValueIsFixedAttributeName = "LessThanValueIsFixed";
    public const string MaxValueIsFixedAttributeName = "MaxValueIsFixed";
    public const string MinValueIsFixedAttributeName = "MinValueIsFixed";

    // The trigger kind is read back by the prefix of the element name.
    public const string CyclicCallTriggerElementName_legacy = "CyclicCall";
    public const string CyclicCallTriggerElementName = "CyclicCallTrigger";
    public const string IntervalTriggerElementName = CyclicCallTriggerElementName;
    public const string FlagTriggerElementName = "FlagTrigger";
    public const string ValueChangeTriggerElementName = "ValueChangeTrigger";
    public const string ConditionalTriggerElementName = "ConditionalTrigger";
    public const string TriggerElementName = "Trigger";

    public const string TriggerM0_0_legacy = "M0.0";
    public const string TriggerPlaceholderAddress = "DB1.DBW0";
}

/// <summary>
/// Argument names and texts shared by several classes.
/// </summary>
internal static partial class Strings
{
    public const string IoException = "e";
    public const string ExitEntry = "Exit entry: {0}";
    public static string ServiceDescription { get { return ProjectWatchService.ServiceDescription; } }
}

/// <summary>
/// The product's display texts.
/// </summary>
internal static partial class Resources
{
    public const string FormatType_Binary = "Binary";
    public const string FormatType_Boolean = "Boolean";
    public const string FormatType_Character = "Character";
    public const string FormatType_Character_Description = "Single character";
    public const string FormatType_String = "String";
    public const string FormatType_String_Description = "Text";
    public const string FormatType_Date = "Date";
    public const string FormatType_DateTime = "Date and time";
    public const string FormatType_Decimal = "Decimal";
    public const string FormatType_Hexadecimal = "Hexadecimal";
    public const string FormatType_Time = "Time";
    public const string FormatType_MixedFormat = "{0} ({1})";

    public const string BinaryFormat_Automatic = "Automatic";
    public const string BinaryFormat_2Bit = "2 bits";
    public const string BinaryFormat_4Bit = "4 bits";
    public const string BinaryFormat_8Bit = "8 bits";
    public const string BinaryFormat_16Bit = "16 bits";
    public const string BinaryFormat_32Bit = "32 bits";

    public const string DecimalFormat_Integer = "Integer, {0} decimal places";
    public const string DecimalFormat_UFixed = "Unsigned integer";
    public const string DecimalFormat_Float = "Floating point, {0} decimal places";
    public const string DecimalFormat_DefaultFloat = "Floating point";
    public const string DecimalFormat_ScienceFloat = "Scientific, {0} decimal places";
    public const string DecimalFormat_DefaultScienceFloat = "Scientific";

    public const string HexadecimalFormat_Automatic = "Automatic";
    public const string HexFormat_HexZero = "Automatic with 0x";
    public const string HexadecimalFormat_2Hex = "2 digits";
    public const string HexadecimalFormat_2HexZero = "2 digits with 0x";
    public const string HexadecimalFormat_4Hex = "4 digits";
    public const string HexadecimalFormat_4HexZero = "4 digits with 0x";
    public const string HexadecimalFormat_8Hex = "8 digits";
    public const string HexadecimalFormat_8HexZero = "8 digits with 0x";

    // The same messages the console and the service print.
    public static string LogMessageLicenseIsExpired { get { return StartupVerifier.app(-867751193); } }
    public static string LogMessageLicenseIsExpiredExplanation { get { return StartupVerifier.app(-867751260); } }
    public static string LogMessageSupportIsExpired { get { return StartupVerifier.app(-867751325); } }
    public static string LogMessageSupportIsExpiredExplanation { get { return StartupVerifier.app(-867751376); } }

    public const string PreferencesView_ServicePreferencesCouldBeStale = "The service settings may be out of date until the service is restarted.";
    public const string ServicePreferencesView_PathLabelInstalled = "Service installed";
    public const string ServicePreferencesView_PathLabelNotInstalled = "Service not installed";
    public const string UtilityView_ServiceInstall = "Install service";
    public const string UtilityView_ServiceUninstall = "Uninstall service";
    public const string UtilityView_ServiceStart = "Start service";
    public const string UtilityView_ServiceStarting = "Service starting";
    public const string UtilityView_ServiceStarted = "Service started";
    public const string UtilityView_ServiceStop = "Stop service";
    public const string UtilityView_ServiceStopping = "Service stopping";
    public const string UtilityView_ServiceStopped = "Service stopped";
}

namespace Lorvirix.S7FileLogger
{
    /// <summary>
    /// Texts of the reports and views.
    /// </summary>
    internal static partial class Literals
    {
        internal static partial class Content
        {
            public const string DateInfoLog = "Date: {0}";
            public const string DateInfoPartitionedLog = "Date: {0}, time: {1}";
            public const string RecordHeader = "Record {0}";
            public const string ValuesHeader = "Values:";
            public const string VariableValueLine = "{0} ({1}): {2}";
            public const string DefaultStartTriggerName = "Start";
            public const string DefaultStopTriggerName = "Stop";
            public const string NamePropertyCannotBeNull = "The name must not be empty.";
        }
    }
}
