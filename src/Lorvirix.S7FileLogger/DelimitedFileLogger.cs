/*
 * Writes PLC variable collections as rows of a semicolon-separated text file, through a
 * StreamWriter that OnOpen wraps around the base class's stream. OnOpen must run first: it creates
 * the writer and marks the header as written when the file already has content. CountRecords can
 * truncate the file, adds a header row from the first collection's tags when needed, then writes
 * one row per collection, led by timestamp columns when enabled. WriteEntryItems builds every row,
 * for headers and data alike, and flushes it.
 */
using System.Linq;
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Lorvirix.Diagnostics;

internal sealed class DelimitedFileLogger
  : RecordFilterBase
{
  /// <summary>
  /// Each of these characters becomes a space in every column text, before any quoting is done.
  /// </summary>
  public static readonly char[] ReplacedChars;
  /// <summary>
  /// Each of these characters is wrapped in double quotes inside a column text, so a semicolon in a
  /// value cannot split the column. '"' must come before ';', or the quotes added around ';' would
  /// be quoted again.
  /// </summary>
  public static readonly char[] QuoteChars;
  public static readonly char Separator;

  /// <summary>
  /// Set by OnOpen from whether the file has content, and by WriteHeaders.
  /// </summary>
  private bool _isHeaderWritten;
  private StreamWriter _writer;

  static DelimitedFileLogger()
  {
    ReplacedChars = new[] { '\'' };
    QuoteChars = new[] { '"', ';' };
    Separator = ';';
  }

  protected override string GetExtension()
  {
    return "csv";
  }

  /// <summary>
  /// The source is cast to IEnumerable&lt;LogRecord&gt; once the base check passes, and it counts
  /// only if it holds at least one PlcVariableCollection.
  /// </summary>
  public override bool HasValue(object source)
  {
    bool result = base.HasValue(source);

    if (result)
    {
      result = ((IEnumerable<LogRecord>)source).OfType<PlcVariableCollection>().Any();
    }

    return result;
  }

  /// <summary>
  /// Returns the number of data rows written, or 0 when there is no stream or no variable
  /// collection. Any, First and the loop each re-run the OfType query over entries.
  /// </summary>
  protected override int CountRecords(IEnumerable<LogRecord> entries)
  {
    var variableCollections = entries.OfType<PlcVariableCollection>();
    var fileStream = this.GetStream();

    if (fileStream != null)
    {
      if (variableCollections.Any())
      {
        // Truncation comes before the header check, so the emptied file gets a new header through
        // the Length == 0 test.
        if (this.GetMode() == FileLoggerMode.TruncateOnWrite)
        {
          fileStream.SetLength(0);
        }

        if (!_isHeaderWritten || fileStream.Length == 0L)
        {
          WriteHeaders(variableCollections.First().GetTags());
        }

        int result = 0;

        foreach (var variableCollection in variableCollections)
        {
          if (this.IncludeTimeStamp)
          {
            var timeStamp = variableCollection.TimeStamp;
            var timeStampType = this.TimeStamp;
            string timeStampText;

            if (timeStampType == TimeStampType.Compound)
            {
              timeStampText = DateTimeExtensions.ToUICultureFormat(timeStamp, this.DateTimeFormat);

              _writer.Write(timeStampText + Separator);
            }
            else if (timeStampType == TimeStampType.Partitioned)
            {
              var dateText = DateTimeExtensions.ToUICultureFormat(timeStamp, this.DateFormat);
              var timeText = DateTimeExtensions.ToUICultureFormat(timeStamp, this.TimeFormat);

              _writer.Write(dateText + Separator + timeText + Separator);
            }
          }

          // With a limit of 3, rows for the first three collections are written, result reaches 3,
          // and the fourth collection ends the loop.
          if (result == LicenseLimits.GetIntervalLimit())
          {
            break;
          }

          // A collection with no values still ends its line, so the next row starts on a fresh
          // line.
          if (variableCollection.GetCount() == 0)
          {
            _writer.WriteLine();
          }
          else
          {
            WriteEntryItems(variableCollection, item => item.GetFormattedValues());
          }

          result++;
        }

        return result;
      }
    }

    return 0;
  }

  protected override void OnOpen()
  {
    base.OnOpen();

    var stream = this.GetStream();

    if (stream != null)
    {
      // AutoFlush is off because WriteEntryItems flushes once per complete row.
      _writer = new StreamWriter(stream, Encoding.Default);
      _writer.AutoFlush = false;
      _isHeaderWritten = !this.IsFileEmpty();
    }
  }

  /// <summary>
  /// Joins each item's texts with Separator and adds a Separator after every item, so the line ends
  /// with ';'. With items giving ["1","2"] and ["x;y"], the line is 1;2;x";"y;
  /// </summary>
  private void WriteEntryItems<T>(IEnumerable<T> items, Func<T, string[]> transformItem)
  {
    var sb = new StringBuilder();

    foreach (var item in items)
    {
      var columnTexts = transformItem.Invoke(item);

      for (int i = 0; i < columnTexts.Length; i++)
      {
        if (i > 0)
        {
          sb.Append(Separator);
        }

        string columnText = columnTexts[i];

        for (int j = 0; j < ReplacedChars.Length; j++)
        {
          columnText = columnText.Replace(ReplacedChars[j], ' ');
        }

        for (int j = 0; j < QuoteChars.Length; j++)
        {
          string cText = QuoteChars[j].ToString();

          columnText = columnText.Replace(cText, "\"" + cText + "\"");
        }

        sb.Append(columnText);
      }

      sb.Append(Separator);
    }

    // Text that CountRecords wrote with Write, such as timestamps, ends up on this same line.
    _writer.WriteLine(sb.ToString());
    _writer.Flush();
  }

  private void WriteHeaders(IEnumerable<LoggedVariable> items)
  {
    if (!this.DoNotIncludeHeader)
    {
      if (this.IncludeTimeStamp)
      {
        var timeStampType = this.TimeStamp;

        if (timeStampType == TimeStampType.Compound)
        {
          _writer.Write("TimeStamp" + Separator);
        }
        else if (timeStampType == TimeStampType.Partitioned)
        {
          _writer.Write("Date" + Separator + "Time" + Separator);
        }
      }

      // A column is named by the variable's Value.Name, or by its own Name when that is null.
      WriteEntryItems(items, entry => new[] { entry.Value.Name ?? entry.Name });
    }
    // Marked as written even when DoNotIncludeHeader skipped the output, so the header is not
    // attempted again until the file is empty.
    _isHeaderWritten = true;
  }
}
