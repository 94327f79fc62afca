using System;
using Lorvirix;

/// <summary>
/// Product texts of the start; the expiry texts are the messages that the console and the service
/// write for the same cases.
/// </summary>
internal static class Setup
{
    public static string ProductName
    {
        get { return LorvirixApplication.Name; }
    }

    public static string EXPIRED
    {
        get { return StartupVerifier.app(-867751193) + Environment.NewLine + StartupVerifier.app(-867751260); }
    }

    public static string SUPPORT_EXPIRED
    {
        get { return StartupVerifier.app(-867751325) + Environment.NewLine + StartupVerifier.app(-867751376); }
    }
}

internal static class Utils
{
    public static string ServiceName
    {
        get { return ProjectWatchService.ServiceName; }
    }
}

/// <summary>
/// Date and time formats for texts shown to the user.
/// </summary>
internal static class LocalizedString
{
    // The long date with the long time.
    public const string LongDateTime = "F";
}
