using System;
using Lorvirix;
using System.Globalization;

/// <summary>
/// Formatting helpers that pin the culture explicitly so output does not depend on ambient
/// defaults.
/// </summary>
public static class DateTimeExtensions
{
    #region Format(this DateTime, ...)

    public static String ToInvariantString(this DateTime dateTime)
    {
        // DateTime is a value type, so this check never fails.
        Guard.DenyNull(dateTime, "dateTime", false);

        // Invariant output stays stable across machines, suited to files and logs.
        return dateTime.ToString(CultureInfo.InvariantCulture);
    }

    public static String ToInvariantFormat(this DateTime dateTime, String format)
    {
        Guard.DenyNull(dateTime, "dateTime", false);

        return dateTime.ToString(format, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Formats a DateTime to a localized string, by taking care of the current culture state.
    /// </summary>
    public static String ToCurrentCulture(this DateTime dateTime)
    {
        Guard.DenyNull(dateTime, "dateTime", false);

        return dateTime.ToString(CultureInfo.CurrentCulture);
    }

    public static String ToCurrentCultureFormat(this DateTime dateTime, String format)
    {
        Guard.DenyNull(dateTime, "dateTime", false);

        return dateTime.ToString(format, CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Formats a DateTime to a localized string, by taking care of the current UI culture state, that should be used to display a current time to the user.
    /// </summary>
    public static String ToUICulture(this DateTime dateTime)
    {
        Guard.DenyNull(dateTime, "dateTime", false);

        // Uses the UI culture, which can differ from the formatting culture.
        return dateTime.ToString(CultureInfo.CurrentUICulture);
    }

    public static String ToUICultureFormat(this DateTime dateTime, String format)
    {
        Guard.DenyNull(dateTime, "dateTime", false);

        return dateTime.ToString(format, CultureInfo.CurrentUICulture);
    }

    #endregion
}
