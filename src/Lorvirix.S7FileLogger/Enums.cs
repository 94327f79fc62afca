// The application's enumerations, with the members the files use. Settings store them by name.
namespace Lorvirix.S7FileLogger
{
    public enum FileFormat
    {
        Csv,
        Xml
    }

    public enum FileNameFormat
    {
        Date,
        DateTime,
        ChannelNameWithDate,
        ChannelNameWithDateTime,
        Custom
    }

    public enum DirectoryNameFormat
    {
        None,
        Date,
        DateTime,
        ChannelNameWithDate,
        ChannelNameWithDateTime,
        Custom
    }

    /// <summary>
    /// Cast to IPS7Lnk's SimaticChannelType, so the numbers are the same.
    /// </summary>
    public enum ChannelType
    {
        OP
    }

    public enum ChannelData
    {
        Siemens,
        Virtual
    }

    /// <summary>
    /// Cast to IPS7Lnk's PlcTypeCode, so the numbers are the same.
    /// </summary>
    public enum VariableType
    {
        Bool = 0,
        Byte = 1,
        Char = 2,
        Int = 3,
        Word = 4,
        DInt = 5,
        DWord = 6,
        Real = 7,
        Double = 8,
        LInt = 9,
        LWord = 10,
        LReal = 11,
        Date = 12,
        Time = 13,
        TimeOfDay = 14,
        DateTime = 15,
        String = 16
    }

    public enum VariableAggregation
    {
        None,
        Minimum,
        Maximum,
        Summarize,
        Average
    }

    public enum FormatType
    {
        Binary,
        Boolean,
        Character,
        Date,
        DateTime,
        Decimal,
        Hexadecimal,
        String,
        Time
    }

    /// <summary>
    /// Default is the plain text of the value, with no decimal places.
    /// </summary>
    public enum DecimalFormat
    {
        Default,
        Integer,
        UFixed,
        Float,
        ScienceFloat
    }

    public enum BinaryFormat
    {
        Automatic,
        Bit2,
        Bit4,
        Bit8,
        Bit16,
        Bit32
    }

    public enum HexadecimalFormat
    {
        Automatic,
        HexZero,
        Hex2,
        HexZero2,
        Hex4,
        HexZero4,
        Hex8,
        HexZero8,
        Hex16,
        HexZero16
    }

    public enum TriggerType
    {
        Interval,
        Flag,
        ValueChange,
        Conditional
    }

    /// <summary>
    /// Cast to IPS7Lnk's SimaticDeviceType for a new channel, so the numbers are the same.
    /// </summary>
    public enum DeviceType
    {
        S7200,
        S71200,
        S7300_400_1500
    }

    public enum AcknowledgementType
    {
        SetFlag,
        ClearFlag,
        ToggleFlag
    }

    public enum ChannelTextProperty
    {
        Name,
        Address
    }

    public enum EventLogTarget
    {
        Channel,
        Application
    }

    /// <summary>
    /// Struct is the UI's name for the direct (one record) storage.
    /// </summary>
    public enum StorageType
    {
        Direct = 0,
        Struct = Direct,
        Stack,
        Ring
    }
}
