/*
 * Turns the PlcVariableCollection records of a batch into one text block, writes it to the console
 * and returns how many records it wrote. HasValue accepts input only when it holds at least one
 * such collection. An optional header takes the first collection's timestamp and shows it either
 * in one combined format or in separate date and time formats. Each record then lists every field
 * with its variable's name, address and formatted value. The license interval limit caps how many
 * records are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lorvirix.Diagnostics;
using Lorvirix.S7FileLogger;

sealed class LogEntryFormatter : ItemFilter
{
  public override bool HasValue(object value)
  {
    bool result = base.HasValue(value);
    if (result)
    {
      // Reached only after the base check passes; value must then be an IEnumerable<LogRecord>, or
      // the cast throws.
      result = ((IEnumerable<LogRecord>) value).OfType<PlcVariableCollection>().Any();
    }
    return result;
  }

  protected override int CountItems(IEnumerable<LogRecord> records)
  {
    var collections = records.OfType<PlcVariableCollection>();
    if (collections.Any())
    {
      StringBuilder sb = new StringBuilder();
      TimeStampType timeStampType;
      DateTime timeStamp;

      if (IncludeTimeStamp)
      {
        timeStamp = collections.First().TimeStamp;
        timeStampType = TimeStamp;

        if (timeStampType == TimeStampType.Compound)
        {
          string timeStampText = DateTimeExtensions.ToUICultureFormat(timeStamp, DateTimeFormat);
          sb.AppendFormat(Literals.Content.DateInfoLog, timeStampText);
        }
        else if (timeStampType == TimeStampType.Partitioned)
        {
          string dateText = DateTimeExtensions.ToUICultureFormat(timeStamp, DateFormat);
          string timeText = DateTimeExtensions.ToUICultureFormat(timeStamp, TimeFormat);
          sb.AppendFormat(Literals.Content.DateInfoPartitionedLog, dateText, timeText);
        }
        // For any timestamp type other than Compound or Partitioned, this empty line is the whole
        // header.
        sb.AppendLine();
      }

      int count = 0;
      foreach (var collection in collections)
      {
        // The limit is checked before each record is written. With a limit of 3 and five
        // collections, records 1 to 3 are written and 3 is returned. A limit of 0 writes none, and
        // a limit the counter never reaches leaves the loop uncapped.
        if (count == LicenseLimits.GetIntervalLimit())
        {
          break;
        }

        sb.AppendFormat(Literals.Content.RecordHeader, ++count);
        sb.AppendLine();
        sb.AppendLine(Literals.Content.ValuesHeader);

        foreach (FieldValue field in collection)
        {
          LoggedVariable variable = field.GetColumn();
          sb.AppendFormat(Literals.Content.VariableValueLine, variable.Name, variable.Address, field.GetFormattedValue());
          sb.AppendLine();
        }
        sb.AppendLine(); // Close cluster
      }
      Console.Write(sb.ToString());
      return count;
    }
    return 0;
  }
}
