/*
 * Hosts the derived service object itself as a singleton WCF service: starting opens the WCF host
 * and stopping closes it, leaving exceptions to Service.Start and Stop.
 */
using System;
using System.ServiceModel;

namespace Lorvirix.Service
{
    public abstract class WcfService : Service
    {
        private System.ServiceModel.ServiceHost _serviceHost;

        protected WcfService()
        {
            this._serviceHost = new System.ServiceModel.ServiceHost( this );
        }

        protected override Boolean StartCore()
        {
            this._serviceHost.Open();
            return true;
        }

        protected override Boolean StopCore()
        {
            this._serviceHost.Close();
            return true;
        }
    }
}
