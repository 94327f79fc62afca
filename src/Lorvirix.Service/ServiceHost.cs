/*
 * Base for hosts that open and close one IService and report it through Opening, Opened, Closing
 * and Closed events. Each event keeps its handlers in a private delegate field that is updated
 * lock-free, so subscribers can attach and detach from any thread while a raise method invokes a
 * snapshot of the list. Derived hosts implement Open and Close and call the protected raise
 * methods around their own start and stop steps.
 */
using System;
using System.Threading;

namespace Lorvirix.Service
{
    public abstract class ServiceHost : IServiceHost
    {
        private IService _service;

        #region Events

        /// <summary>
        /// Null means no subscribers; each field holds an immutable delegate list that is replaced
        /// as a whole on every change.
        /// </summary>
        private EventHandler evClosed = null;
        private EventHandler evClosing = null;
        private EventHandler evOpened = null;
        private EventHandler evOpening = null;

        public event EventHandler Closed
        {
            add
            {
                // Compare-and-swap loop: take a snapshot, build a new list from it, and store that
                // list only if the field still holds the snapshot.
                EventHandler handler = this.evClosed;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    // Combine never alters the snapshot; with no subscribers yet (null) it yields
                    // value itself.
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Combine( subscriptions , value );
                    // CompareExchange returns what the field held. If another thread changed the
                    // field meanwhile, that value differs from the snapshot, and the loop retries
                    // with it instead of overwriting the other change. Example: with A subscribed,
                    // the snapshot is A and the new list is A+B; the field still holds A, so A+B
                    // is stored and the loop ends.
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evClosed , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
            // Same loop as add, with Remove in place of Combine.
            remove
            {
                EventHandler handler = this.evClosed;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    // Removing a handler that isn't subscribed returns the snapshot unchanged;
                    // removing the last one yields null.
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Remove( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evClosed , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
        }

        public event EventHandler Closing
        {
            add
            {
                EventHandler handler = this.evClosing;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Combine( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evClosing , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
            remove
            {
                EventHandler handler = this.evClosing;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Remove( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evClosing , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
        }

        public event EventHandler Opened
        {
            add
            {
                EventHandler handler = this.evOpened;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Combine( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evOpened , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
            remove
            {
                EventHandler handler = this.evOpened;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Remove( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evOpened , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
        }

        public event EventHandler Opening
        {
            add
            {
                EventHandler handler = this.evOpening;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Combine( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evOpening , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
            remove
            {
                EventHandler handler = this.evOpening;
                EventHandler subscriptions;
                do
                {
                    subscriptions = handler;
                    EventHandler updatedSubscriptions = (EventHandler)Delegate.Remove( subscriptions , value );
                    handler = Interlocked.CompareExchange<EventHandler>( ref this.evOpening , updatedSubscriptions , subscriptions );
                } while ( handler != subscriptions );
            }
        }

        /// <param name="e">A <see cref="System.EventArgs"/> containing the event data.</param>
        protected virtual void OnClosed(EventArgs e)
        {
            // Copying to a local first means a handler removed on another thread after the null
            // check cannot make the call throw; a handler removed during the raise may still be
            // called once.
            EventHandler ev = this.evClosed;
            if ( ev != null )
                ev( this , e );
        }

        /// <param name="e">A <see cref="System.EventArgs"/> containing the event data.</param>
        protected virtual void OnClosing(EventArgs e)
        {
            EventHandler ev = this.evClosing;
            if ( ev != null )
                ev( this , e );
        }

        /// <param name="e">A <see cref="System.EventArgs"/> containing the event data.</param>
        protected virtual void OnOpened(EventArgs e)
        {
            EventHandler ev = this.evOpened;
            if ( ev != null )
                ev( this , e );
        }

        /// <param name="e">A <see cref="System.EventArgs"/> containing the event data.</param>
        protected virtual void OnOpening(EventArgs e)
        {
            EventHandler ev = this.evOpening;
            if ( ev != null )
                ev( this , e );
        }


        #endregion

        /// <summary>
        /// Initializes a new instance of the ServiceHost class.
        /// </summary>
        protected ServiceHost(IService service)
        {
            Guard.DenyNull( service , "service" , false );

            // The service is fixed at construction; the Service property only reads it.
            this._service = service;
        }

        #region Properties

        public IService Service
        {
            get { return this._service; }
        }

        #endregion

        /// <summary>
        /// Both hosts in this code act only when the service is Started and raise Closing before
        /// stopping it.
        /// </summary>
        public abstract void Close();


        /// <summary>
        /// Both hosts in this code act only when the service is Created or Stopped, raise Opening
        /// first, and block until the run ends.
        /// </summary>
        public abstract void Open();
    }
}
