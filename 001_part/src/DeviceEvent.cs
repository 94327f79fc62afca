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

   public DeviceEvent(IPlcDevice device, String message, String source, EventRecordType type = EventRecordType.Information, Int32 id = 0, Exception exception = null, LoggedVariable variable = null) : base(message, source, type, id, exception)
   {
      // The device is required; the variable may be null for events that concern the device as a
      // whole.
      Guard.DenyNull(device, nameof(device));

      this.device = device;
      this.variable = variable;
   }

   public IPlcDevice Device { get { return this.device; } }

   public LoggedVariable Variable { get { return this.variable; } }

   /// <summary>
   /// The variable part of the format is appended only when a variable is set, e.g. "time, source"
   /// against "time, sourcemessage: variable".
   /// </summary>
   public override String ToString()
   {
      String format = "{0}, {1}";

      if(this.variable != null)
      { format += "{2}: {3}"; }

      return String.Format(format, DateTimeExtensions.ToUICulture(this.TimeStamp), this.Source, this.Message, this.variable);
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
