/*
 * Gates polling on a PLC boolean. A poll proceeds only when the base IntervalTimer allows it and
 * the value read from the device equals ExpectedValue. Each change of the wrapped PlcBoolean
 * triggers PollDevices. While CanPoll reads the value, that handler is detached, so a Changed
 * event raised during the read cannot re-enter polling. ExpectedValue starts from the static
 * InitialValue.
 */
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
/// Poll condition on a PLC boolean: polling passes only when the timer allows it and the read value
/// equals the expected value held in ExpectedValue.
/// </summary>
internal sealed class ChangeTrackingBoolean : IntervalTimer
{
   private bool isValid;
   private bool expectedValue;
   private PlcBoolean data;

   /// <summary>
   /// Wraps the address in a new PlcBoolean and hands it to the main constructor.
   /// </summary>
   public ChangeTrackingBoolean(String name, PlcAddress address) : this(name, new PlcBoolean(address))
   {
   }

   public ChangeTrackingBoolean(String name, PlcBoolean value) : base(name)
   {
      this.data = value;
      // Subscribes before any poll, so every change of the value requests a poll through
      // data_Changed.
      this.data.Changed += this.data_Changed;
      this.isValid = true;
      this.expectedValue = InitialValue;
   }

   /// <summary>
   /// A mutable static that is copied into each instance at construction. Changing it affects only
   /// instances created afterwards.
   /// </summary>
   public static bool InitialValue = true;

   /// <summary>
   /// Reads and writes the isValid field, which the constructor sets to true.
   /// </summary>
   public bool HasChanged { get { return this.isValid; } set { this.isValid = value; } }

   public bool ExpectedValue { get { return this.expectedValue; } set { this.expectedValue = value; } }

   public PlcBoolean Boolean() { return this.data; }

   public override String ToString()
   { return String.Format("{0}{{c:{1}, m:{2}}}", base.ToString(), this.data, this.expectedValue); }

   protected override bool CanPoll(PlcDeviceConnection device)
   {
      // The timer check runs first, so the device is read only when the interval allows a poll.
      bool canPoll = base.CanPoll(device);

      if(canPoll)
      {
         this.BlockDataEvents();

         // The finally block reattaches the handler even when GetValue throws.
         try { canPoll = this.data.GetValue(device) == this.expectedValue; }
         finally { this.UnblockDataEvents(); }
      }

      return canPoll;
   }

   private void data_Changed(object sender, ValueChangedEventArgs<bool> e)
   { this.PollDevices(); }

   private void UnblockDataEvents()
   {
      // Removes the handler before adding it, so calling this twice never leaves two
      // subscriptions.
      this.BlockDataEvents();
      this.data.Changed += this.data_Changed;
   }

   private void BlockDataEvents()
   {
      this.data.Changed -= this.data_Changed;
   }
}
