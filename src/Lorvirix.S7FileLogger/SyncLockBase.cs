/*
 * Hands out one ownership token per instance: Acquire creates a new object as the token, and
 * Release clears it only when given that same object. One static lock covers all instances, so
 * acquires and releases across every subclass run one at a time, and OnCreated and OnReleased run
 * inside it.
 */
using System;

abstract class SyncLockBase : SynchronizedBase
{
	#region Fields

	static readonly object _syncRoot = new object();

	object _id;

	#endregion
	#region Methods

	public static object SharedLock
	{
		get
		{
			return _syncRoot;
		}
	}

	public bool IsCreated
	{
		get
		{
			return _id != null;
		}
	}

	public object Acquire()
	{
		lock (SharedLock)
		{
			if (IsCreated)
				throw new InvalidOperationException();

			_id = new object();
			OnCreated();

			return _id;
		}
	}

	public bool Release(object id)
	{
		lock (SharedLock)
		{
			if (_id == id)
			{
				_id = null;
				OnReleased();
			}

			// A foreign or stale token changes nothing and returns false while the instance is
			// still held.
			return !IsCreated;
		}
	}

	protected void VerifyNotCreated()
	{
		lock (SharedLock)
			if (IsCreated)
				throw new InvalidOperationException();
	}

	protected virtual void OnCreated()
	{
	}

	protected virtual void OnReleased()
	{
	}

	#endregion
}
