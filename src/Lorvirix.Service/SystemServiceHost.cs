/*
 * Runs an IService under the Windows service control manager through a nested ServiceBase that
 * forwards the manager's start and stop callbacks to the service. The host watches the service's
 * Started and Stopped events and turns them into Opened and Closed, but only for transitions it
 * began itself, as tracked by the opening and closing flags. Open blocks inside ServiceBase.Run
 * until the hosted service has stopped.
 */
using System;
using System.ServiceProcess;

namespace Lorvirix.Service
{
    public partial class SystemServiceHost : ServiceHost
    {
        /// <summary>
        /// Set by Close and cleared when Stopped arrives, so a stop requested only by the control
        /// manager raises no Closed.
        /// </summary>
        private Boolean closing;
        /// <summary>
        /// Set by Open and cleared at the first Started notification, so Opened is raised once per
        /// Open.
        /// </summary>
        private Boolean opening;
        private ServiceRunner _serviceBase;

        /// <summary>
        /// Initializes a new instance of the SystemServiceHost class.
        /// </summary>
        public SystemServiceHost( IService service )
            : base( service )
        {
            this._serviceBase = new ServiceRunner( service );

            var hostedService = this._serviceBase.GetService();
            hostedService.Started += new EventHandler( OnStateUpdated );
            hostedService.Stopped += new EventHandler( OnStateUpdated );
        }

        public override void Close()
        {
            if ( this.Service.State == ServiceState.Started )
            {
                this.OnClosing( EventArgs.Empty );
                this.closing = true;
                // ServiceBase.Stop calls OnStop, which stops the wrapped service and fires the
                // Stopped notification handled below.
                this._serviceBase.Stop();
            }
        }

        public override void Open()
        {
            ServiceState state = this.Service.State;
            if ( state == ServiceState.Created || state == ServiceState.Stopped )
            {
                this.OnOpening( EventArgs.Empty );
                this.opening = true;
                // The flag is set before Run because Run blocks, and the Started notification
                // arrives while it is still running.
                ServiceBase.Run( this._serviceBase );
            }
        }

        private void OnStateUpdated( Object sender , EventArgs e )
        {
            ServiceState state = ((IService)sender).State;
            switch ( state )
            {
                case ServiceState.Started :
                    if ( this.opening )
                    {
                        this.opening = false;
                        this.OnOpened( e );
                    }
                    break;
                case ServiceState.Stopped :
                    if ( this.closing )
                    {
                        this.closing = false;
                        this.OnClosed( e );
                    }
                    break;
            }
        }

        #region Nested type: ServiceRunner

        private sealed partial class ServiceRunner : ServiceBase
        {
            private IService service;

            public ServiceRunner( IService service )
            {
                Guard.DenyNull( service , "service" , false );

                this.service = service;
                this.ServiceName = this.service.Name;
            }

            /// <summary>
            /// The service that this runner starts and stops.
            /// </summary>
            public IService GetService()
            {
                return this.service;
            }

            /// <summary>
            /// Bridges the control manager's start and stop callbacks to the IService; a failed
            /// start is reported to the control manager, the stop's result is ignored.
            /// </summary>
            protected override void OnStart( String[] args )
            {
                base.OnStart( args );

                if ( !this.service.Start() )
                {
                    throw new InvalidOperationException();
                }
            }

            protected override void OnStop()
            {
                this.service.Stop();

                base.OnStop();
            }
        }

        #endregion
    }
}
