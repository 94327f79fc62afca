using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lorvirix;
using System.IO;
using Lorvirix.Service;
using Lorvirix.S7FileLogger;

sealed partial class FileLogSink : RecordFilterBase
{
    #region Fields

    DeviceEvent lastEvent;

    /// <summary>
    /// The default cap of 100 entries applies until MaxEntries is set.
    /// </summary>
    int maxEntries = 100;

    /// <summary>
    /// Gets or sets the maximal entries the log file will have.
    /// </summary>
    public int MaxEntries
    {
        get { return maxEntries; }
        set { maxEntries = value; }
    }

    StreamWriter writer;

    #endregion

    #region RecordFilterBase

    protected override string GetExtension() => LorvirixApplication.DataLoggerFilePath;

    /// <summary>
    /// Warnings and errors are logged; information events only along with them.
    /// </summary>
    static bool IsLoggableEvent(DeviceEvent item) => item.IsPersistent;

    protected override void OnOpen()
    {
        base.OnOpen();

        var fileStream = this.GetStream();
        if (fileStream != null)
        {
            // The writer exists only when the base class gives a stream. With AutoFlush off, text
            // is written only on an explicit Flush.
            writer = new StreamWriter(fileStream, Encoding.Default);
            writer.AutoFlush = false;
        }
    }

    protected override void Execute()
    {
        base.Execute();
        // Clearing the last event means the next batch is not compared against the previous run.
        lastEvent = null;
    }

    protected override void OnClose()
    {
        base.OnClose();

        // A licence or support expiry notice is appended when the log is closed.
        if (LorvirixApplication.License.IsExpired || LorvirixApplication.License.IsSupportExpired)
        {
            if (LorvirixApplication.License.IsExpired)
                writer.WriteLine(Resources.LogMessageLicenseIsExpired + Environment.NewLine + Resources.LogMessageLicenseIsExpiredExplanation);
            else if (LorvirixApplication.License.IsSupportExpired)
                writer.WriteLine(Resources.LogMessageSupportIsExpired + Environment.NewLine + Resources.LogMessageSupportIsExpiredExplanation);

            writer.Flush();
        }
    }

    /// <summary>
    /// A batch that passes the base check is kept only if it contains a loggable device event. It
    /// is dropped when one of its events repeats the previous batch's last event, matched by id,
    /// source, type, the same variable reference and exception message.
    /// </summary>
    public override bool HasValue(object state)
    {
        var result = base.HasValue(state);

        if (result)
        {
            var records = state as IEnumerable<LogRecord>;
            if (records == null)
                return result;

            var events = records.OfType<DeviceEvent>();
            result = events.Any(IsLoggableEvent);

            if (result && lastEvent != null && !LogRecurringEvents)
            {
                foreach (var item in events)
                {
                    var last = lastEvent;

                    if (item.EventID == last.EventID && item.Source == last.Source && item.Type == last.Type && item.Variable == last.Variable)
                    {
                        if (item.Exception?.Message == last.Exception?.Message)
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Rewrites the file as its current lines plus the new rows, trimmed to the entry cap. Returns
    /// the number of new rows.
    /// </summary>
    protected override int CountRecords(IEnumerable<LogRecord> logData)
    {
        IEnumerable<DeviceEvent> events;

        var stream = this.GetStream();
        stream.Seek(0, SeekOrigin.Begin);

        var lines = new List<string>();
        var streamReader = new StreamReader(stream);
        while (!streamReader.EndOfStream)
        {
            lines.Add(streamReader.ReadLine());
        }

        events = logData.OfType<DeviceEvent>();
        var rows = events.Select(i => i.CreateGridRowString()).ToArray();
        // While under the cap, only the new rows are written, after the existing content.
        if (lines.Count + rows.Length <= this.maxEntries)
        {
            lines.Clear();
            lines.AddRange(rows);
        }
        else
        {
            lines.AddRange(rows);
            // Over the cap, the oldest lines are dropped and the stream is truncated so the whole
            // set is rewritten.
            lines.RemoveRange(0, lines.Count - this.maxEntries);
            stream.SetLength(0);
        }

        var text = new StringBuilder();
        foreach (var row in lines)
        {
            text.AppendLine(row);
        }

        writer.Write(text.ToString());
        writer.Flush();

        // Remembered so that HasValue can suppress a duplicate in the next batch.
        lastEvent = events.LastOrDefault();

        return rows.Length;
    }

    #endregion
}
