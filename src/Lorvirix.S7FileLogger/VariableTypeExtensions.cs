/*
 * Maps each VariableType to the PlcRawType that holds it: Bool to Bit; Byte, Char, DateTime and
 * String to Byte; Int, Word and Date to Word; DInt, DWord, Real, Double, Time and TimeOfDay to
 * DWord; LInt, LWord and LReal to LWord. Any other type throws ArgumentException. GetSize passes
 * the raw type to PlcRawTypes.GetSize, so it throws for the same types.
 */
using Lorvirix.S7FileLogger;

using IPS7Lnk.Advanced;

using System;

public static class VariableTypeExtensions
{
    public static PlcRawType GetPlcRawType(VariableType type)
    {
        if (type == VariableType.Bool)
        {
            return PlcRawType.Bit;
        }
        if (type == VariableType.Byte || type == VariableType.Char || type == VariableType.DateTime || type == VariableType.String)
        {
            return PlcRawType.Byte;
        }
        if (type == VariableType.Int || type == VariableType.Word || type == VariableType.Date)
        {
            return PlcRawType.Word;
        }
        if (type == VariableType.DInt || type == VariableType.DWord || type == VariableType.Real || type == VariableType.Double || type == VariableType.Time || type == VariableType.TimeOfDay)
        {
            return PlcRawType.DWord;
        }
        if (type == VariableType.LInt || type == VariableType.LWord || type == VariableType.LReal)
        {
            return PlcRawType.LWord;
        }
        throw new ArgumentException();
    }
    public static int GetSize(VariableType type, bool useExtensions)
    {
        return PlcRawTypes.GetSize(GetPlcRawType(type), useExtensions);
    }
}
