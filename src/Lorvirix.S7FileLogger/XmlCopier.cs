/*
 * Copies XML node by node from an XmlTextReader to an XmlTextWriter. It stops at the end tag of
 * the first element read, or at an end tag named stopAtChild, whichever comes first. Whitespace
 * before that first element is dropped, and the stopping end tag itself is not copied by the loop.
 */
using System.Xml;

public static class XmlCopier
{
  public static void CopyXml(XmlTextReader reader, XmlTextWriter writer, string stopAtChild)
  {
    string endName = null;
    bool done = false;

    writer.WriteStartDocument();

    while (!done && reader.Read())
    {
      switch (reader.NodeType)
      {
        case XmlNodeType.CDATA:

          writer.WriteCData(reader.Value);
          break;

        case XmlNodeType.Comment:

          writer.WriteComment(reader.Value);
          break;

        case XmlNodeType.DocumentType:

          // Only the doctype name is copied. The public id, system id and internal subset are
          // dropped.
          writer.WriteDocType(reader.Name, null, null, null);
          break;

        case XmlNodeType.Element:

          writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);

          // Read before moving onto attributes, because IsEmptyElement describes the element node.
          bool isEmpty = reader.IsEmptyElement;

          if (reader.MoveToFirstAttribute())
          {
            do
            {
              writer.WriteAttributeString(reader.Prefix, reader.LocalName, reader.NamespaceURI, reader.Value);
            } while (reader.MoveToNextAttribute());

            // Returns to the element so that reader.Name, used for endName below, is the element's
            // name and not the last attribute's.
            reader.MoveToElement();
          }

          if (isEmpty)
          {
            writer.WriteEndElement();
          }

          if (endName == null)
          {
            endName = reader.Name;
          }

          break;

        case XmlNodeType.EndElement:

          if (reader.Name == endName || reader.Name == stopAtChild)
          {
            done = true;
            break;
          }

          writer.WriteEndElement();
          break;

        case XmlNodeType.EntityReference:

          writer.WriteEntityRef(reader.Name);
          break;

        case XmlNodeType.ProcessingInstruction:

          writer.WriteProcessingInstruction(reader.Name, reader.Value);
          break;

        case XmlNodeType.SignificantWhitespace:

          writer.WriteWhitespace(reader.Value);
          break;

        case XmlNodeType.Text:

          writer.WriteString(reader.Value);
          break;

        case XmlNodeType.Whitespace:

          if (endName != null)
          {
            writer.WriteWhitespace(reader.Value);
          }

          break;
      }
    }

    // The reader still sits on the stopping end tag here. Only the first element is closed, and
    // only when no stopAtChild was given. With stopAtChild "b" and input <a><b>x</b></a>, the copy
    // stops at </b> and both elements stay open on the writer.
    if (reader.Name == endName && stopAtChild == null)
    {
      writer.WriteEndElement();
    }

    writer.Flush();
  }
}
