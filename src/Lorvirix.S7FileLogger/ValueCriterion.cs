/*
 * Keeps an operand with strict and negated flags and tests candidate values against it, converting
 * each candidate to the operand's type first. ToString renders the same settings as text.
 */
using System;

/// <summary>
/// Compares the operand with a value; strict means strictly greater, otherwise greater or
/// equal, and negation inverts the result.
/// </summary>
internal sealed class ValueCriterion : BaseFlagFilter
{
   #region Private Fields

   private bool _strict;
   private bool _negated;
   private object _operand;
   #endregion Private Fields

   public ValueCriterion(object operand)
   {
      _operand = operand;
   }

   #region Public Methods

   public bool GetStrict()
   {
      return _strict;
   }

   public void SetStrict(bool value)
   {
      _strict = value;
   }

   public bool GetNegated()
   {
      return _negated;
   }

   public void SetNegated(bool value)
   {
      _negated = value;
   }

   public object GetOperand()
   {
      return _operand;
   }

   public void SetOperand(object value)
   {
      _operand = value;
   }

   /// <summary>
   /// A null or non-comparable operand gives false before negation, so a negated criterion then
   /// matches everything. With operand 10 and value "5", the value becomes 5 and 10 compares
   /// greater, so the result is true. A value of 10 matches only when the criterion is not strict.
   /// A value that Convert.ChangeType cannot convert throws.
   /// </summary>
   public bool Matches(object value)
   {
      bool result = false;
      IComparable comparable = _operand as IComparable;
      if (comparable != null)
      {
         value = Convert.ChangeType(value, _operand.GetType());
         if (_strict)
         {
            result = comparable.CompareTo(value) > 0;
         }
         else
         {
            result = comparable.CompareTo(value) >= 0;
         }
      }
      if (_negated)
      {
         return !result;
      }
      return result;
   }

   public override string ToString()
   {
      // The text is built from looked-up fragments. There is one prefix for strict or not, then
      // the operand, which uses its own fragment for null and has a fragment on both sides for
      // strings. Finally, one of two openers is chosen by negation, followed by a shared closer.
      string text;
      if (_strict)
      {
         text = StartupVerifier.app(-867749976);
      }
      else
      {
         text = StartupVerifier.app(-867749955);
      }
      if (_operand == null)
      {
         text += StartupVerifier.app(-867750863);
      }
      else if (_operand is string)
      {
         text = text + StartupVerifier.app(-867749942) + _operand.ToString() + StartupVerifier.app(-867749942);
      }
      else
      {
         text += _operand.ToString();
      }
      if (_negated)
      {
         return StartupVerifier.app(-867750003) + text + StartupVerifier.app(-867750819);
      }
      return StartupVerifier.app(-867750843) + text + StartupVerifier.app(-867750819);
   }
   #endregion Public Methods
}
