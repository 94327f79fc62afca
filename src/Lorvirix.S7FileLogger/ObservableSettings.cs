/*
 * Keeps one shared set of progress values, a number, a text, a label and a maximum, and tells
 * subscribers when any of them changes. Each setter stores a value only if it differs, then raises
 * its own change event followed by AnyChanged, so an AnyChanged listener sees every field change.
 * Handlers are kept in plain delegate fields updated by compare-and-swap loops. GetInstance
 * creates the single instance on its first call.
 */
using System;
using System.Threading;

internal sealed class ObservableSettings
{
   #region Private Properties

   private static ObservableSettings _instance;
   private long _Number;
   private string _Text;
   private string _Label;
   /// <summary>
   /// Starts at 0, so until SetMaximum is called, every SetNumber call clamps the number to 0.
   /// </summary>
   private long _Maximum;
   #endregion Private Properties

   #region Private Fields

   private EventHandler AnyChanged;
   private EventHandler NumberChanged;
   private EventHandler TextChanged;
   private EventHandler LabelChanged;
   private EventHandler MaximumChanged;
   #endregion Private Fields

   #region Public Events

   /// <summary>
   /// Retries until CompareExchange finds the field still holding the snapshot that the combined
   /// delegate was built from, so concurrent subscribers are not lost.
   /// </summary>
   public void AddAnyChanged(EventHandler value)
   {
      EventHandler current = AnyChanged;
      EventHandler expected;
      do
      {
         expected = current;
         EventHandler updated = (EventHandler) Delegate.Combine(expected, value);
         current = Interlocked.CompareExchange(ref AnyChanged, updated, expected);
      } while (current != expected);
   }

   /// <summary>
   /// Uses the same retry loop as the add methods. Removing a handler that was never added leaves
   /// the list as it was.
   /// </summary>
   public void RemoveAnyChanged(EventHandler value)
   {
      EventHandler current = AnyChanged;
      EventHandler expected;
      do
      {
         expected = current;
         EventHandler updated = (EventHandler) Delegate.Remove(expected, value);
         current = Interlocked.CompareExchange(ref AnyChanged, updated, expected);
      } while (current != expected);
   }

   public void AddNumberChanged(EventHandler value)
   {
      EventHandler current = NumberChanged;
      EventHandler expected;
      do
      {
         expected = current;
         EventHandler updated = (EventHandler) Delegate.Combine(expected, value);
         current = Interlocked.CompareExchange(ref NumberChanged, updated, expected);
      } while (current != expected);
   }

   public void RemoveNumberChanged(EventHandler value)
   {
      EventHandler current = NumberChanged;
      EventHandler expected;
      do
      {
         expected = current;
         EventHandler updated = (EventHandler) Delegate.Remove(expected, value);
         current = Interlocked.CompareExchange(ref NumberChanged, updated, expected);
      } while (current != expected);
   }

   public void AddTextChanged(EventHandler value)
   {
      EventHandler current = TextChanged;
      EventHandler expected;
      do
      {
         expected = current;
         EventHandler updated = (EventHandler) Delegate.Combine(expected, value);
         current = Interlocked.CompareExchange(ref TextChanged, updated, expected);
      } while (current != expected);
   }

   public void RemoveTextChanged(EventHandler value)
   {
      EventHandler current = TextChanged;
      EventHandler expected;
      do
      {
         expected = current;
         EventHandler updated = (EventHandler) Delegate.Remove(expected, value);
         current = Interlocked.CompareExchange(ref TextChanged, updated, expected);
      } while (current != expected);
   }

   public void AddLabelChanged(EventHandler value)
   {
      EventHandler current = LabelChanged;
      EventHandler expected;
      do
      {
         expected = current;
         EventHandler updated = (EventHandler) Delegate.Combine(expected, value);
         current = Interlocked.CompareExchange(ref LabelChanged, updated, expected);
      } while (current != expected);
   }

   public void RemoveLabelChanged(EventHandler value)
   {
      EventHandler current = LabelChanged;
      EventHandler expected;
      do
      {
         expected = current;
         EventHandler updated = (EventHandler) Delegate.Remove(expected, value);
         current = Interlocked.CompareExchange(ref LabelChanged, updated, expected);
      } while (current != expected);
   }

   public void AddMaximumChanged(EventHandler value)
   {
      EventHandler current = MaximumChanged;
      EventHandler expected;
      do
      {
         expected = current;
         EventHandler updated = (EventHandler) Delegate.Combine(expected, value);
         current = Interlocked.CompareExchange(ref MaximumChanged, updated, expected);
      } while (current != expected);
   }

   public void RemoveMaximumChanged(EventHandler value)
   {
      EventHandler current = MaximumChanged;
      EventHandler expected;
      do
      {
         expected = current;
         EventHandler updated = (EventHandler) Delegate.Remove(expected, value);
         current = Interlocked.CompareExchange(ref MaximumChanged, updated, expected);
      } while (current != expected);
   }

   #endregion Public Events

   #region Public Methods

   /// <summary>
   /// Creates the instance on the first call and returns that same instance afterwards.
   /// </summary>
   public static ObservableSettings GetInstance()
   {
      if (_instance == null)
      {
         _instance = new ObservableSettings();
      }
      return _instance;
   }

   public long GetNumber()
   {
      return _Number;
   }

   /// <summary>
   /// Negative values are ignored without an event, and values above the maximum are cut down to
   /// it. With a maximum of 10, SetNumber(12) stores 10 and SetNumber(-1) leaves the number
   /// unchanged.
   /// </summary>
   public void SetNumber(long value)
   {
      if (_Number != value && value >= 0)
      {
         _Number = value;
         if (_Number > _Maximum)
         {
            _Number = _Maximum;
         }
         OnNumberChanged(EventArgs.Empty);
      }
   }

   public string GetText()
   {
      return _Text;
   }

   /// <summary>
   /// Strings are compared by value, so null and an empty string count as different.
   /// </summary>
   public void SetText(string value)
   {
      if (_Text != value)
      {
         _Text = value;
         OnTextChanged(EventArgs.Empty);
      }
   }

   public string GetLabel()
   {
      return _Label;
   }

   /// <summary>
   /// A label change raises LabelChanged.
   /// </summary>
   public void SetLabel(string value)
   {
      if (_Label != value)
      {
         _Label = value;
         OnLabelChanged(EventArgs.Empty);
      }
   }

   public long GetMaximum()
   {
      return _Maximum;
   }

   /// <summary>
   /// Changing the maximum does not recheck the stored number. With the number at 8, SetMaximum(5)
   /// leaves 8 in place until the next SetNumber.
   /// </summary>
   public void SetMaximum(long value)
   {
      if (_Maximum != value)
      {
         _Maximum = value;
         OnMaximumChanged(EventArgs.Empty);
      }
   }

   /// <summary>
   /// At 0 this asks for -1, which SetNumber rejects, so the number stays at 0 and no event is
   /// raised.
   /// </summary>
   public void Decrement()
   {
      SetNumber(GetNumber() - 1);
   }

   /// <summary>
   /// At the maximum, the step is clamped back to the maximum.
   /// </summary>
   public void Increment()
   {
      SetNumber(GetNumber() + 1);
   }

   /// <summary>
   /// Leaves the maximum untouched. Each field that actually changes raises its own event and
   /// AnyChanged, so one reset can fire AnyChanged up to three times.
   /// </summary>
   public void Reset()
   {
      SetNumber(0);
      SetText(null);
      SetLabel(null);
   }

   #endregion Public Methods

   #region Protected Methods

   protected void OnAnyChanged(EventArgs e)
   {
      // The local copy keeps the null check and the call on the same delegate, even if handlers
      // change concurrently.
      EventHandler eventHandler = AnyChanged;
      if (eventHandler != null)
      {
         eventHandler.Invoke(this, e);
      }
   }

   /// <summary>
   /// The field-specific handlers run before AnyChanged, so an exception from one of them means
   /// AnyChanged is not raised for that change.
   /// </summary>
   protected void OnNumberChanged(EventArgs e)
   {
      EventHandler eventHandler = NumberChanged;
      if (eventHandler != null)
      {
         eventHandler.Invoke(this, e);
      }
      OnAnyChanged(e);
   }

   protected void OnTextChanged(EventArgs e)
   {
      EventHandler eventHandler = TextChanged;
      if (eventHandler != null)
      {
         eventHandler.Invoke(this, e);
      }
      OnAnyChanged(e);
   }

   protected void OnLabelChanged(EventArgs e)
   {
      EventHandler eventHandler = LabelChanged;
      if (eventHandler != null)
      {
         eventHandler.Invoke(this, e);
      }
      OnAnyChanged(e);
   }

   protected void OnMaximumChanged(EventArgs e)
   {
      EventHandler eventHandler = MaximumChanged;
      if (eventHandler != null)
      {
         eventHandler.Invoke(this, e);
      }
      OnAnyChanged(e);
   }
   #endregion Protected Methods
}
