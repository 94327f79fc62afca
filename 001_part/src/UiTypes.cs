using System.Collections.ObjectModel;
using System.Globalization;

/// <summary>
/// The translations of one text table entry, one per culture.
/// </summary>
public sealed class ItemList : KeyedCollection<CultureInfo, LocaleTag>
{
    protected override CultureInfo GetKeyForItem(LocaleTag item)
    {
        return item.Culture;
    }
}

namespace Lorvirix.S7FileLogger.Properties
{
    /// <summary>
    /// Texts of the service settings dialog; they are looked up in the text table before use.
    /// </summary>
    internal static class Resources
    {
        public static string PreferencesView_ServicePreferencesCouldBeStale
        { get { return "The service has not taken over the new project file yet. Its settings may be out of date."; } }

        public static string UtilityView_ServiceInstall
        { get { return "Install"; } }

        public static string UtilityView_ServiceUninstall
        { get { return "Uninstall"; } }

        public static string ServicePreferencesView_PathLabelInstalled
        { get { return "The service is installed."; } }

        public static string ServicePreferencesView_PathLabelNotInstalled
        { get { return "The service is not installed."; } }

        public static string UtilityView_ServiceStart
        { get { return "Start"; } }

        public static string UtilityView_ServiceStarting
        { get { return "Starting..."; } }

        public static string UtilityView_ServiceStarted
        { get { return "Started"; } }

        public static string UtilityView_ServiceStop
        { get { return "Stop"; } }

        public static string UtilityView_ServiceStopping
        { get { return "Stopping..."; } }

        public static string UtilityView_ServiceStopped
        { get { return "Stopped"; } }
    }
}
