/*
 * Hosts a service for one application run. RunCore picks the in-process host under a debugger or
 * in an interactive session and the service control manager host otherwise, then blocks in Open.
 * ExitCore closes whichever host was created.
 */
using System;

namespace Lorvirix.Service
{
    public class ServiceApplication<T> : LorvirixApplication
        where T : class, IService, new()
    {
        private T service;
        private IServiceHost host;

        public ServiceApplication( T service )
        {
            Guard.DenyNull( service , "service" , false );

            this.service = service;
        }

        public T Service
        {
            get { return this.service; }
        }

        protected override void ExitCore()
        {
            // host stays null until RunCore has run.
            if ( null != this.host )
                this.host.Close();
        }

        protected override int RunCore()
        {
            if ( System.Diagnostics.Debugger.IsAttached || Environment.UserInteractive )
            {
                this.host = new ProcessServiceHost( this.service );
            }else
            {
                this.host = new SystemServiceHost( this.service );
            }

            this.host.Open();

            return Environment.ExitCode;
        }
    }
}
