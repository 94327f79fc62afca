using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Diagnostics.Tracing;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Serialization;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.Collections.Specialized;
using Lorvirix.Collections;
using Lorvirix.ComponentModel;
using Lorvirix.Configuration;
using Lorvirix.ServiceProcess;
using Lorvirix.S7FileLogger;

/// <summary>
/// Event record tied to one device and, optionally, to the logged variable it concerns.
/// </summary>
internal sealed class DeviceEvent : EventRecord, LogRecord, DataRecord
{
   private IPlcDevice device;
   private LoggedVariable variable;

   public DeviceEvent(IPlcDevice device, String source, String message, EventRecordType type = EventRecordType.Information, Int32 id = 0, Exception exception = null, LoggedVariable variable = null) : base(source, message, type, id, exception)
   {
      // The device is required; the variable may be null for events that concern the device as a
      // whole.
      Guard.DenyNull(device, nameof(device));

      this.device = device;
      this.variable = variable;
   }

   /// <summary>
   /// The read status of one variable: the device's end point is the source, the status text the
   /// message.
   /// </summary>
   public DeviceEvent(IPlcDevice device, PlcStatus status, LoggedVariable variable) : this(device, GetDeviceString(device), status.Text, GetEventRecordType(status.Code), (Int32)status.Code, new PlcException(status.Code, status.SocketCode), variable)
   {
   }

   public IPlcDevice Device { get { return this.device; } }

   /// <summary>
   /// Warnings and errors are kept in the event log; information is not.
   /// </summary>
   public Boolean IsPersistent { get { return this.Type != EventRecordType.Information; } }

   public LoggedVariable Variable { get { return this.variable; } }

   /// <summary>
   /// The variable part of the format is appended only when a variable is set, e.g. "time, source:
   /// message" against "time, source: message (variable)".
   /// </summary>
   public override String ToString()
   {
      String format = "{0}, {1}: {2}";

      if(this.variable != null)
      { format += " ({3})"; }

      return String.Format(format, DateTimeExtensions.ToUICulture(this.TimeStamp), this.Source, this.Message, this.variable);
   }

   /// <summary>
   /// One line of the event-log file.
   /// </summary>
   public String CreateGridRowString()
   {
      return this.ToString();
   }

   private static String GetDeviceString(IPlcDevice device)
   {
      if(device != null)
      { return device.EndPoint.ToString(); }
      else
      { return null; }
   }

   /// <summary>
   /// Maps driver status codes to severity; AlreadyOpened counts as information, type mismatches
   /// and DemoOver as warnings, and every other code, including unlisted ones, as an error.
   /// </summary>
   private static EventRecordType GetEventRecordType(PlcStatusCode statusCode)
   {
      if(statusCode == PlcStatusCode.NoData)
      { return EventRecordType.Error; }
      else if(statusCode == PlcStatusCode.Timeout)
      { return EventRecordType.Error; }
      else if(statusCode == PlcStatusCode.SocketError)
      { return EventRecordType.Error; }
      else if(statusCode == PlcStatusCode.TypeNotSupported)
      { return EventRecordType.Error; }
      else if(statusCode == PlcStatusCode.PcBufferSize)
      { return EventRecordType.Error; }
      else if(statusCode == PlcStatusCode.AlreadyOpened)
      { return EventRecordType.Information; }
      else if(statusCode == PlcStatusCode.BadDataType)
      { return EventRecordType.Warning; }
      else if(statusCode == PlcStatusCode.PcS7DataTypeBadRelation)
      { return EventRecordType.Warning; }
      else if(statusCode == PlcStatusCode.BadDataCount)
      { return EventRecordType.Error; }
      else if(statusCode == PlcStatusCode.DemoOver)
      { return EventRecordType.Warning; }
      
      return EventRecordType.Error;
   }
}
