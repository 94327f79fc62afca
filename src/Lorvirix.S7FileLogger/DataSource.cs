/*
 * Runs a data source through a load/unload life cycle kept in a ConnectionState field: Created or
 * Unloaded moves through Loading to Loaded, Loaded moves through Unloading to Unloaded, and a
 * failure or Dispose ends in Closed, after which Load, Unload and GetSnapshot throw
 * InvalidOperationException or ObjectDisposedException. Load lets the subclass take its resources,
 * then starts the auto-start connection entries and subscribes to device updates from those
 * flagged Trigger or Pulse. A Trigger update reads records through GetSnapshot and writes them to
 * the observer views; a Pulse update calls Pulse on the views. The syncRoot lock orders state
 * changes against reads and device updates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Lorvirix;

internal abstract class DataSource<TRecord> : IDisposable
	where TRecord : DataRecord
{
	private bool disposed;
	private ObserverList observers;
	private ConnectionState state;
	/// <summary>
	/// Guards state transitions, the LoadItems call in GetSnapshot and device update handling;
	/// Monitor is reentrant, so Entry_DeviceUpdated can call GetSnapshot while it already holds
	/// this lock.
	/// </summary>
	private object syncRoot;
	private ChannelList entries;
	private EventHandler<ExceptionEventArgs> errorHandler;
	private EventHandler<ItemsEventArgs<TRecord>> dataLoadedHandler;
	private EventHandler loadedHandler, loadingHandler, unloadedHandler, unloadingHandler;

	protected abstract IEnumerable<TRecord> LoadItems();
	protected abstract void LoadResources();
	protected abstract void UnloadResources();

	protected DataSource()
	{
		state = ConnectionState.Created;
		syncRoot = new object();
		observers = new ObserverList();
		entries = new ChannelList();
	}

	/// <summary>
	/// Each Add/Remove pair updates its delegate field without a lock: it combines or removes on a
	/// read copy and publishes the result with CompareExchange, retrying when another thread
	/// changed the field in between, so a concurrent subscription is not lost.
	/// </summary>
	public void AddErrorHandler(EventHandler<ExceptionEventArgs> e) { EventHandler<ExceptionEventArgs> current, previous;  current = errorHandler;  do  { previous = current;  current = Interlocked.CompareExchange(ref errorHandler, (EventHandler<ExceptionEventArgs>)Delegate.Combine(previous, e), previous);  } while (current != previous); }
	public void RemoveErrorHandler(EventHandler<ExceptionEventArgs> e) { EventHandler<ExceptionEventArgs> current, previous;  current = errorHandler;  do  { previous = current;  current = Interlocked.CompareExchange(ref errorHandler, (EventHandler<ExceptionEventArgs>)Delegate.Remove(previous, e), previous);  } while (current != previous); }
	public void AddDataLoadedHandler(EventHandler<ItemsEventArgs<TRecord>> e) { EventHandler<ItemsEventArgs<TRecord>> current, previous;  current = dataLoadedHandler;  do  { previous = current;  current = Interlocked.CompareExchange(ref dataLoadedHandler, (EventHandler<ItemsEventArgs<TRecord>>)Delegate.Combine(previous, e), previous);  } while (current != previous); }
	public void RemoveDataLoadedHandler(EventHandler<ItemsEventArgs<TRecord>> e) { EventHandler<ItemsEventArgs<TRecord>> current, previous;  current = dataLoadedHandler;  do  { previous = current;  current = Interlocked.CompareExchange(ref dataLoadedHandler, (EventHandler<ItemsEventArgs<TRecord>>)Delegate.Remove(previous, e), previous);  } while (current != previous); }
	public void AddLoadedHandler(EventHandler e) { EventHandler current, previous;  current = loadedHandler;  do  { previous = current;  current = Interlocked.CompareExchange(ref loadedHandler, (EventHandler)Delegate.Combine(previous, e), previous);  } while (current != previous); }
	public void RemoveLoadedHandler(EventHandler e) { EventHandler current, previous;  current = loadedHandler;  do  { previous = current;  current = Interlocked.CompareExchange(ref loadedHandler, (EventHandler)Delegate.Remove(previous, e), previous);  } while (current != previous); }
	public void AddLoadingHandler(EventHandler e) { EventHandler current, previous;  current = loadingHandler;  do  { previous = current;  current = Interlocked.CompareExchange(ref loadingHandler, (EventHandler)Delegate.Combine(previous, e), previous);  } while (current != previous); }
	public void RemoveLoadingHandler(EventHandler e) { EventHandler current, previous;  current = loadingHandler;  do  { previous = current;  current = Interlocked.CompareExchange(ref loadingHandler, (EventHandler)Delegate.Remove(previous, e), previous);  } while (current != previous); }
	public void AddUnloadedHandler(EventHandler e) { EventHandler current, previous;  current = unloadedHandler;  do  { previous = current;  current = Interlocked.CompareExchange(ref unloadedHandler, (EventHandler)Delegate.Combine(previous, e), previous);  } while (current != previous); }
	public void RemoveUnloadedHandler(EventHandler e) { EventHandler current, previous;  current = unloadedHandler;  do  { previous = current;  current = Interlocked.CompareExchange(ref unloadedHandler, (EventHandler)Delegate.Remove(previous, e), previous);  } while (current != previous); }
	public void AddUnloadingHandler(EventHandler e) { EventHandler current, previous;  current = unloadingHandler;  do  { previous = current;  current = Interlocked.CompareExchange(ref unloadingHandler, (EventHandler)Delegate.Combine(previous, e), previous);  } while (current != previous); }
	public void RemoveUnloadingHandler(EventHandler e) { EventHandler current, previous;  current = unloadingHandler;  do  { previous = current;  current = Interlocked.CompareExchange(ref unloadingHandler, (EventHandler)Delegate.Remove(previous, e), previous);  } while (current != previous); }

	/// <summary>
	/// Returns the field itself, so views a caller adds to this list receive later writes, pulses
	/// and Close calls.
	/// </summary>
	public ObserverList GetObservers()
	{
		return observers;
	}

	public ChannelList GetEntries()
	{
		return entries;
	}

	public ConnectionState GetState()
	{
		return state;
	}

	public void Dispose()
	{
		DisposeCore(true);
		GC.SuppressFinalize(this);
	}

	public IEnumerable<TRecord> GetSnapshot()
	{
		ThrowIfDisposed();
		ThrowIfInvalid();

		List<TRecord> result = new List<TRecord>();

		// In any other state the snapshot is an empty list and nothing is published.
		if (state == ConnectionState.Loaded) {
			try {
				TRecord[] items = null;

				// If another thread holds the lock for more than 500 ms, items stays null and an
				// empty list is returned, with nothing published and no error raised.
				if (Monitor.TryEnter(syncRoot, 500)) {
					try {
						items = LoadItems().ToArray();
					} finally {
						Monitor.Exit(syncRoot);
					}
				}

				if (items != null) {
					PublishItemArray(items);
					result.AddRange(items);
				}
			} catch (Exception ex) {
				// Failures from LoadItems or from the views reach the observers as a recovered
				// record; if RecoverFromError gives null, PublishError rethrows and the exception
				// leaves GetSnapshot.
				PublishError(ex);
			}
		}

		return result;
	}

	public void Load()
	{
		ThrowIfDisposed();
		ThrowIfInvalid();

		// Only Created and Unloaded start a load; calls in Loading, Loaded or Unloading do
		// nothing.
		if (state == ConnectionState.Created || state == ConnectionState.Unloaded) {
			lock (syncRoot) {
				state = ConnectionState.Loading;
				OnLoading(EventArgs.Empty);
			}

			try {
				LoadResources();
				// CheckPulseEntries runs before any entry starts, and OnPrepare gives the subclass
				// a step after resources are taken but before entries run.
				CheckPulseEntries();
				OnPrepare();
				StartEntries();
			} catch (Exception ex) {
				// What LoadResources took is released here: a Closed source is not unloaded again.
				try {
					HandleErrorsOccurred(ex);
				} finally {
					UnloadResources();
				}
			}

			// After a failure HandleErrorsOccurred has already set Closed, so this check keeps
			// Loaded from being raised.
			if (state == ConnectionState.Loading) {
				lock (syncRoot) {
					state = ConnectionState.Loaded;
					OnLoaded(EventArgs.Empty);
				}
			}
		}
	}

	public void Unload()
	{
		ThrowIfDisposed();
		ThrowIfInvalid();

		// Only a Loaded source is unloaded; calls in any other state do nothing.
		if (state == ConnectionState.Loaded) {
			lock (syncRoot) {
				state = ConnectionState.Unloading;
				OnUnloading(EventArgs.Empty);
			}

			try {
				lock (syncRoot) {
					// The whole teardown holds the lock, so a concurrent GetSnapshot or device
					// update waits or gives up after 500 ms; entries are stopped and unsubscribed
					// before the views close and resources are released.
					StopEntries();
					OnRelease();
					CloseObservers();
					UnloadResources();
				}
			} catch (Exception ex) {
				HandleErrorsOccurred(ex);
			}

			// Skipped when the error path has already set Closed.
			if (state == ConnectionState.Unloading) {
				lock (syncRoot) {
					state = ConnectionState.Unloaded;
					OnUnloaded(EventArgs.Empty);
				}
			}
		}
	}

	protected virtual void OnEntryActivated(PlcConnectionBase e) { }
	protected virtual void OnEntryDeactivated(PlcConnectionBase e) { }
	protected virtual void OnEntryActivating(PlcConnectionBase e) { }
	protected virtual void OnEntryDeactivating(PlcConnectionBase e) { }
	/// <summary>
	/// Turns an exception into a record sent to the views; the base returns default, and a null
	/// result makes error forwarding rethrow the exception.
	/// </summary>
	protected virtual TRecord RecoverFromError(Exception e) { return default(TRecord); }

	protected void PublishItems(IEnumerable<TRecord> items)
	{
		ForwardPulsesObserved(observers, items);
	}

	protected void PublishItemArray(TRecord[] items)
	{
		PublishItems(items);
	}

	protected void PublishError(Exception e)
	{
		ForwardErrorsOccurred(observers, e);
	}

	protected virtual void OnPrepare() { }
	protected virtual void OnRelease() { }

	protected virtual void DisposeCore(bool disp)
	{
		// Unload does work only in Loaded, so disposing a Created or Unloaded source just marks
		// it; a second Dispose skips Unload because the state is already Closed.
		if (disp && state != ConnectionState.Closed) {
			Unload();
		}

		disposed = true;

		lock (syncRoot) {
			state = ConnectionState.Closed;
		}
	}

	protected virtual void OnError(ExceptionEventArgs e)
	{
		// Copied to a local so a concurrent Remove that empties the field between the null check
		// and the call cannot cause a NullReferenceException.
		EventHandler<ExceptionEventArgs> handler = errorHandler;
		if (handler != null) handler(this, e);
	}

	protected virtual void OnDataLoaded(ItemsEventArgs<TRecord> e)
	{
		EventHandler<ItemsEventArgs<TRecord>> handler = dataLoadedHandler;
		if (handler != null) handler(this, e);
	}

	protected virtual void OnLoaded(EventArgs e)
	{
		EventHandler handler = loadedHandler;
		if (handler != null) handler(this, e);
	}

	protected virtual void OnLoading(EventArgs e)
	{
		EventHandler handler = loadingHandler;
		if (handler != null) handler(this, e);
	}

	protected virtual void OnUnloaded(EventArgs e)
	{
		EventHandler handler = unloadedHandler;
		if (handler != null) handler(this, e);
	}

	protected virtual void OnUnloading(EventArgs e)
	{
		EventHandler handler = unloadingHandler;
		if (handler != null) handler(this, e);
	}

	private void ThrowIfInvalid()
	{
		if (state == ConnectionState.Closed) throw new InvalidOperationException();
	}

	private void ThrowIfDisposed()
	{
		if (disposed) throw new ObjectDisposedException(GetType().Name);
	}

	private void ForwardPulsesObserved(IEnumerable<IChannelView> listeners, IEnumerable<TRecord> items)
	{
		bool listenerErrorOccurred = false;

		foreach (IChannelView listener in listeners) {
			try {
				listener.Write(items);
			} catch (Exception listenerError) {
				// Each nested failure removes one more view, so the recursion ends. Example: views
				// A, B, C with B throwing: A already has the items, C never gets them, A and C
				// receive the record from RecoverFromError, and DataLoaded is raised with that
				// record instead of the original items.
				ForwardErrorsOccurred(listeners.Except(new IChannelView[] { listener }), listenerError);
				listenerErrorOccurred = true;
				break;
			}
		}

		if (! listenerErrorOccurred) {
			OnDataLoaded(new ItemsEventArgs<TRecord>(items));
		}
	}

	private void ForwardErrorsOccurred(IEnumerable<IChannelView> listeners, Exception e)
	{
		TRecord error = RecoverFromError(e);

		// A null recovery record means the error cannot be turned into data, so the original
		// exception propagates to the caller.
		if (error == null) {
			throw e;
		}

		ForwardPulsesObserved(listeners, new TRecord[] { error });
	}

	/// <summary>
	/// Runs from Load or Unload failures. The finally blocks close the views, and make Closed and
	/// the Error event happen, even if stopping entries or notifying views throws again.
	/// </summary>
	private void HandleErrorsOccurred(Exception e)
	{
		try {
			StopEntries();
			try {
				PublishError(e);
			} finally {
				CloseObservers();
			}
		} finally {
			lock (syncRoot) {
				state = ConnectionState.Closed;
				OnError(new ExceptionEventArgs(e));
			}
		}
	}

	private void Entry_DeviceUpdated(object sender, EventArgs e)
	{
		// An update that finds the lock held beyond 500 ms is dropped, not queued.
		if (Monitor.TryEnter(syncRoot, 500)) {
			DeviceProfile profile = ((PlcConnectionBase)sender).GetProfile();
			bool triggered = (profile & DeviceProfile.Trigger) == DeviceProfile.Trigger;
			bool pulse = (profile & DeviceProfile.Pulse) == DeviceProfile.Pulse;

			try {
				if (pulse) {
					NotifyPulse();
				}

				if (triggered) {
					// GetSnapshot re-enters syncRoot on this thread and publishes the records it
					// reads to the views.
					GetSnapshot();
				}
			} finally {
				Monitor.Exit(syncRoot);
			}
		}
	}

	private void NotifyPulse()
	{
		foreach (IChannelView listener in observers) {
			listener.Pulse();
		}
	}

	private void CheckPulseEntries()
	{
		// If no auto-start entry has the Pulse flag, every view is told to disable pulses; entries
		// that are not auto-start are never started, so they do not count.
		if (! entries.Any((PlcConnectionBase entry) => {
			DeviceProfile profile = entry.GetProfile();
			return entry.IsAutoStart() && (profile & DeviceProfile.Pulse) == DeviceProfile.Pulse;
		})) {
			foreach (IChannelView listener in observers) {
				listener.DisablePulse();
			}
		}
	}

	private void StartEntries()
	{
		bool triggered, pulse;

		foreach (PlcConnectionBase entry in entries) {
			// Entries not marked auto-start are left untouched here and in StopEntries.
			if (! entry.IsAutoStart()) {
				continue;
			}

			DeviceProfile profile = entry.GetProfile();
			triggered = (profile & DeviceProfile.Trigger) == DeviceProfile.Trigger;
			pulse = (profile & DeviceProfile.Pulse) == DeviceProfile.Pulse;

			if (triggered | pulse) {
				// Entry_DeviceUpdated takes plain EventArgs; delegate contravariance lets it serve
				// as an EventHandler<ConnectionEventArgs>.
				entry.AddDeviceUpdated(new EventHandler<ConnectionEventArgs>(Entry_DeviceUpdated));
			}

			OnEntryActivating(entry);

			entry.Start();

			OnEntryActivated(entry);
		}
	}

	private void CloseObservers()
	{
		foreach (IChannelView listener in observers) {
			listener.Close();
		}
	}

	private void StopEntries()
	{
		bool triggered, pulse;

		foreach (PlcConnectionBase entry in entries) {
			if (! entry.IsAutoStart()) {
				continue;
			}

			DeviceProfile profile = entry.GetProfile();
			triggered = (profile & DeviceProfile.Trigger) == DeviceProfile.Trigger;
			pulse = (profile & DeviceProfile.Pulse) == DeviceProfile.Pulse;

			if (triggered | pulse) {
				// A new delegate for the same instance and method compares equal, so this removes
				// the subscription made in StartEntries; the flag test is the same one used there.
				entry.RemoveDeviceUpdated(new EventHandler<ConnectionEventArgs>(Entry_DeviceUpdated));
			}

			OnEntryDeactivating(entry);

			entry.Stop();

			OnEntryDeactivated(entry);
		}
	}
}
