/*
 * Event data carrying one exception, read back through Error; null is stored as given.
 */
using System;

internal sealed class ExceptionEventArgs : EventArgs
{
    private Exception exception;

    public ExceptionEventArgs(Exception e)
    {
        exception = e;
    }

    public Exception Error
    {
        get
        { return this.exception; }
    }
}
