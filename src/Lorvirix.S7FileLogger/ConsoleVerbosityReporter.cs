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
    private Verbosity verbosity;
    public ConsoleVerbosityReporter()
    {
        this.verbosity = ((LicensedApplication)LorvirixApplication.Root).GetSettings().Verbosity;
    }

    public Verbosity GetVerbosity()
    {
        return this.verbosity;
    }
    public void SetVerbosity(Verbosity e)
    {
        this.verbosity = e;
    }
    protected override int CountItems(IEnumerable<LogRecord> e)
    {
        int entriesWritten = 0;
        IEnumerable<PlcVariableCollection> oee = e.OfType<PlcVariableCollection>();
        // Only the first collection record is reported, as an exit entry stamped with its time in
        // long date form.
        if (oee.Any())
        {
            PlcVariableCollection ee = oee.First();
            string lm = StringHelper.Format(LocalizationManager.Localize(Strings.ExitEntry
            , (string)null), DateTimeExtensions.ToUICultureFormat(ee.TimeStamp, LocalizedString._LongDate));
            if (this.verbosity == Verbosity.Console)
            {
                Console.WriteLine(lm);
            }
            else
            {
                // With any verbosity other than Console or Gui, nothing is shown, but the entry
                // still counts as written.
                if (this.verbosity == Verbosity.Gui)
                {
                    MessageDialog.ShowInformation(lm);
                }
            }
            entriesWritten++;
        }
        IEnumerable<DeviceEvent> eest = e.OfType<DeviceEvent>();
        // Device events are written only to the console; other verbosities skip them entirely.
        if (eest.Any()
            && (this.verbosity == Verbosity.Console))
        {
            // The count is reset here, so with device events present the exit entry is left out of
            // the returned total.
            entriesWritten = 0;
            foreach (DeviceEvent see in eest)
            {
                Console.WriteLine(see.ToString());
                entriesWritten++;
            }
        }
        return entriesWritten;
    }
}
