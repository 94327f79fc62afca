using System;
using System.Threading;

namespace Lorvirix.Service
{
    /// <summary>
    /// Defines methods and events for a custom <see cref="IService"/> object.
    /// </summary>
    /// <remarks>To implement a custom service, start by deriving a class from this base class.</remarks>
    public abstract class Service : IService
    {
        private ServiceState state;
        private EventHandler evStarted = null;
        private EventHandler evStarting = null;
        private EventHandler evStopped = null;
        private EventHandler evStopping = null;

        #region Events

        /// <summary>
        /// Occurs when a service execution state changes to <see cref="ServiceState.Started"/>.
        /// </summary>
        public event EventHandler Started
        {
            // Lock-free subscription: retry the combine until no other thread has replaced the
            // delegate between the read and the compare-exchange.
            add
            {
                EventHandler handler = this.evStarted;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Combine( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evStarted , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
            // Same retry loop as add; removing a handler that was never added leaves the list
            // unchanged.
            remove
            {
                EventHandler handler = this.evStarted;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Remove( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evStarted , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
        }

        /// <summary>
        /// Occurs when a service execution state changes to <see cref="ServiceState.Starting"/>.
        /// </summary>
        public event EventHandler Starting
        {
            add
            {
                EventHandler handler = this.evStarting;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Combine( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evStarting , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
            remove
            {
                EventHandler handler = this.evStarting;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Remove( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evStarting , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
        }

        /// <summary>
        /// Occurs when a service execution state changes to <see cref="ServiceState.Stopped"/>.
        /// </summary>
        public event EventHandler Stopped
        {
            add
            {
                EventHandler handler = this.evStopped;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Combine( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evStopped , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
            remove
            {
                EventHandler handler = this.evStopped;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Remove( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evStopped , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
        }

        /// <summary>
        /// Occurs when a service execution state changes to <see cref="ServiceState.Stopping"/>.
        /// </summary>
        public event EventHandler Stopping
        {
            add
            {
                EventHandler handler = this.evStopping;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Combine( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evStopping , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
            remove
            {
                EventHandler handler = this.evStopping;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Remove( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evStopping , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the service's name.
        /// </summary>
        /// <value>
        /// The 'ServiceName' property value.
        /// </value>
        public virtual string Name
        {
            // Defaults to the runtime type name, which ServiceRunner also uses as the
            // operating-system service name.
            get { return this.GetType().Name; }
        }

        /// <summary>
        /// Gets the service ececution state.
        /// </summary>
        public ServiceState State
        {
            get { return this.state; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Raises the matching event only when the state really changes, so setting the same state
        /// twice raises nothing.
        /// </summary>
        private void UpdateState( ServiceState newState )
        {
            if ( this.state != newState )
            {
                this.state = newState;
                // Created has no event, so rolling back a failed first start to Created is silent.
                switch ( this.state )
                {
                    case ServiceState.Starting :
                        this.OnStarting( EventArgs.Empty );
                        break;

                    case ServiceState.Started :
                        this.OnStarted( EventArgs.Empty );
                        break;

                    case ServiceState.Stopping :
                        this.OnStopping( EventArgs.Empty );
                        break;
                    
                    case ServiceState.Stopped :
                        this.OnStopped( EventArgs.Empty );
                        break;
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Starts the service.
        /// </summary>
        /// <returns><b>true</b> if the service has been started successful; otherwise, <b>false</b>.</returns>
        public bool Start()
        {
            bool started = false;
            // Calls in any other state return false without side effects; a Started service is not
            // restarted.
            if ( this.state == ServiceState.Created || this.state == ServiceState.Stopped )
            {
                var oldState = this.state;
                try
                {
                    this.UpdateState( ServiceState.Starting );

                    // A false result from StartCore is returned, yet the state still becomes
                    // Started and Started is raised.
                    started = this.StartCore();

                    this.UpdateState( ServiceState.Started );
                }
                catch
                {
                    // Any exception rolls back to the earlier state and raises that state's event
                    // again, such as Stopped after a failed restart.
                    this.UpdateState( oldState );
                    started = false;
                }
            }

            return started;
        }

        /// <summary>
        /// Stops the service.
        /// </summary>
        /// <returns><b>true</b> if the service has been stopped successful; otherwise, <b>false</b>.</returns>
        public bool Stop()
        {
            bool stopped = false;
            // Only a Started service can be stopped; any other state returns false.
            if ( this.state == ServiceState.Started )
            {
                var oldState = this.state;
                try
                {
                    this.UpdateState( ServiceState.Stopping );

                    // As with Start, a false result still moves the state to Stopped.
                    stopped = this.StopCore();

                    this.UpdateState( ServiceState.Stopped );
                }
                catch
                {
                    // Restores Started and raises Started again, so handlers may see Started twice
                    // in a row.
                    this.UpdateState( oldState );
                    stopped = false;
                }
            }

            return stopped;
        }

        /// <returns><b>true</b> if the service has been started successful; otherwise, <b>false</b>.</returns>
        protected abstract bool StartCore();

        /// <returns><b>true</b> if the service has been stopped successful; otherwise, <b>false</b>.</returns>
        protected abstract bool StopCore();

        /// <summary>
        /// Raises the <see cref="Started"/> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="EventArgs"/> containing the event data.
        /// </param>
        protected virtual void OnStarted( EventArgs e )
        {
            // Copy to a local first so a concurrent unsubscribe between the null check and the
            // call cannot cause a null invocation.
            EventHandler ev = this.evStarted;
            if ( ev != null )
                ev( this , e );
        }

        /// <summary>
        /// Raises the <see cref="Starting"/> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="EventArgs"/> containing the event data.
        /// </param>
        protected virtual void OnStarting( EventArgs e )
        {
            EventHandler ev = this.evStarting;
            if ( ev != null )
                ev( this , e );
        }

        /// <summary>
        /// Raises the <see cref="Stopped"/> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="EventArgs"/> containing the event data.
        /// </param>
        protected virtual void OnStopped( EventArgs e )
        {
            EventHandler ev = this.evStopped;
            if ( ev != null )
                ev( this , e );
        }

        /// <summary>
        /// Raises the <see cref="Stopping"/> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="EventArgs"/> containing the event data.
        /// </param>
        protected virtual void OnStopping( EventArgs e )
        {
            EventHandler ev = this.evStopping;
            if ( ev != null )
                ev( this , e );
        }

        #endregion
    }
}
