/*
 * Binds a named PLC value and requires a caller-supplied access check to pass as well before the
 * value is polled on a connection.
 */
using IPS7Lnk.Advanced;
using Lorvirix;

internal sealed class ValidatedPlcFilter : PlcValueBinding
{
    private PlcAccessCheck accessCheck;
    public ValidatedPlcFilter(string name, IPlcValue value, PlcAccessCheck accessCheck):base(name, value)
    {
        Guard.DenyNull(accessCheck, Strings.IoException);
        this.accessCheck = accessCheck;
    }
    public PlcAccessCheck GetAccessCheck()
    {
        return accessCheck;
    }

    /// <summary>
    /// The base check runs first, and the delegate is called only if it passes, with the connection
    /// and this binding's value.
    /// </summary>
    protected override bool CanPoll(PlcDeviceConnection connection)
    {
        if (base.CanPoll(connection))
        {
            return this.accessCheck(connection, GetPlcValue());
        }
        return false;
    }
}
