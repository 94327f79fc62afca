// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Lorvirix.Globalization;

namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// Base of the view models: change notification, raised on the thread of
    /// <see cref="SynchronizingObject"/> when one is set, and per-property validation errors.
    /// </summary>
    public abstract class ViewModel : INotifyPropertyChanging, INotifyPropertyChanged, IDataErrorInfo
    {
        private readonly Dictionary<string, string> errors = new Dictionary<string, string>();
        private ISynchronizeInvoke synchronizingObject;

        protected ViewModel()
        {
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The object (usually the form) whose thread the change events are raised on.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public ISynchronizeInvoke SynchronizingObject
        {
            get { return synchronizingObject; }
            set { synchronizingObject = value; }
        }

        string IDataErrorInfo.Error
        {
            get
            {
                lock (errors)
                {
                    return errors.Count == 0 ? string.Empty : string.Join(Environment.NewLine, errors.Values);
                }
            }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get { return GetError(columnName) ?? string.Empty; }
        }

        protected void RaisePropertyChanging(string propertyName)
        {
            Raise(() => PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName)));
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            Raise(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)));
        }

        /// <summary>
        /// Records an error for a property. A message starting with "@" is a key that is localized
        /// first; the arguments are then formatted into it.
        /// </summary>
        protected void SetError(string propertyName, string message, params object[] args)
        {
            if (message != null && message.StartsWith("@", StringComparison.Ordinal))
            {
                message = LocalizationManager.Localize(message.Substring(1));
            }
            if (message != null && args != null && args.Length > 0)
            {
                message = string.Format(message, args);
            }
            lock (errors)
            {
                errors[propertyName ?? string.Empty] = message;
            }
        }

        protected void ClearError(string propertyName)
        {
            lock (errors)
            {
                errors.Remove(propertyName ?? string.Empty);
            }
        }

        /// <summary>Returns the error recorded for a property, or null when there is none.</summary>
        protected string GetError(string propertyName)
        {
            string message;
            lock (errors)
            {
                errors.TryGetValue(propertyName ?? string.Empty, out message);
            }
            return message;
        }

        /// <summary>
        /// Raises an event on the synchronizing object's thread when the caller is on another one.
        /// Events are posted (not waited for), so a worker holding a lock cannot dead-lock with the UI
        /// thread; posting keeps their order. A disposed or closed target drops the event.
        /// </summary>
        private void Raise(Action raise)
        {
            ISynchronizeInvoke target = synchronizingObject;
            if (target != null)
            {
                try
                {
                    if (target.InvokeRequired)
                    {
                        target.BeginInvoke(raise, null);
                        return;
                    }
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (InvalidOperationException)
                {
                    return;
                }
            }
            raise();
        }
    }
}
