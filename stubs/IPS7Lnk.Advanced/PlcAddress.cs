// Stand-in for the PLC communication library (IPS7Lnk.Advanced): a simulated PLC in the process.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace IPS7Lnk.Advanced
{
    /// <summary>Memory areas; the numbers match the address editor's list.</summary>
    public enum PlcOperandType
    {
        Input = 0,
        PeripheryInput = 1,
        Output = 2,
        PeripheryOutput = 3,
        Flag = 4,
        DataBlock = 5,
        Counter = 6,
        Timer = 7,
    }

    /// <summary>Access widths; the numbers match the address editor's list.</summary>
    public enum PlcRawType
    {
        Bit = 0,
        Byte = 1,
        Word = 2,
        DWord = 3,
        LWord = 4,
    }

    public enum PlcOperandStandard
    {
        Siemens = 0,
    }

    public enum PlcAddressFormat
    {
        FullQualified = 0,
    }

    public static class PlcRawTypes
    {
        /// <summary>Bytes taken by one value of the raw type (a bit occupies its byte).</summary>
        public static int GetSize(PlcRawType rawType)
        {
            return GetSize(rawType, true);
        }

        /// <summary>
        /// As <see cref="GetSize(PlcRawType)"/>; without extensions the 64-bit width, which classic
        /// controllers lack, is not supported.
        /// </summary>
        public static int GetSize(PlcRawType rawType, bool useExtensions)
        {
            switch (rawType)
            {
                case PlcRawType.Bit:
                case PlcRawType.Byte:
                    return 1;
                case PlcRawType.Word:
                    return 2;
                case PlcRawType.DWord:
                    return 4;
                case PlcRawType.LWord:
                    if (!useExtensions)
                    {
                        throw new PlcException(PlcStatusCode.TypeNotSupported, 0);
                    }
                    return 8;
            }
            throw new ArgumentOutOfRangeException("rawType");
        }
    }

    /// <summary>A memory area with its number (the data block number; 0 for the other areas).</summary>
    public sealed class PlcOperand : IEquatable<PlcOperand>
    {
        public PlcOperand(PlcOperandType type, int number)
        {
            if (number < 0 || number > 65535)
            {
                throw new ArgumentOutOfRangeException("number");
            }
            this.Type = type;
            this.Number = type == PlcOperandType.DataBlock ? number : 0;
        }

        public PlcOperandType Type { get; private set; }

        public int Number { get; private set; }

        public static PlcOperand DataBlock(int number)
        {
            return new PlcOperand(PlcOperandType.DataBlock, number);
        }

        public bool Equals(PlcOperand other)
        {
            return !ReferenceEquals(other, null) && other.Type == this.Type && other.Number == this.Number;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PlcOperand);
        }

        public override int GetHashCode()
        {
            return ((int)this.Type << 16) ^ this.Number;
        }

        public static bool operator ==(PlcOperand left, PlcOperand right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(PlcOperand left, PlcOperand right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            if (this.Type == PlcOperandType.DataBlock)
            {
                return "DB" + this.Number.ToString(CultureInfo.InvariantCulture);
            }
            return PlcAddress.GetAreaText(this.Type);
        }
    }

    /// <summary>
    /// An address in Siemens notation, e.g. "DB1.DBX 0.0", "DB1.DBW 2", "M 0.0", "MW 10", "EB 3",
    /// "PEW 256", "ZW 4". Parsing also takes the English areas (I, Q, PI, PQ, C), "Z n"/"T n" as a
    /// word and text without the blank. <see cref="BitNumber"/> is -1 unless the raw type is Bit.
    /// </summary>
    public sealed class PlcAddress : IEquatable<PlcAddress>
    {
        private static readonly Regex DataBlockPattern = new Regex(
            @"^DB(\d+)\.DB([XBWDL])\s*(\d+)(?:\.(\d+))?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private static readonly Regex AreaPattern = new Regex(
            @"^(PE|PI|PA|PQ|E|I|A|Q|M|Z|C|T)([BWDL])?\s*(\d+)(?:\.(\d+))?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        // The settings' default addresses ("AWTA<block> <byte>") stand for a word in a data block.
        private static readonly Regex DefaultPattern = new Regex(
            @"^AWTA(\d+)\s+(\d+)$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private readonly PlcOperand operand;
        private readonly PlcRawType rawType;
        private readonly int byteNumber;
        private readonly int bitNumber;

        public PlcAddress(PlcOperand operand, PlcRawType rawType, int byteNumber, int bitNumber)
        {
            if (operand == null)
            {
                throw new ArgumentNullException("operand");
            }
            if (byteNumber < 0 || byteNumber > 65535)
            {
                throw new ArgumentOutOfRangeException("byteNumber");
            }
            if (rawType == PlcRawType.Bit && (bitNumber < 0 || bitNumber > 7))
            {
                throw new ArgumentOutOfRangeException("bitNumber");
            }
            this.operand = operand;
            this.rawType = rawType;
            this.byteNumber = byteNumber;
            this.bitNumber = rawType == PlcRawType.Bit ? bitNumber : -1;
        }

        public PlcAddress(PlcOperand operand, PlcRawType rawType, int byteNumber)
            : this(operand, rawType, byteNumber, 0)
        {
        }

        public PlcAddress(PlcOperandType operandType, int operandNumber, PlcRawType rawType, int byteNumber, int bitNumber)
            : this(new PlcOperand(operandType, operandNumber), rawType, byteNumber, bitNumber)
        {
        }

        public PlcAddress(PlcOperandType operandType, int operandNumber, PlcRawType rawType, int byteNumber)
            : this(new PlcOperand(operandType, operandNumber), rawType, byteNumber, 0)
        {
        }

        public PlcAddress(PlcOperandType operandType, PlcRawType rawType, int byteNumber, int bitNumber)
            : this(new PlcOperand(operandType, 0), rawType, byteNumber, bitNumber)
        {
        }

        public PlcAddress(PlcOperandType operandType, PlcRawType rawType, int byteNumber)
            : this(new PlcOperand(operandType, 0), rawType, byteNumber, 0)
        {
        }

        public PlcOperand Operand
        {
            get { return this.operand; }
        }

        public PlcOperandType OperandType
        {
            get { return this.operand.Type; }
        }

        public int OperandNumber
        {
            get { return this.operand.Number; }
        }

        public PlcRawType RawType
        {
            get { return this.rawType; }
        }

        public int ByteNumber
        {
            get { return this.byteNumber; }
        }

        public int BitNumber
        {
            get { return this.bitNumber; }
        }

        public PlcAddress Offset(int operandOffset, int byteOffset)
        {
            return this.Offset(operandOffset, byteOffset, 0);
        }

        /// <summary>Moves the address; bits carry into the byte (e.g. 0.7 plus 1 bit is 1.0).</summary>
        public PlcAddress Offset(int operandOffset, int byteOffset, int bitOffset)
        {
            int number = this.OperandNumber;
            if (this.OperandType == PlcOperandType.DataBlock)
            {
                number += operandOffset;
            }
            int bits = (this.byteNumber + byteOffset) * 8 + Math.Max(0, this.bitNumber) + bitOffset;
            if (bits < 0)
            {
                throw new ArgumentOutOfRangeException("byteOffset");
            }
            return new PlcAddress(new PlcOperand(this.OperandType, number), this.rawType, bits / 8, bits % 8);
        }

        public static PlcAddress Parse(string value)
        {
            PlcAddress result;
            if (!TryParse(value, out result))
            {
                throw new FormatException("Not a PLC address: " + value);
            }
            return result;
        }

        public static bool TryParse(string value, out PlcAddress result)
        {
            result = null;
            if (value == null)
            {
                return false;
            }
            string text = value.Trim();
            try
            {
                Match match = DataBlockPattern.Match(text);
                if (match.Success)
                {
                    PlcRawType rawType = GetRawType(match.Groups[2].Value);
                    bool hasBit = match.Groups[4].Success;
                    if (hasBit != (rawType == PlcRawType.Bit))
                    {
                        return false;
                    }
                    result = new PlcAddress(PlcOperandType.DataBlock, ToInt(match.Groups[1].Value), rawType,
                        ToInt(match.Groups[3].Value), hasBit ? ToInt(match.Groups[4].Value) : 0);
                    return true;
                }

                match = AreaPattern.Match(text);
                if (match.Success)
                {
                    PlcOperandType operandType = GetOperandType(match.Groups[1].Value.ToUpperInvariant());
                    bool hasBit = match.Groups[4].Success;
                    PlcRawType rawType;
                    if (match.Groups[2].Success)
                    {
                        if (hasBit)
                        {
                            return false;
                        }
                        rawType = GetRawType(match.Groups[2].Value);
                    }
                    else if (hasBit)
                    {
                        rawType = PlcRawType.Bit;
                    }
                    else if (operandType == PlcOperandType.Counter || operandType == PlcOperandType.Timer)
                    {
                        rawType = PlcRawType.Word;
                    }
                    else
                    {
                        return false;
                    }
                    result = new PlcAddress(operandType, rawType, ToInt(match.Groups[3].Value), hasBit ? ToInt(match.Groups[4].Value) : 0);
                    return true;
                }

                match = DefaultPattern.Match(text);
                if (match.Success)
                {
                    result = new PlcAddress(PlcOperandType.DataBlock, ToInt(match.Groups[1].Value), PlcRawType.Word, ToInt(match.Groups[2].Value));
                    return true;
                }
            }
            catch (ArgumentException)
            {
                // Numbers out of range.
            }
            catch (OverflowException)
            {
            }
            return false;
        }

        public static explicit operator PlcAddress(string value)
        {
            return Parse(value);
        }

        public bool Equals(PlcAddress other)
        {
            return !ReferenceEquals(other, null)
                && other.operand == this.operand
                && other.rawType == this.rawType
                && other.byteNumber == this.byteNumber
                && other.bitNumber == this.bitNumber;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PlcAddress);
        }

        public override int GetHashCode()
        {
            return this.operand.GetHashCode() ^ ((int)this.rawType << 24) ^ (this.byteNumber << 3) ^ (this.bitNumber & 7);
        }

        public static bool operator ==(PlcAddress left, PlcAddress right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(PlcAddress left, PlcAddress right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return this.ToString(PlcOperandStandard.Siemens, PlcAddressFormat.FullQualified);
        }

        public string ToString(PlcOperandStandard standard, PlcAddressFormat format)
        {
            string position = this.byteNumber.ToString(CultureInfo.InvariantCulture);
            if (this.rawType == PlcRawType.Bit)
            {
                position += "." + this.bitNumber.ToString(CultureInfo.InvariantCulture);
            }
            if (this.OperandType == PlcOperandType.DataBlock)
            {
                return this.operand + ".DB" + "XBWDL"[(int)this.rawType] + " " + position;
            }
            string width = this.rawType == PlcRawType.Bit ? string.Empty : "BWDL"[(int)this.rawType - 1].ToString();
            return GetAreaText(this.OperandType) + width + " " + position;
        }

        internal static string GetAreaText(PlcOperandType type)
        {
            switch (type)
            {
                case PlcOperandType.Input: return "E";
                case PlcOperandType.PeripheryInput: return "PE";
                case PlcOperandType.Output: return "A";
                case PlcOperandType.PeripheryOutput: return "PA";
                case PlcOperandType.Flag: return "M";
                case PlcOperandType.DataBlock: return "DB";
                case PlcOperandType.Counter: return "Z";
                default: return "T";
            }
        }

        private static PlcOperandType GetOperandType(string area)
        {
            switch (area)
            {
                case "E": case "I": return PlcOperandType.Input;
                case "PE": case "PI": return PlcOperandType.PeripheryInput;
                case "A": case "Q": return PlcOperandType.Output;
                case "PA": case "PQ": return PlcOperandType.PeripheryOutput;
                case "M": return PlcOperandType.Flag;
                case "Z": case "C": return PlcOperandType.Counter;
                default: return PlcOperandType.Timer;
            }
        }

        private static PlcRawType GetRawType(string width)
        {
            switch (width.ToUpperInvariant())
            {
                case "X": return PlcRawType.Bit;
                case "B": return PlcRawType.Byte;
                case "W": return PlcRawType.Word;
                case "D": return PlcRawType.DWord;
                default: return PlcRawType.LWord;
            }
        }

        private static int ToInt(string digits)
        {
            return int.Parse(digits, NumberStyles.None, CultureInfo.InvariantCulture);
        }
    }
}
