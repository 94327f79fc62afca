/*
 * Runs an IService inside the current process instead of under the service control manager. Open
 * starts the service and then blocks: in an interactive session until a key is pressed at the
 * console, otherwise on a wait handle that Close releases after a successful stop. In the
 * non-interactive case Open and Close must therefore run on different threads.
 */
using System.Threading;

namespace Lorvirix.Service
{
    public class ProcessServiceHost : ServiceHost
    {
        /// <summary>
        /// Starts unsignalled; Open waits on it and Close sets it.
        /// </summary>
        private ManualResetEvent waitCancellation;

        public ProcessServiceHost( IService service )
            : base( service )
        {
            this.waitCancellation = new ManualResetEvent( false );
        }

        public override void Close()
        {
            if ( this.Service.State == ServiceState.Started )
            {
                this.OnClosing( System.EventArgs.Empty );

                if ( this.Service.Stop() )
                {
                    // Interactive runs never wait on the handle, so only non-interactive runs need
                    // it released.
                    if ( !System.Environment.UserInteractive )
                        this.waitCancellation.Set();
                }

                // Closed is raised even when Stop returned false.
                this.OnClosed( System.EventArgs.Empty  );
            }
        }

        public override void Open()
        {
            ServiceState state = this.Service.State;
            // A service that is Starting, Started or Stopping is left alone, and no events are
            // raised.
            if ( state == ServiceState.Created || state == ServiceState.Stopped )
            {
                this.OnOpening( System.EventArgs.Empty );

                if ( System.Environment.UserInteractive )
                    System.Console.Write( "Starting service...  " );

                bool started = this.Service.Start();

                if ( System.Environment.UserInteractive )
                {
                    if ( started )
                    {
                        System.Console.WriteLine( "SUCCESS" );
                        this.OnOpened( System.EventArgs.Empty );
                    }
                    else
                    {
                        System.Console.WriteLine( "FAILURE" );
                    }

                    System.Console.Write( "Press <Enter> to exit..." );
                    System.Console.ReadKey( true );
                    System.Console.WriteLine();
                }
                else
                {
                    if ( started )
                    {
                        this.OnOpened( System.EventArgs.Empty );

                        this.waitCancellation.WaitOne();
                    }
                }
            }
        }
    }
}
