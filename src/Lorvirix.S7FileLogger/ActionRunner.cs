internal sealed class ActionRunner : PlcConnectionBase
{
    public ActionRunner(string name) : base(name)
    {
    }

    /// <summary>
    /// Polls the devices immediately whenever it is called, with no condition of its own.
    /// </summary>
    public void Execute()
    {
        this.PollDevices();
    }
}
