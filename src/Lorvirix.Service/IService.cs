using System;

namespace Lorvirix.Service
{
    /// <summary>
    /// Declaration order follows the lifecycle; Created is only the state before the first Start.
    /// </summary>
    public enum ServiceState
    {
        Created,
        Starting,
        Started,
        Stopping,
        Stopped
    }

    public interface IService
    {
        /// <summary>
        /// The Name a this service; corresponds to 'ServiceName' property
        /// </summary>
        String Name 
        {
            get;
        }

        ServiceState State 
        {
            get; 
        }

        /// <returns><b>true</b> if the service has been started successful; otherwise,  <b>false</b>.</returns>
        Boolean Start();

        /// <returns><b>true</b> if the service has been stopped successful; otherwise,  <b>false</b>.</returns>
        Boolean Stop();

        #region Events

        event EventHandler Started;

       event EventHandler Starting;

       event EventHandler Stopped;

       event EventHandler Stopping;

        #endregion
    }

    /// <summary>
    /// Opens and closes one IService; Open may block until the service ends.
    /// </summary>
    public interface IServiceHost
    {
        IService Service { get; }

        event EventHandler Closed;

        event EventHandler Closing;

        event EventHandler Opened;

        event EventHandler Opening;

        void Close();

        void Open();
    }
}
