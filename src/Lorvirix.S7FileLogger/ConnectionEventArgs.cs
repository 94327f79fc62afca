/*
 * Event arguments that carry one PlcDeviceConnection. The constructor passes it through
 * Guard.DenyNull before storing it, and GetConnection returns that same reference.
 */
using System;
using IPS7Lnk.Advanced;
using Lorvirix;

internal sealed class ConnectionEventArgs : EventArgs
{
    private PlcDeviceConnection m_plcDeviceConnection;

    public ConnectionEventArgs(PlcDeviceConnection plcDeviceConnection)
    {
        Guard.DenyNull(plcDeviceConnection, "plcDeviceConnection", false);

        this.m_plcDeviceConnection = plcDeviceConnection;
    }

    public PlcDeviceConnection GetConnection()
    {
        return this.m_plcDeviceConnection;
    }
}
