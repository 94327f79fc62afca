using System;
using System.Collections.Generic;
using System.Linq;
using Lorvirix.Diagnostics;

/// <summary>
/// Prints transmission reports to the console for log entries holding variable collections.
/// </summary>
internal sealed class TimeStampReportWriter : ItemFilter
{
    public override Boolean HasValue(Object obj)
    {
        Boolean isMatching = base.HasValue(obj);

        if (isMatching)
            isMatching = ((IEnumerable<LogRecord>)obj).OfType<PlcVariableCollection>().Any();

        return isMatching;
    }

    protected override Int32 CountItems(IEnumerable<LogRecord> traceMessageList)
    {
        IEnumerable<PlcVariableCollection> files = traceMessageList.OfType<PlcVariableCollection>();

        if (files.Any())
        {
            DateTime now;
            TimeStampType type;

            if (Enabled)
            {
                // The heading uses the timestamp of the first transmission only.
                now = files.First().TimeStamp;
                type = TimeStamp;

                if (type == TimeStampType.Compound)
                {
                    String fileDateTimeString = now.ToUICultureFormat(Category);

                    Console.WriteLine("Title=S7FileLogger: {0}", fileDateTimeString);
                }
                else if (type == TimeStampType.Partitioned)
                {
                    String directoryDateTimeString = now.ToUICultureFormat(Title);
                    String directoryFileDateTimeString = now.ToUICultureFormat(Description);

                    Console.WriteLine("Title=S7FileLogger: {0} - {1}", directoryDateTimeString, directoryFileDateTimeString);
                }
            }

            Int32 i = 0;

            foreach (PlcVariableCollection item in files)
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

        return 0;
    }
}
