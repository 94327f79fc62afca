/*
 * Holds two values in a struct. It does not override Equals, so equality falls back to the default
 * field-by-field ValueType comparison.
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

public struct ValuePair<T0, T1>
{
   private T0 item0;
   private T1 item1;

   /// <summary>
   /// Both parameters are optional, so omitting them stores default(T0) and default(T1).
   /// </summary>
   public ValuePair(T0 item0 = default(T0), T1 item1 = default(T1)) { this.item0 = item0;this.item1 = item1; }

   public T0 First() { return this.item0; }

   public T1 Second() { return this.item1; }

   public override String ToString()
   { return StringHelper.Format("[{0}, {1}]", this.item0, this.item1); }
}
