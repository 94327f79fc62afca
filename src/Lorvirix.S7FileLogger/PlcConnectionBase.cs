/*
 * Manages a set of PLC device connections that are polled under one lock, with a timer that can be
 * started and stopped by other managers. Start subscribes to the DeviceUpdated event of the
 * primary and of the secondary. Without a primary the timer starts at once; with one, it starts
 * when the primary reports an updated device, and any update from the secondary stops it.
 * PollDevices, called by subclasses, walks the connections while the manager is running and its
 * timer is started. It raises DeviceUpdated for each device that passes CanPoll, and that event is
 * how one manager drives the managers chained to it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using IPS7Lnk.Advanced;
using Lorvirix;

internal abstract class PlcConnectionBase {
  #region Fields

  /// <summary>
  /// Guarded by syncRoot; outside the lock, callers see only the copy returned by GetConnections.
  /// </summary>
  private List<PlcDeviceConnection> connections;
  private DeviceProfile profile;
  /// <summary>
  /// Devices polled since the timer last started; StopTimer resets it to 0, and CanPoll compares it
  /// with limit.
  /// </summary>
  private int pollCount;
  private TimeSpan? interval;
  /// <summary>
  /// Created with no due time and no period, so nothing fires until StartTimer calls Change.
  /// </summary>
  private Timer timer;
  private int serial;
  private bool running;
  /// <summary>
  /// True between StartTimer and StopTimer, even when a null interval means the timer never fires.
  /// </summary>
  private bool timerStarted;
  private bool autoStart;
  private string name;
  /// <summary>
  /// Null means no cap on polls per timer start; otherwise at least 1, which SetLimit enforces.
  /// </summary>
  private int? limit;
  /// <summary>
  /// Manager whose DeviceUpdated starts this manager's timer while running.
  /// </summary>
  private PlcConnectionBase primary;
  /// <summary>
  /// Outcome of the most recent CanPoll in PollDevices: NoError on success, otherwise the
  /// PlcException code.
  /// </summary>
  private PlcStatusCode lastStatus;
  private int lastSocketCode;
  /// <summary>
  /// Manager whose DeviceUpdated stops this manager's timer while running.
  /// </summary>
  private PlcConnectionBase secondary;
  private object syncRoot;
  private EventHandler tickHandler;
  private EventHandler<ConnectionEventArgs> deviceUpdatedHandler;
  private EventHandler<ConnectionEventArgs> deviceFailedHandler;
  private EventHandler startedHandler;
  private EventHandler stoppedHandler;

  public static readonly TimeSpan? DefaultInterval = null;
  private static int serialSeed = 100;

  #endregion

  #region Constructors

  protected PlcConnectionBase(string type) {
    Guard.DenyNullOrEmpty(type, "type");

    this.name = type;
    this.connections = new List<PlcDeviceConnection>();
    this.timer = new Timer(this.OnTimerElapsed);
    this.interval = DefaultInterval;
    this.syncRoot = new object();
    // The first instance gets 100, the next 101, and so on; ToString shows the number.
    this.serial = serialSeed++;
  }

  #endregion

  #region Handler Registration

  public void AddTicked(EventHandler value) {
    // Lock-free add: the new list is combined from a snapshot and published only if the field
    // still holds that snapshot. If another thread swapped in a list meanwhile, CompareExchange
    // returns that list and the loop retries on it, so no concurrent add or remove is lost.
    var snapshot = this.tickHandler;
    EventHandler previous;
    do {
      previous = snapshot;
      var current = (EventHandler)Delegate.Combine(previous, value);
      snapshot = Interlocked.CompareExchange(ref this.tickHandler, current, previous);
    } while (!ReferenceEquals(snapshot, previous));
  }

  public void RemoveTicked(EventHandler value) {
    var snapshot = this.tickHandler;
    EventHandler previous;
    do {
      previous = snapshot;
      // Delegate.Remove drops the last matching entry; a handler that was never added leaves the
      // list unchanged.
      var current = (EventHandler)Delegate.Remove(previous, value);
      snapshot = Interlocked.CompareExchange(ref this.tickHandler, current, previous);
    } while (!ReferenceEquals(snapshot, previous));
  }

  public void AddDeviceUpdated(EventHandler<ConnectionEventArgs> value) {
    var snapshot = this.deviceUpdatedHandler;
    EventHandler<ConnectionEventArgs> previous;
    do {
      previous = snapshot;
      var current = (EventHandler<ConnectionEventArgs>)Delegate.Combine(previous, value);
      snapshot = Interlocked.CompareExchange(ref this.deviceUpdatedHandler, current, previous);
    } while (!ReferenceEquals(snapshot, previous));
  }

  public void RemoveDeviceUpdated(EventHandler<ConnectionEventArgs> value) {
    var snapshot = this.deviceUpdatedHandler;
    EventHandler<ConnectionEventArgs> previous;
    do {
      previous = snapshot;
      var current = (EventHandler<ConnectionEventArgs>)Delegate.Remove(previous, value);
      snapshot = Interlocked.CompareExchange(ref this.deviceUpdatedHandler, current, previous);
    } while (!ReferenceEquals(snapshot, previous));
  }

  public void AddDeviceFailed(EventHandler<ConnectionEventArgs> value) {
    var snapshot = this.deviceFailedHandler;
    EventHandler<ConnectionEventArgs> previous;
    do {
      previous = snapshot;
      var current = (EventHandler<ConnectionEventArgs>)Delegate.Combine(previous, value);
      snapshot = Interlocked.CompareExchange(ref this.deviceFailedHandler, current, previous);
    } while (!ReferenceEquals(snapshot, previous));
  }

  public void RemoveDeviceFailed(EventHandler<ConnectionEventArgs> value) {
    var snapshot = this.deviceFailedHandler;
    EventHandler<ConnectionEventArgs> previous;
    do {
      previous = snapshot;
      var current = (EventHandler<ConnectionEventArgs>)Delegate.Remove(previous, value);
      snapshot = Interlocked.CompareExchange(ref this.deviceFailedHandler, current, previous);
    } while (!ReferenceEquals(snapshot, previous));
  }

  public void AddStarted(EventHandler value) {
    // This stores into the started handler, so its handlers run from OnStarted.
    var snapshot = this.startedHandler;
    EventHandler previous;
    do {
      previous = snapshot;
      var current = (EventHandler)Delegate.Combine(previous, value);
      snapshot = Interlocked.CompareExchange(ref this.startedHandler, current, previous);
    } while (!ReferenceEquals(snapshot, previous));
  }

  public void RemoveStarted(EventHandler value) {
    var snapshot = this.startedHandler;
    EventHandler previous;
    do {
      previous = snapshot;
      var current = (EventHandler)Delegate.Remove(previous, value);
      snapshot = Interlocked.CompareExchange(ref this.startedHandler, current, previous);
    } while (!ReferenceEquals(snapshot, previous));
  }

  public void AddStopped(EventHandler value) {
    var snapshot = this.stoppedHandler;
    EventHandler previous;
    do {
      previous = snapshot;
      var current = (EventHandler)Delegate.Combine(previous, value);
      snapshot = Interlocked.CompareExchange(ref this.stoppedHandler, current, previous);
    } while (!ReferenceEquals(snapshot, previous));
  }

  public void RemoveStopped(EventHandler value) {
    var snapshot = this.stoppedHandler;
    EventHandler previous;
    do {
      previous = snapshot;
      var current = (EventHandler)Delegate.Remove(previous, value);
      snapshot = Interlocked.CompareExchange(ref this.stoppedHandler, current, previous);
    } while (!ReferenceEquals(snapshot, previous));
  }

  #endregion

  #region Public Instance Methods

  public IEnumerable<PlcDeviceConnection> GetConnections() {
    lock (this.syncRoot)
    {
      // The copy is taken under the lock, so callers can enumerate it while other threads add or
      // remove connections.
      return this.connections.ToArray();
    }
  }

  public DeviceProfile GetProfile() {
    return this.profile;
  }

  public void SetProfile(DeviceProfile value) {
    this.profile = value;
  }

  public TimeSpan? GetInterval() {
    return this.interval;
  }

  public void SetInterval(TimeSpan? value) {
    // A change made while running is applied by stopping and restarting. The restart raises
    // Stopped then Started and resets pollCount; with a primary, it leaves the timer off until the
    // primary's next device update.
    if (this.interval != value) {
      var wasRunning = this.running;
      if (this.running) {
        this.Stop();
      }

      this.interval = value;
      if (wasRunning) {
        this.Start();
      }
    }
  }

  public bool IsRunning() {
    return this.running;
  }

  public bool IsAutoStart() {
    return this.autoStart;
  }

  public void SetAutoStart(bool value) {
    // Turning auto-start off stops a running manager; turning it on does not start it, since Start
    // must still be called.
    if (this.autoStart != value) {
      this.autoStart = value;
      if (!this.autoStart) {
        this.Stop();
      }
    }
  }

  public string GetName() {
    return this.name;
  }

  public int? GetLimit() {
    return this.limit;
  }

  public void SetLimit(int? value) {
    if (this.limit != value) {
      // Null clears the cap; 0 or below is rejected before any state changes.
      if (value != null && value < 1) {
        throw new ArgumentOutOfRangeException();
      }

      // A restart resets pollCount, so the new cap counts from zero.
      var wasRunning = this.running;
      if (this.running) {
        this.Stop();
      }

      this.limit = value;
      if (wasRunning) {
        this.Start();
      }
    }
  }

  public PlcConnectionBase GetPrimary() {
    return this.primary;
  }

  public void SetPrimary(PlcConnectionBase value) {
    // The old primary's handler is removed; a running manager subscribes the new one at once,
    // a stopped one on the next Start.
    if (this.primary != null) {
      // Delegates built from the same method on the same instance compare equal, so this removes
      // the one added by Start or by an earlier SetPrimary; removing one that was never added
      // changes nothing.
      this.primary.RemoveDeviceUpdated(this.OnPrimaryDeviceUpdated);
    }

    this.primary = value;
    if (this.running && this.primary != null) {
      this.primary.AddDeviceUpdated(this.OnPrimaryDeviceUpdated);
    }
  }

  public PlcStatusCode GetLastStatus() {
    return this.lastStatus;
  }

  public int GetLastSocketCode() {
    return this.lastSocketCode;
  }

  public PlcConnectionBase GetSecondary() {
    return this.secondary;
  }

  public void SetSecondary(PlcConnectionBase value) {
    // Assigning the current secondary again does nothing.
    if (!ReferenceEquals(this.secondary, value)) {
      if (this.secondary != null) {
        this.secondary.RemoveDeviceUpdated(this.OnSecondaryDeviceUpdated);
      }

      this.secondary = value;
      if (this.running && this.secondary != null) {
        this.secondary.AddDeviceUpdated(this.OnSecondaryDeviceUpdated);
      }
    }
  }

  public void AddConnection(PlcDeviceConnection value) {
    Guard.DenyNull(value, "value", false);

    lock (this.syncRoot)
    {
      // Duplicates are ignored, so each connection is polled at most once per PollDevices pass.
      if (!this.connections.Contains(value)) {
        this.connections.Add(value);
      }
    }
  }

  public void RemoveConnection(PlcDeviceConnection value) {
    Guard.DenyNull(value, "value", false);

    lock (this.syncRoot)
    {
      if (this.connections.Contains(value)) {
        this.connections.Remove(value);
      }
    }
  }

  public void DetachAll() {
    // Connections of this manager are also taken out of the chained managers before the list is
    // cleared. Their locks are not taken under this one: a chained manager's poll calls into this
    // manager while holding its own lock.
    if (this.primary != null || this.secondary != null) {
      // GetConnections returns a copy, so the chained managers are updated without holding this
      // lock.
      foreach (var item in this.GetConnections()) {
        if (this.primary != null) {
          this.primary.RemoveConnection(item);
        }

        if (this.secondary != null) {
          this.secondary.RemoveConnection(item);
        }
      }
    }

    // Connections added after that copy are cleared here but are not removed from the chained
    // managers.
    lock (this.syncRoot)
    {
      this.connections.Clear();
    }
  }

  public void Start() {
    // Does nothing when already running or when auto-start is off; the lock is taken only after
    // this check.
    if (!this.running && this.autoStart) {
      lock (this.syncRoot)
      {
        if (this.primary != null) {
          this.primary.AddDeviceUpdated(this.OnPrimaryDeviceUpdated);
        }

        if (this.secondary != null) {
          this.secondary.AddDeviceUpdated(this.OnSecondaryDeviceUpdated);
        }

        // With a primary, the timer waits for the primary's next DeviceUpdated; see
        // OnPrimaryDeviceUpdated.
        if (this.primary == null) {
          this.StartTimer();
        }
        this.running = true;
        // Started handlers run while the lock is held.
        this.OnStarted(EventArgs.Empty);
      }
    }
  }

  public void Stop() {
    if (this.running) {
      lock (this.syncRoot)
      {
        if (this.primary != null) {
          this.primary.RemoveDeviceUpdated(this.OnPrimaryDeviceUpdated);
        }

        if (this.secondary != null) {
          this.secondary.RemoveDeviceUpdated(this.OnSecondaryDeviceUpdated);
        }

        // Stopping the timer also resets pollCount, and calls OnStopping if the timer was started.
        this.StopTimer();

        this.running = false;
        this.OnStopped(EventArgs.Empty);
      }
    }
  }

  public override string ToString() {
    // For example, the first instance built with the name S7 reads plc100<S7>.
    return string.Format("plc{0}<{1}>", this.serial, this.name);
  }

  #endregion

  #region Protected Instance Methods

  protected bool IsTimerStarted() {
    return this.timerStarted;
  }

  /// <summary>
  /// Lets subclasses lock the same object that guards the connection list, the poll count and the
  /// timer state.
  /// </summary>
  protected object GetSyncRoot() {
    return this.syncRoot;
  }

  protected virtual void OnDevicePolled(PlcDeviceConnection value) {
  }

  protected virtual void OnDevicePolling(PlcDeviceConnection value) {
  }

  protected virtual bool CanPoll(PlcDeviceConnection value) {
    // A Faulted connection is never polled. With limit 3, polls pass at pollCount 0, 1 and 2 and
    // are refused from 3 on, until StopTimer resets the count.
    if (value.State != PlcDeviceConnectionState.Faulted) {
      if (this.limit.HasValue) {
        return this.pollCount < this.limit.Value;
      }

      return true;
    }

    return false;
  }

  protected virtual void OnTicked(EventArgs value) {
    // The handler list is copied to a local, so a concurrent Remove between the null check and
    // Invoke cannot leave a null to call.
    var current = this.tickHandler;
    if (current != null) {
      current.Invoke(this, value);
    }
  }

  protected virtual void OnDeviceUpdated(ConnectionEventArgs value) {
    var current = this.deviceUpdatedHandler;
    if (current != null) {
      current.Invoke(this, value);
    }
  }

  protected virtual void OnDeviceFailed(ConnectionEventArgs value) {
    var current = this.deviceFailedHandler;
    if (current != null) {
      current.Invoke(this, value);
    }
  }

  protected virtual void OnStarted(EventArgs value) {
    var current = this.startedHandler;
    if (current != null) {
      current.Invoke(this, value);
    }
  }

  protected virtual void OnStopped(EventArgs value) {
    var current = this.stoppedHandler;
    if (current != null) {
      current.Invoke(this, value);
    }
  }

  protected void PollDevices() {
    // Does nothing unless running and the timer is started. Handlers run under the lock and must
    // not add or remove this manager's connections: the lock is reentrant, and changing the list
    // inside the foreach throws.
    lock (this.syncRoot)
    {
      if (this.running && this.timerStarted) {
        foreach (var device in this.connections) {
          var valid = false;
          try {
            valid = this.CanPoll(device);
            // Status is overwritten for each device, so after the loop it describes the last
            // connection checked.
            this.lastStatus = PlcStatusCode.NoError;
            this.lastSocketCode = 0;
          } catch (PlcException e) {
            this.lastStatus = e.Code;
            this.lastSocketCode = e.SocketCode;
            // A device whose check throws is reported as failed and skipped for this pass.
            this.OnDeviceFailed(new ConnectionEventArgs(device));
          }

          if (valid) {
            this.OnDevicePolling(device);
            // Chained managers listen to this event: it starts the timers of managers that use
            // this one as primary and stops those that use it as secondary.
            this.OnDeviceUpdated(new ConnectionEventArgs(device));

            this.pollCount++;
            this.OnDevicePolled(device);
          }
        }

        // Example: with limit 2 and three connections, the first two are polled (count 1, then 2)
        // and the third is refused. The timer stops here, which resets the count to 0.
        if (this.limit.HasValue && this.limit.Value <= this.pollCount) {
          this.StopTimer();
        }
      }
    }
  }

  protected virtual void OnStarting() {
  }

  protected virtual void OnStopping() {
  }

  #endregion

  #region Private Instance Methods

  /// <summary>
  /// Runs on a thread-pool thread. It raises Ticked and then stops the timer, which clears
  /// timerStarted and resets pollCount, so another tick needs a new StartTimer.
  /// </summary>
  private void OnTimerElapsed(object state) {
    lock (this.syncRoot)
    {
      this.OnTicked(EventArgs.Empty);
      this.StopTimer();
    }
  }

  private void OnPrimaryDeviceUpdated(object sender, ConnectionEventArgs e) {
    // Read without the lock; StartTimer checks the flag again under it.
    if (!this.timerStarted) {
      this.StartTimer();
    }
  }

  private void OnSecondaryDeviceUpdated(object sender, ConnectionEventArgs e) {
    // An update from the secondary stops the timer and resets pollCount.
    if (this.timerStarted) {
      this.StopTimer();
    }
  }

  private void StartTimer() {
    lock (this.syncRoot)
    {
      if (!this.timerStarted) {
        // OnStarting runs only when the timer actually goes from stopped to started.
        this.OnStarting();

        // With an interval of 5 seconds, the first tick comes after 5 seconds. A null interval
        // leaves the timer disabled while timerStarted still becomes true, so PollDevices can run
        // but Ticked never fires.
        if (this.interval.HasValue) {
          this.timer.Change(this.interval.Value, this.interval.Value);
        } else {
          this.timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        this.timerStarted = true;
      }
    }
  }

  private void StopTimer() {
    lock (this.syncRoot)
    {
      if (this.timerStarted) {
        // OnStopping runs before the timer is disabled, and only when it was started.
        this.OnStopping();
        this.timer.Change(Timeout.Infinite, Timeout.Infinite);
        this.pollCount = 0;
        this.timerStarted = false;
      }
    }
  }

  #endregion
}
