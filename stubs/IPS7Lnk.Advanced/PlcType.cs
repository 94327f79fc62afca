// Stand-in for the PLC communication library (IPS7Lnk.Advanced): a simulated PLC in the process.
using System;

namespace IPS7Lnk.Advanced
{
    /// <summary>
    /// Data types of the controller. The product's VariableType mirrors these numbers.
    /// </summary>
    public enum PlcTypeCode
    {
        Bool = 0,
        Byte = 1,
        Char = 2,
        Int = 3,
        Word = 4,
        DInt = 5,
        DWord = 6,
        Real = 7,
        Double = 8,
        LInt = 9,
        LWord = 10,
        LReal = 11,
        Date = 12,
        Time = 13,
        TimeOfDay = 14,
        DateTime = 15,
        String = 16,
    }

    /// <summary>
    /// A typed location: the type code, the address and, for arrays, the element count (for a
    /// string, the maximum number of characters). Equal by value.
    /// </summary>
    public sealed class PlcType : IEquatable<PlcType>
    {
        public PlcType(PlcTypeCode typeCode, PlcAddress address)
            : this(typeCode, address, 1, false)
        {
        }

        public PlcType(PlcTypeCode typeCode, PlcAddress address, int length, bool isArray)
        {
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }
            if (length < 0 || (typeCode == PlcTypeCode.String && length > 254))
            {
                throw new ArgumentOutOfRangeException("length");
            }
            this.TypeCode = typeCode;
            this.Address = address;
            this.Length = length;
            this.IsArray = isArray;
        }

        public PlcTypeCode TypeCode { get; private set; }

        public PlcAddress Address { get; private set; }

        public int Length { get; private set; }

        public bool IsArray { get; private set; }

        /// <summary>The type the values are read as (an array of it for arrays).</summary>
        public Type FrameworkType
        {
            get
            {
                Type element = GetFrameworkType(this.TypeCode);
                return this.IsArray ? element.MakeArrayType() : element;
            }
        }

        /// <summary>Bytes taken in the controller's memory.</summary>
        public int Size
        {
            get
            {
                if (this.TypeCode == PlcTypeCode.String)
                {
                    return this.Length + 2;
                }
                if (!this.IsArray)
                {
                    return GetByteSize(this.TypeCode);
                }
                if (this.TypeCode == PlcTypeCode.Bool)
                {
                    return (Math.Max(0, this.Address.BitNumber) + this.Length + 7) / 8;
                }
                return GetByteSize(this.TypeCode) * this.Length;
            }
        }

        /// <summary>Size of the raw type in bits, comparable with <see cref="GetSize(PlcTypeCode)"/>.</summary>
        public static int GetSize(PlcRawType rawType)
        {
            return rawType == PlcRawType.Bit ? 1 : PlcRawTypes.GetSize(rawType) * 8;
        }

        /// <summary>Size of one value of the type in bits (a string counts one character).</summary>
        public static int GetSize(PlcTypeCode typeCode)
        {
            return typeCode == PlcTypeCode.Bool ? 1 : GetByteSize(typeCode) * 8;
        }

        public static PlcRawType GetRawType(PlcTypeCode typeCode)
        {
            switch (typeCode)
            {
                case PlcTypeCode.Bool:
                    return PlcRawType.Bit;
                case PlcTypeCode.Byte:
                case PlcTypeCode.Char:
                case PlcTypeCode.DateTime:
                case PlcTypeCode.String:
                    return PlcRawType.Byte;
                case PlcTypeCode.Int:
                case PlcTypeCode.Word:
                case PlcTypeCode.Date:
                    return PlcRawType.Word;
                case PlcTypeCode.LInt:
                case PlcTypeCode.LWord:
                case PlcTypeCode.LReal:
                    return PlcRawType.LWord;
                default:
                    return PlcRawType.DWord;
            }
        }

        public PlcType Relocate(int operandOffset, int byteOffset)
        {
            return new PlcType(this.TypeCode, this.Address.Offset(operandOffset, byteOffset), this.Length, this.IsArray);
        }

        public bool Equals(PlcType other)
        {
            return !ReferenceEquals(other, null)
                && other.TypeCode == this.TypeCode
                && other.Address == this.Address
                && other.Length == this.Length
                && other.IsArray == this.IsArray;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PlcType);
        }

        public override int GetHashCode()
        {
            return this.Address.GetHashCode() ^ ((int)this.TypeCode << 20) ^ (this.Length << 8) ^ (this.IsArray ? 1 : 0);
        }

        public static bool operator ==(PlcType left, PlcType right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(PlcType left, PlcType right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            if (this.IsArray || this.TypeCode == PlcTypeCode.String)
            {
                return string.Format("{0}[{1}] {2}", this.TypeCode, this.Length, this.Address);
            }
            return string.Format("{0} {1}", this.TypeCode, this.Address);
        }

        internal static int GetByteSize(PlcTypeCode typeCode)
        {
            switch (typeCode)
            {
                case PlcTypeCode.Bool:
                case PlcTypeCode.Byte:
                case PlcTypeCode.Char:
                case PlcTypeCode.String:
                    return 1;
                case PlcTypeCode.Int:
                case PlcTypeCode.Word:
                case PlcTypeCode.Date:
                    return 2;
                case PlcTypeCode.LInt:
                case PlcTypeCode.LWord:
                case PlcTypeCode.LReal:
                case PlcTypeCode.DateTime:
                    return 8;
                default:
                    return 4;
            }
        }

        internal static Type GetFrameworkType(PlcTypeCode typeCode)
        {
            switch (typeCode)
            {
                case PlcTypeCode.Bool: return typeof(bool);
                case PlcTypeCode.Byte: return typeof(byte);
                case PlcTypeCode.Char: return typeof(char);
                case PlcTypeCode.Int: return typeof(short);
                case PlcTypeCode.Word: return typeof(ushort);
                case PlcTypeCode.DInt: return typeof(int);
                case PlcTypeCode.DWord: return typeof(uint);
                case PlcTypeCode.Real: return typeof(float);
                case PlcTypeCode.Double: return typeof(double);
                case PlcTypeCode.LInt: return typeof(long);
                case PlcTypeCode.LWord: return typeof(ulong);
                case PlcTypeCode.LReal: return typeof(double);
                case PlcTypeCode.Date: return typeof(DateTime);
                case PlcTypeCode.Time: return typeof(TimeSpan);
                case PlcTypeCode.TimeOfDay: return typeof(TimeSpan);
                case PlcTypeCode.DateTime: return typeof(DateTime);
                default: return typeof(string);
            }
        }
    }
}
