// Stand-in for the maker's framework (Lorvirix): logger settings.
using System;

namespace Lorvirix.Diagnostics
{
    /// <summary>
    /// How a log entry's time stamp is written: in one field, or split into date and time.
    /// </summary>
    public enum TimeStampType
    {
        Compound = 0,
        Partitioned = 1
    }

    /// <summary>
    /// What a file logger does with an existing file.
    /// </summary>
    public enum FileLoggerMode
    {
        Append = 0,
        Truncate = 1,
        TruncateOnWrite = 2
    }

    [Flags]
    public enum LoggerOptions
    {
        None = 0,
        /// <summary>
        /// Appends to an existing file. The file logger reads it as AllowAppends, the settings
        /// keep it as AppendToFile, and the view clears it as Disabled ("do not append").
        /// </summary>
        AllowAppends = 1,
        AppendToFile = AllowAppends,
        Append = AllowAppends,
        Disabled = AllowAppends,
        DoNotIncludeHeader = 2,
        ResolvePathOnWrite = 4,
        ResolvePathOnOpen = 8,
        KeepFileOpen = 16,
        OnChange = 32,
        OnTrigger = 64,
        OnInterval = 128
    }
}
