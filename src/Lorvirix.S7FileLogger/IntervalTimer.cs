using System;
using System.Threading;
using TimerCallback = System.Threading.TimerCallback;

internal partial class IntervalTimer : PlcConnectionBase
{
   private System.TimeSpan _interval;
   private Timer _timer;

   public IntervalTimer(string propertyPath) : base(propertyPath)
   {
      // Created without a due time, so no callback runs until OnStarting sets the period.
      _timer = new Timer(OnTimerExecution);
      _interval = DefaultTimerInterval;
   }

   #region Private Fields

   private EventHandler Elapsed;

   #endregion Private Fields

   /// <summary>
   /// One second, used until SetInterval is called.
   /// </summary>
   public static readonly System.TimeSpan DefaultTimerInterval = System.TimeSpan.FromSeconds(1);

   #region Public Events
   public void AddElapsed(EventHandler value)
   {
      EventHandler eventHandler = Elapsed;
      EventHandler eventHandler2;
      do
      {
         eventHandler2 = eventHandler;
         EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
         eventHandler = Interlocked.CompareExchange(ref Elapsed, value2, eventHandler2);
      } while (eventHandler != eventHandler2);
   }

   public void RemoveElapsed(EventHandler value)
   {
      EventHandler eventHandler = Elapsed;
      EventHandler eventHandler2;
      do
      {
         eventHandler2 = eventHandler;
         EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
         eventHandler = Interlocked.CompareExchange(ref Elapsed, value2, eventHandler2);
      } while (eventHandler != eventHandler2);
   }
   #endregion Public Events

   #region Public Properties

   public System.TimeSpan GetTimerInterval()
   {
      return _interval;
   }

   /// <summary>
   /// A running timer is stopped and started again so the new period takes effect at once; a
   /// stopped timer only stores it.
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
      return string.Format(format, base.ToString(), _interval.TotalMilliseconds);
   }

   #endregion Public Methods

   #region Protected Methods

   /// <summary>
   /// Each tick raises Elapsed and then polls the connections.
   /// </summary>
   private void OnTimerExecution(object state)
   {
      OnElapsed(EventArgs.Empty);
      PollDevices();
   }

   protected virtual void OnElapsed(EventArgs e)
   {
      EventHandler eventHandler = Elapsed;
      if (eventHandler != null)
      {
         eventHandler.Invoke(this, e);
      }
   }

   /// <summary>
   /// The first tick comes one interval after start and then repeats every interval.
   /// </summary>
   protected override void OnStarting()
   {
      lock (GetSyncRoot())
      {
         _timer.Change(_interval, _interval);
      }
   }

   /// <summary>
   /// Infinite due time and period stop further ticks; a callback already running may still finish.
   /// </summary>
   protected override void OnStopping()
   {
      lock (GetSyncRoot())
      {
         _timer.Change(Timeout.Infinite, Timeout.Infinite);
      }
   }

   #endregion Protected Methods
} // IntervalTimer
