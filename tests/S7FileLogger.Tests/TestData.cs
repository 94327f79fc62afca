using IPS7Lnk.Advanced;
using Lorvirix.S7FileLogger;
using Xunit;

// The test classes run one after another: the program holds one progress state per process, and a
// window that one class is still building would otherwise get the progress of another's save.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace S7FileLogger.Tests
{
    internal static class TestData
    {
        public static LoggedVariable Variable(string name, VariableType type, string address)
        {
            LoggedVariable variable = new LoggedVariable(name);
            variable.DataType = type;
            variable.Address = PlcAddress.Parse(address);
            return variable;
        }
    }
}
