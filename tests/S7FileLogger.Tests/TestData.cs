using IPS7Lnk.Advanced;
using Lorvirix.S7FileLogger;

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
