using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lorvirix.Diagnostics;
using Lorvirix.S7FileLogger;

sealed class LogEntryFormatter : ItemFilter
{
  /// <summary>
  /// The value counts only if it holds at least one PlcVariableCollection.
  /// </summary>
  public override bool HasValue(object value)
  {
    bool canValidate = base.HasValue(value);
    if (canValidate)
    {
      canValidate = ((IEnumerable<LogRecord>) value).OfType<PlcVariableCollection>().Any();
    }
    return canValidate;
  }

  /// <summary>
  /// Writes the report and returns how many records were written, or 0 when there are none.
  /// </summary>
  protected override int CountItems(IEnumerable<LogRecord> validationModels)
  {
    var validationResultModels = validationModels.OfType<PlcVariableCollection>();
    if (validationResultModels.Any())
    {
      StringBuilder sb = new StringBuilder();
      TimeStampType timeStampType;
      DateTime timeStamp;

      // The date header uses the first record's timestamp only.
      if (Enabled)
      {
        timeStamp = validationResultModels.First().TimeStamp;
        timeStampType = TimeStamp;

        if (timeStampType == TimeStampType.Compound)
        {
          string daySection = DateTimeExtensions.ToUICultureFormat(timeStamp, Category);
          sb.AppendFormat(Literals.Content.DateInfoLog, daySection);
        }
        else if (timeStampType == TimeStampType.Partitioned)
        {
          string startString = DateTimeExtensions.ToUICultureFormat(timeStamp, Title);
          string endString = DateTimeExtensions.ToUICultureFormat(timeStamp, Description);
          sb.AppendFormat(Literals.Content.DateInfoPartitionedLog, startString, endString);
        }
        sb.AppendLine();
      }

      int truncationCounter = 0;
      foreach (var validationResultModel in validationResultModels)
      {
        // The number of records stops at the license limit. With a limit of 3 and 5 records, only
        // 3 are written. A limit of 0 writes none.
        if (truncationCounter == LicenseLimits.GetIntervalLimit())
        {
          break;
        }

        // Records are numbered from 1.
        sb.AppendFormat(Literals.Content.TriggerValidity, ++truncationCounter);
        sb.AppendLine();
        sb.AppendLine(Literals.Content.PackageValidity);

        foreach (FieldValue validationModel in validationResultModel)
        {
          LoggedVariable variable = validationModel.GetColumn();
          sb.AppendFormat(Literals.Content.TriggerRuleResult, variable.Name, variable.Address, validationModel.GetFormattedValue());
          sb.AppendLine();
        }
        sb.AppendLine(); // Close cluster
      }
      Console.Write(sb.ToString());
      return truncationCounter;
    }
    return 0;
  }
}
