/*
 * Keeps only record batches that contain PlcVariableCollection entries and prints each such batch
 * to the console as a transmission report. HasValue first defers to the base filter and then
 * requires at least one collection. CountItems optionally prints a title built from the first
 * collection's timestamp, then one block per collection, and returns how many blocks it printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvirix.Diagnostics;

/// <summary>
/// Prints transmission reports to the console for log entries holding variable collections.
/// </summary>
internal sealed class TimeStampReportWriter : ItemFilter
{
    public override Boolean HasValue(Object value)
    {
        Boolean isMatching = base.HasValue(value);

        // The cast is reached only after the base filter has accepted the value.
        if (isMatching)
            isMatching = ((IEnumerable<LogRecord>)value).OfType<PlcVariableCollection>().Any();

        return isMatching;
    }

    protected override Int32 CountItems(IEnumerable<LogRecord> records)
    {
        IEnumerable<PlcVariableCollection> collections = records.OfType<PlcVariableCollection>();

        if (collections.Any())
        {
            DateTime timeStamp;
            TimeStampType type;

            if (IncludeTimeStamp)
            {
                // The heading uses the timestamp of the first transmission only.
                timeStamp = collections.First().TimeStamp;
                type = TimeStamp;

                // Any other TimeStampType prints no title.
                if (type == TimeStampType.Compound)
                {
                    String timeStampText = timeStamp.ToUICultureFormat(DateTimeFormat);

                    Console.WriteLine("Title=S7FileLogger: {0}", timeStampText);
                }
                else if (type == TimeStampType.Partitioned)
                {
                    String dateText = timeStamp.ToUICultureFormat(DateFormat);
                    String timeText = timeStamp.ToUICultureFormat(TimeFormat);

                    Console.WriteLine("Title=S7FileLogger: {0} - {1}", dateText, timeText);
                }
            }

            // Counts the printed transmissions and is also the return value; with a limit of 2 and
            // five collections, two blocks print and 2 is returned.
            Int32 i = 0;

            foreach (PlcVariableCollection item in collections)
            {
                // The count stops at the license interval limit; a limit of 0 prints nothing.
                if (i == LicenseLimits.GetIntervalLimit())
                    break;

                Console.WriteLine("Transmission Number: {0}", i + 1);

                Console.WriteLine("Order;Address;Value");
                foreach (FieldValue value in item)
                {
                    LoggedVariable variable = value.GetColumn();

                    Console.WriteLine("{0},{1},{2}", variable.Name, variable.Address, value.GetFormattedValue());
                }
                ++i;
            }

            // Return the number of file transmissions.
            return i;
        }

        // With no collections, no title or block is printed.
        return 0;
    }
}
