/*
 * Holds two values set once in the constructor and compares by value, so a pair can act as a
 * composite key in hashed collections. Equals and GetHashCode both go through the default
 * EqualityComparer of each type parameter, so they agree on which pairs are equal.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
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

internal sealed class KeyPair<T0, T1>
{
   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   private readonly T0 item0;
   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   private readonly T1 item1;

   [DebuggerHidden]
   public KeyPair(T0 item0, T1 item1) { this.item0 = item0; this.item1 = item1; }

   public T0 Left() { return this.item0; }

   public T1 Right() { return this.item1; }

   [DebuggerHidden]
   public override Boolean Equals(Object obj)
   {
      // The as-cast yields null for null or for another type. ReferenceEquals then fails, and the
      // null check below returns false.
      KeyPair<T0, T1> other = obj as KeyPair<T0, T1>;
      if(Object.ReferenceEquals(this, other))
      { return true; }

      return (other != null && EqualityComparer<T0>.Default.Equals(this.item0, other.item0) && EqualityComparer<T1>.Default.Equals(this.item1, other.item1));
   }

   [DebuggerHidden]
   public override Int32 GetHashCode()
   { return (-974371187 + EqualityComparer<T0>.Default.GetHashCode(this.item0)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(this.item1); }

   [DebuggerHidden]
   public override String ToString()
   {
      // A null provider makes String.Format use the current culture for formatting.
      // Null items print as empty text, so a pair of nulls renders as "[, ]".
      return String.Format(null, "[{0}, {1}]", this.item0 == null ? String.Empty : this.item0.ToString(), this.item1 == null ? String.Empty : this.item1.ToString());
   }
}
