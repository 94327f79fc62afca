using Lorvirix.S7FileLogger;

using IPS7Lnk.Advanced;

using System;

public static class VariableTypeExtensions
{
    /// <summary>
    /// Maps each logger variable type to the PLC raw type that carries it; any type not listed
    /// throws ArgumentException.
    /// </summary>
    public static PlcRawType GetPlcRawType(VariableType e)
    {
        if (e == VariableType.Bool)
        {
            return PlcRawType.Bit;
        }
        if (e == VariableType.Byte || e == VariableType.Char || e == VariableType.DateTime || e == VariableType.String)
        {
            return PlcRawType.Byte;
        }
        if (e == VariableType.Int || e == VariableType.Word || e == VariableType.Date)
        {
            return PlcRawType.Word;
        }
        if (e == VariableType.DInt || e == VariableType.DWord || e == VariableType.Real || e == VariableType.Double || e == VariableType.Time || e == VariableType.TimeOfDay)
        {
            return PlcRawType.DWord;
        }
        if (e == VariableType.LInt || e == VariableType.LWord || e == VariableType.LReal)
        {
            return PlcRawType.LWord;
        }
        throw new ArgumentException();
    }
    /// <summary>
    /// Size of the raw type for the variable type, so a type without a mapping throws here as well.
    /// </summary>
    public static int GetSize(VariableType e, bool useExtensions)
    {
        return PlcRawTypes.GetSize(GetPlcRawType(e), useExtensions);
    }
}
