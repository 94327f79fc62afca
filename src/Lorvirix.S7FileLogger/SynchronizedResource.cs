/*
 * Base for value processors that transform each value under a lock while active. Inactive
 * instances, and values that fail IsValid, pass through unchanged.
 */
using System;

internal abstract class SynchronizedResource : IValueProcessor, IDisposable
{
   #region Private Fields

   private bool _isActive;
   private object _locker;
   #endregion Private Fields

   protected SynchronizedResource()
   {
      _isActive = true;
      _locker = new object();
   }

   #region Public Properties

   public bool IsActive
   {
      get
      {
         lock (_locker)
         {
            return _isActive;
         }
      }
      set
      {
         lock (_locker)
         {
            _isActive = value;
         }
      }
   }

   #endregion Public Properties

   #region Public Methods

   /// <summary>
   /// OnDisposing does nothing by default; subclasses release resources there.
   /// </summary>
   public void Dispose()
   {
      OnDisposing(true);
      GC.SuppressFinalize(this);
   }

   public virtual bool IsValid(object value)
   {
      return value != null;
   }

   /// <summary>
   /// Transform runs inside the lock, so setting IsActive waits until a running transform finishes.
   /// With the default IsValid, a null value is returned as it is.
   /// </summary>
   public object ProcessValue(object value)
   {
      lock (_locker)
      {
         if (_isActive && IsValid(value))
         {
            return Transform(value);
         }
      }
      return value;
   }

   #endregion Public Methods

   #region Protected Methods

   protected abstract object Transform(object value);

   protected virtual void OnDisposing(bool disposing)
   {
   }

   #endregion Protected Methods
}
