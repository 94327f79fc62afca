/*
 * Runs a repeating thread-pool timer for a polling connection: each tick raises Elapsed for
 * subscribers and then calls PollDevices. The timer is created idle and gets a schedule only in
 * OnStarting, which sets both the first delay and the period to the current interval. OnStopping
 * parks it with infinite values, and both methods hold the base sync root. Handlers are kept in a
 * plain delegate field that is updated by a lock-free compare-and-swap loop.
 */
using System;
using System.Threading;
using TimerCallback = System.Threading.TimerCallback;

internal partial class IntervalTimer : PlcConnectionBase
{
   private System.TimeSpan _interval;
   private Timer _timer;

   public IntervalTimer(string name) : base(name)
   {
      // The callback-only Timer constructor leaves the timer disabled until Change is called.
      _timer = new Timer(OnTimerExecution);
      _interval = DefaultTimerInterval;
   }

   #region Private Fields

   private EventHandler Elapsed;

   #endregion Private Fields

   public static readonly System.TimeSpan DefaultTimerInterval = System.TimeSpan.FromSeconds(1);

   #region Public Events
   /// <summary>
   /// Combines the handler into a snapshot and publishes it with CompareExchange. If another thread
   /// replaced Elapsed in the meantime, the returned value differs from the snapshot and the loop
   /// retries with it.
   /// </summary>
   public void AddElapsed(EventHandler value)
   {
      EventHandler eventHandler = Elapsed;
      EventHandler expected;
      do
      {
         expected = eventHandler;
         EventHandler combined = (EventHandler)Delegate.Combine(expected, value);
         eventHandler = Interlocked.CompareExchange(ref Elapsed, combined, expected);
      } while (eventHandler != expected);
   }

   public void RemoveElapsed(EventHandler value)
   {
      EventHandler eventHandler = Elapsed;
      EventHandler expected;
      do
      {
         expected = eventHandler;
         EventHandler removed = (EventHandler)Delegate.Remove(expected, value);
         eventHandler = Interlocked.CompareExchange(ref Elapsed, removed, expected);
      } while (eventHandler != expected);
   }
   #endregion Public Events

   #region Public Properties

   public System.TimeSpan GetTimerInterval()
   {
      return _interval;
   }

   /// <summary>
   /// A running timer is stopped and started again so that its schedule picks up the new value,
   /// while a stopped one only stores it. An equal value does nothing.
   /// </summary>
   public void SetInterval(System.TimeSpan value)
   {
      if (_interval != value)
      {
         bool isRunning = IsRunning();
         if (isRunning)
         {
            Stop();
         }
         _interval = value;
         if (isRunning)
         {
            Start();
         }
      }
   }

   #endregion Public Properties

   #region Public Methods

   public override string ToString()
   {
      string format = StartupVerifier.app(-867750012);
      // Shows the interval in milliseconds, so the one-second default appears as 1000.
      return string.Format(format, base.ToString(), _interval.TotalMilliseconds);
   }

   #endregion Public Methods

   #region Protected Methods

   /// <summary>
   /// Each tick raises Elapsed and then polls the connections.
   /// </summary>
   private void OnTimerExecution(object state)
   {
      // Elapsed handlers run first, so if one of them throws, PollDevices is skipped for that
      // tick.
      OnElapsed(EventArgs.Empty);
      PollDevices();
   }

   protected virtual void OnElapsed(EventArgs e)
   {
      // Reads the field once so that a concurrent removal cannot null it between the check and the
      // call.
      EventHandler eventHandler = Elapsed;
      if (eventHandler != null)
      {
         eventHandler.Invoke(this, e);
      }
   }

   protected override void OnStarting()
   {
      lock (GetSyncRoot())
      {
         _timer.Change(_interval, _interval);
      }
   }

   protected override void OnStopping()
   {
      lock (GetSyncRoot())
      {
         _timer.Change(Timeout.Infinite, Timeout.Infinite);
      }
   }

   #endregion Protected Methods
} // IntervalTimer
