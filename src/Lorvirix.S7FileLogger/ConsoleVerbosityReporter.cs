/*
 * Reports log records according to a verbosity taken from the application settings when the
 * reporter is constructed. For the first PlcVariableCollection in a batch, it builds a localized
 * exit message from that reading's timestamp. The message goes to the console or to an information
 * dialog. In console mode it also writes every DeviceEvent. The returned count reflects only what
 * the last applicable step wrote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvirix;
using Lorvirix.Configuration;
using Lorvirix.IO;
using Lorvirix.Dialogs;
using Lorvirix.Globalization;

internal sealed class ConsoleVerbosityReporter : ItemFilter
{
    /// <summary>
    /// Starts from the settings' Verbosity; SetVerbosity changes only this field, not the stored
    /// settings.
    /// </summary>
    private Verbosity verbosity;
    public ConsoleVerbosityReporter()
    {
        this.verbosity = ((LicensedApplication)LorvirixApplication.Root).GetSettings().Verbosity;
    }

    public Verbosity GetVerbosity()
    {
        return this.verbosity;
    }
    public void SetVerbosity(Verbosity value)
    {
        this.verbosity = value;
    }
    protected override int CountItems(IEnumerable<LogRecord> collection)
    {
        int entriesWritten = 0;
        IEnumerable<PlcVariableCollection> readings = collection.OfType<PlcVariableCollection>();
        if (readings.Any())
        {
            // Only the first reading is reported, even when the batch holds several.
            PlcVariableCollection reading = readings.First();
            string message = StringHelper.Format(LocalizationManager.Localize(Strings.ExitEntry
            , null), DateTimeExtensions.ToUICultureFormat(reading.TimeStamp, LocalizedString.LongDateTime));
            if (this.verbosity == Verbosity.Console)
            {
                Console.WriteLine(message);
            }
            else
            {
                if (this.verbosity == Verbosity.Gui)
                {
                    MessageDialog.ShowInformation(message);
                }
            }
            // Counted even when verbosity is neither Console nor Gui and nothing was shown.
            entriesWritten++;
        }
        IEnumerable<DeviceEvent> deviceEvents = collection.OfType<DeviceEvent>();
        if (deviceEvents.Any()
            && (this.verbosity == Verbosity.Console))
        {
            // Resets the count, so with console output and device events the result is the number
            // of events only: one reading and three events returns 3.
            entriesWritten = 0;
            foreach (DeviceEvent deviceEvent in deviceEvents)
            {
                Console.WriteLine(deviceEvent.ToString());
                entriesWritten++;
            }
        }
        return entriesWritten;
    }
}
