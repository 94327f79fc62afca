/*
 * Holds an immutable pair of values and gives it value equality. Two pairs with equal components
 * compare equal and hash alike, for example when used as dictionary keys.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class Pair<T0, T1>
{
   #region Private Fields

   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   private readonly T0 key;
   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   private readonly T1 value;
   #endregion Private Fields

   [DebuggerHidden]
   public Pair(T0 key, T1 value)
   {
      this.key = key;
      this.value = value;
   }

   #region Public Methods

   public T0 GetFirst()
   {
      return key;
   }

   public T1 GetSecond()
   {
      return value;
   }

   [DebuggerHidden]
   public override bool Equals(object obj)
   {
      // A null or differently typed argument becomes null here and fails the check below.
      Pair<T0, T1> other = obj as Pair<T0, T1>;
      if (ReferenceEquals(this, other))
      {
         return true;
      }
      if (other != null && EqualityComparer<T0>.Default.Equals(key, other.key))
      {
         return EqualityComparer<T1>.Default.Equals(value, other.value);
      }
      return false;
   }

   [DebuggerHidden]
   public override int GetHashCode()
   {
      int hash = -979410813;
      // Both component hashes are folded in through the default comparers, which accept null
      // components.
      hash = (hash + EqualityComparer<T0>.Default.GetHashCode(key)) * -1521134295;
      return hash + EqualityComparer<T1>.Default.GetHashCode(value);
   }

   [DebuggerHidden]
   public override string ToString()
   {
      // Null components print as empty quotes, and Pair(1, "a") gives { Key = '1', Value = 'a' }.
      return string.Format(null, "{{ Key = '{0}', Value = '{1}' }}", key?.ToString(), value?.ToString());
   }

   #endregion Public Methods
}
