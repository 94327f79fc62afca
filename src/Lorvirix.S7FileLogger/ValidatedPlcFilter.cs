using IPS7Lnk.Advanced;
using Lorvirix;

internal sealed class ValidatedPlcFilter : PlcValueBinding
{
    private PlcAccessCheck accessCheck;
    public ValidatedPlcFilter(string e, IPlcValue @as, PlcAccessCheck by):base(e, @as)
    {
        // A null check delegate is refused here so CanPoll can call it without testing.
        Guard.DenyNull(by, Strings.IoException);
        this.accessCheck = by;
    }
    public PlcAccessCheck GetAccessCheck()
    {
        return accessCheck;
    }

    /// <summary>
    /// Polling needs both the base condition and the access check; the check runs only once the
    /// base allows polling.
    /// </summary>
    protected override bool CanPoll(PlcDeviceConnection e)
    {
        if (base.CanPoll(e))
        {
            return this.accessCheck(e, GetPlcValue());
        }
        return false;
    }
}
