/// <summary>
/// Logger that writes records as indented UTF-8 XML: a root element holding one list element, with
/// one element per record and one child per field carrying the column's id, name and formatted
/// value. OnOpen either starts a new document or, when the file is not empty and is not truncated,
/// writes the existing XML back through the writer so the list stays open. OnClose then closes the
/// list, the root and the document. Only PlcVariableCollection records count as values and get
/// written, up to the license's interval limit per call.
/// </summary>
internal sealed class XmlFileLogger : RecordFilterBase {
    private System.Xml.XmlTextWriter writer;

    protected override string GetExtension() {
        return StartupVerifier.app(-867724773);
    }

    protected override void OnClose() {
        base.OnClose();
        WriteDocumentEnd();
    }

    public override bool HasValue(object value) {
        bool result = base.HasValue(value);
        if (result) {
            // A value counts only if the base accepts it and it holds at least one variable
            // collection; a value that is not a sequence of LogRecord makes the cast throw.
            result = System.Linq.Enumerable.Any(System.Linq.Enumerable.OfType<PlcVariableCollection>((System.Collections.Generic.IEnumerable<LogRecord>)value));
        }
        return result;
    }

    protected override void OnOpen() {
        base.OnOpen();
        System.IO.FileStream stream = GetStream();
        if (stream != null) {
            writer = new System.Xml.XmlTextWriter(stream, System.Text.Encoding.UTF8);
            writer.Formatting = System.Xml.Formatting.Indented;
            writer.Indentation = 2;
            // A new or empty file gets the declaration, the root and the open list element.
            if (IsFileEmpty()) {
                WriteDocumentStart();
                return;
            }
            // Unless the file is emptied on every write, the existing content is copied into memory
            // and written back through the new writer, so new records go under the same list element.
            if (GetMode() != Lorvirix.Diagnostics.FileLoggerMode.TruncateOnWrite) {
                // The file is read from the start into memory, then both streams are rewound: the
                // copy for reading and the file for writing over in place.
                stream.Seek(0L, System.IO.SeekOrigin.Begin);
                System.IO.MemoryStream copy = new System.IO.MemoryStream();
                stream.CopyTo(copy);
                stream.Seek(0L, System.IO.SeekOrigin.Begin);
                copy.Seek(0L, System.IO.SeekOrigin.Begin);
                using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(copy)) {
                    reader.XmlResolver = null;
                    reader.DtdProcessing = System.Xml.DtdProcessing.Ignore;
                    XmlCopier.CopyXml(reader, writer, StartupVerifier.app(-867737535));
                    // The new length is the copy's unread tail plus the file position; e.g. a
                    // 1000-byte copy read up to 950 with the file at 940 gives a length of 990.
                    stream.SetLength(copy.Length - copy.Position + stream.Position);
                }
            }
        }
    }

    protected override int CountRecords(System.Collections.Generic.IEnumerable<LogRecord> records) {
        System.Collections.Generic.IEnumerable<PlcVariableCollection> collections = System.Linq.Enumerable.OfType<PlcVariableCollection>(records);
        System.IO.FileStream stream = GetStream();
        if (stream != null) {
            // With no stream, or no variable collections, nothing is written and 0 is returned.
            if (System.Linq.Enumerable.Any(collections)) {
                int count = 0;
                foreach (PlcVariableCollection collection in collections) {
                    // Once count reaches the limit the remaining collections are dropped, and the
                    // number actually written is returned; a limit of zero writes nothing.
                    if (count == LicenseLimits.GetIntervalLimit()) {
                        break;
                    }
                    WriteRecord(collection);
                    count++;
                }
                return count;
            }
        }
        return 0;
    }

    private void WriteDocumentEnd() {
        // Closing mirrors WriteDocumentStart in reverse: indent, end the list, end the root, end
        // the document, then flush.
        writer.WriteWhitespace(StartupVerifier.app(-867724755));
        writer.WriteEndElement();
        writer.WriteWhitespace(System.Environment.NewLine);
        writer.WriteEndElement();
        writer.WriteWhitespace(System.Environment.NewLine);
        writer.WriteEndDocument();
        writer.Flush();
    }

    private void WriteDocumentStart() {
        writer.WriteStartDocument();
        writer.WriteWhitespace(System.Environment.NewLine);
        writer.WriteStartElement(StartupVerifier.app(-867724764));
        writer.WriteWhitespace(System.Environment.NewLine);
        writer.WriteWhitespace(StartupVerifier.app(-867724755));
        writer.WriteStartElement(StartupVerifier.app(-867737535));
        writer.WriteWhitespace(System.Environment.NewLine);
        writer.Flush();
    }

    private void WriteRecord(PlcVariableCollection record) {
        writer.WriteWhitespace(StartupVerifier.app(-867751441));
        writer.WriteStartElement(StartupVerifier.app(-867724747));
        // A compound stamp goes in one attribute, a partitioned stamp is split into separate date
        // and time attributes, and any other stamp type adds no attribute.
        if (IncludeTimeStamp) {
            System.DateTime timeStamp = record.TimeStamp;
            Lorvirix.Diagnostics.TimeStampType type = TimeStamp;
            if (type == Lorvirix.Diagnostics.TimeStampType.Compound) {
                string text = DateTimeExtensions.ToUICultureFormat(timeStamp, DateTimeFormat);
                writer.WriteAttributeString(StartupVerifier.app(-867713383), text);
            } else if (type == Lorvirix.Diagnostics.TimeStampType.Partitioned) {
                string date = DateTimeExtensions.ToUICultureFormat(timeStamp, DateFormat);
                writer.WriteAttributeString(StartupVerifier.app(-867736135), date);
                string time = DateTimeExtensions.ToUICultureFormat(timeStamp, TimeFormat);
                writer.WriteAttributeString(StartupVerifier.app(-867736080), time);
            }
        }
        writer.WriteWhitespace(System.Environment.NewLine);
        foreach (FieldValue field in record) {
            // The column id is formatted and then upper-cased before it is written as an
            // attribute.
            string id = field.GetColumn().Id.ToString(StartupVerifier.app(-867750287)).ToUpper();
            string name = field.GetColumn().Name;
            string value = field.GetFormattedValue();
            writer.WriteWhitespace(StartupVerifier.app(-867701304));
            writer.WriteStartElement(StartupVerifier.app(-867701281));
            writer.WriteAttributeString(StartupVerifier.app(-867750274), id);
            writer.WriteAttributeString(StartupVerifier.app(-867731214), name);
            writer.WriteAttributeString(StartupVerifier.app(-867713403), value);
            writer.WriteEndElement();
            writer.WriteWhitespace(System.Environment.NewLine);
        }
        writer.WriteWhitespace(StartupVerifier.app(-867751441));
        writer.WriteEndElement();
        writer.WriteWhitespace(System.Environment.NewLine);
        // Each record is flushed as soon as it is written, so it reaches the file stream even
        // before the logger is closed.
        writer.Flush();
    }
}
