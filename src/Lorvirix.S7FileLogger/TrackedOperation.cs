/*
 * Base for an operation that collects values during a run and records whether it completed.
 * DisablePulse opens a run, Write passes values to Evaluate while the run is open, and Close runs
 * Execute and ends the run. Pulse chains Close and DisablePulse to restart. Settings and run steps
 * share one lock, and each run step holds it, so hooks and overrides run while it is held.
 * AutoStart gates opening runs and writing values.
 */
using System;
using Lorvirix.Diagnostics;

internal abstract class TrackedOperation : IChannelView, IDisposable
{
   #region Private Fields

   private bool _doNotIncludeHeader;
   private bool _includeTimeStamp;
   private bool _autoStart;
   private bool _completed;
   private bool _started;
   private string _dateFormat;
   private string _dateTimeFormat;
   private bool _logRecurringEvents;
   private string _timeFormat;
   private TimeStampType _timeStamp;
   private object _locker;
   #endregion Private Fields

   protected TrackedOperation()
   {
      // By default time stamps are on in compound form and auto-start is on. The date-time and
      // time formats start from the same looked-up value.
      _includeTimeStamp = true;
      _timeStamp = TimeStampType.Compound;
      _dateTimeFormat = StartupVerifier.app(-867751931);
      _dateFormat = StartupVerifier.app(-867751914);
      _timeFormat = StartupVerifier.app(-867751931);
      _autoStart = true;
      _locker = new object();
   }

   #region Public Properties

   public string DateFormat
   {
      get
      {
         lock (_locker)
         {
            return _dateFormat;
         }
      }
      set
      {
         lock (_locker)
         {
            _dateFormat = value;
         }
      }
   }

   public string DateTimeFormat
   {
      get
      {
         lock (_locker)
         {
            return _dateTimeFormat;
         }
      }
      set
      {
         lock (_locker)
         {
            _dateTimeFormat = value;
         }
      }
   }

   public bool DoNotIncludeHeader
   {
      get
      {
         lock (_locker)
         {
            return _doNotIncludeHeader;
         }
      }
      set
      {
         lock (_locker)
         {
            _doNotIncludeHeader = value;
         }
      }
   }

   public bool IncludeTimeStamp
   {
      get
      {
         lock (_locker)
         {
            return _includeTimeStamp;
         }
      }
      set
      {
         lock (_locker)
         {
            _includeTimeStamp = value;
         }
      }
   }

   public bool AutoStart
   {
      get
      {
         lock (_locker)
         {
            return _autoStart;
         }
      }
      set
      {
         lock (_locker)
         {
            _autoStart = value;
         }
      }
   }

   public virtual bool IsStarted => _started;

   public bool IsCompleted => _completed;

   public bool LogRecurringEvents
   {
      get
      {
         lock (_locker)
         {
            return _logRecurringEvents;
         }
      }
      set
      {
         lock (_locker)
         {
            _logRecurringEvents = value;
         }
      }
   }

   public string TimeFormat
   {
      get
      {
         lock (_locker)
         {
            return _timeFormat;
         }
      }
      set
      {
         lock (_locker)
         {
            _timeFormat = value;
         }
      }
   }

   public TimeStampType TimeStamp
   {
      get
      {
         lock (_locker)
         {
            return _timeStamp;
         }
      }
      set
      {
         lock (_locker)
         {
            _timeStamp = value;
         }
      }
   }

   #endregion Public Properties

   #region Public Methods

   public void Dispose()
   {
      DisposeManaged(true);
      GC.SuppressFinalize(this);
   }

   /// <summary>
   /// The default rejects only null, and Write skips rejected values without calling the hooks.
   /// </summary>
   public virtual bool HasValue(object value)
   {
      return value != null;
   }

   /// <summary>
   /// A value is taken only while a run is open, auto-start is on and HasValue accepts it.
   /// Completed latches: if Evaluate returns false, true, false over three writes, Completed reads
   /// false, true, true.
   /// </summary>
   public void Write(object value)
   {
      lock (_locker)
      {
         if (_started && _autoStart && HasValue(value))
         {
            OnSubmitting(value);
            bool result = Evaluate(value);
            if (!_completed)
            {
               _completed = result;
            }
            OnSubmitted(value);
         }
      }
   }

   /// <summary>
   /// A pulse stops the run and starts a new one. With auto-start off this does nothing, since
   /// DisablePulse would refuse to run anyway.
   /// </summary>
   public void Pulse()
   {
      lock (_locker)
      {
         if (_autoStart)
         {
            Close();
            DisablePulse();
         }
      }
   }

   /// <summary>
   /// Starts the run when no pulse will. ResetState runs before the started flag is set, so a new
   /// run begins with Completed false.
   /// </summary>
   public void DisablePulse()
   {
      lock (_locker)
      {
         if (!_started && _autoStart)
         {
            ResetState();
            _started = true;
         }
      }
   }

   /// <summary>
   /// Execute runs before the started flag is cleared, so if Execute throws, the run stays open.
   /// Close does not check AutoStart.
   /// </summary>
   public void Close()
   {
      lock (_locker)
      {
         if (_started)
         {
            Execute();
            _started = false;
         }
      }
   }

   #endregion Public Methods

   #region Protected Methods

   /// <summary>
   /// Receives each accepted value. Returning true marks the run completed until the next
   /// ResetState.
   /// </summary>
   protected abstract bool Evaluate(object value);

   protected void ResetCompleted(bool value)
   {
      _completed = false;
   }

   protected virtual void OnSubmitted(object value)
   {
   }

   protected virtual void OnSubmitting(object value)
   {
   }

   /// <summary>
   /// Disposing closes an open run, so that run's Execute still happens.
   /// </summary>
   protected virtual void DisposeManaged(bool disposing)
   {
      if (disposing)
      {
         Close();
      }
   }

   /// <summary>
   /// DisablePulse calls this before a run opens, so per-run state cleared here starts each run
   /// fresh.
   /// </summary>
   protected virtual void ResetState()
   {
      _completed = false;
   }

   protected virtual void Execute()
   {
   }

   #endregion Protected Methods
}
