// Stand-in for the PLC communication library (IPS7Lnk.Advanced): a simulated PLC in the process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace IPS7Lnk.Advanced
{
    /// <summary>
    /// The memory of one simulated controller: a byte area per operand (inputs, outputs, flags,
    /// each data block, counters, timers), zero at first and growing as it is used. Values are
    /// stored big-endian as an S7 controller holds them. One memory exists per end point, shared
    /// by every device and connection that points there; nothing goes over the network.
    /// </summary>
    internal sealed class PlcMemory
    {
        private static readonly Dictionary<string, PlcMemory> memories = new Dictionary<string, PlcMemory>();
        private static readonly DateTime DateBase = new DateTime(1990, 1, 1);

        private readonly Dictionary<PlcOperand, byte[]> areas = new Dictionary<PlcOperand, byte[]>();

        public static PlcMemory Of(PlcDeviceEndPoint endPoint)
        {
            if (endPoint == null)
            {
                // WSAEADDRNOTAVAIL: no end point to reach.
                throw new PlcException(PlcStatusCode.SocketError, 10049);
            }
            string key = endPoint.ToString();
            lock (memories)
            {
                PlcMemory memory;
                if (!memories.TryGetValue(key, out memory))
                {
                    memory = new PlcMemory();
                    memories.Add(key, memory);
                }
                return memory;
            }
        }

        /// <summary>The value a type holds in zeroed memory.</summary>
        public static object GetDefault(PlcType type)
        {
            return Decode(type, new byte[type.Size]);
        }

        public int GetSize(PlcOperand operand)
        {
            lock (this.areas)
            {
                byte[] area;
                return this.areas.TryGetValue(operand, out area) ? area.Length : 0;
            }
        }

        public object Read(PlcType type)
        {
            byte[] data = new byte[type.Size];
            lock (this.areas)
            {
                byte[] area = this.GetArea(type.Address.Operand, type.Address.ByteNumber + data.Length);
                Array.Copy(area, type.Address.ByteNumber, data, 0, data.Length);
            }
            return Decode(type, data);
        }

        public void Write(PlcType type, object value)
        {
            if (value == null)
            {
                throw new PlcException(PlcStatusCode.BadDataType, 0);
            }
            int start = type.Address.ByteNumber;
            lock (this.areas)
            {
                byte[] area = this.GetArea(type.Address.Operand, start + type.Size);
                if (type.TypeCode == PlcTypeCode.Bool)
                {
                    // Bits are written into the bytes that hold them; the other bits stay.
                    bool[] bits = type.IsArray ? (bool[])Convert(value, typeof(bool[])) : new[] { (bool)Convert(value, typeof(bool)) };
                    CheckCount(type, bits.Length);
                    int first = start * 8 + Math.Max(0, type.Address.BitNumber);
                    for (int i = 0; i < bits.Length; i++)
                    {
                        int bit = first + i;
                        if (bits[i])
                        {
                            area[bit / 8] |= (byte)(1 << (bit % 8));
                        }
                        else
                        {
                            area[bit / 8] &= (byte)~(1 << (bit % 8));
                        }
                    }
                    return;
                }
                byte[] data = Encode(type, value);
                Array.Copy(data, 0, area, start, data.Length);
            }
        }

        private byte[] GetArea(PlcOperand operand, int length)
        {
            byte[] area;
            if (!this.areas.TryGetValue(operand, out area) || area.Length < length)
            {
                byte[] grown = new byte[Math.Max(length, 256)];
                if (area != null)
                {
                    Array.Copy(area, grown, area.Length);
                }
                area = grown;
                this.areas[operand] = area;
            }
            return area;
        }

        private static object Decode(PlcType type, byte[] data)
        {
            if (type.TypeCode == PlcTypeCode.Bool)
            {
                int first = Math.Max(0, type.Address.BitNumber);
                if (!type.IsArray)
                {
                    return (data[0] >> first & 1) != 0;
                }
                bool[] bits = new bool[type.Length];
                for (int i = 0; i < bits.Length; i++)
                {
                    int bit = first + i;
                    bits[i] = (data[bit / 8] >> (bit % 8) & 1) != 0;
                }
                return bits;
            }
            if (type.TypeCode == PlcTypeCode.String)
            {
                int length = Math.Min(data[1], type.Length);
                StringBuilder text = new StringBuilder(length);
                for (int i = 0; i < length; i++)
                {
                    text.Append((char)data[2 + i]);
                }
                return text.ToString();
            }
            int size = PlcType.GetByteSize(type.TypeCode);
            if (!type.IsArray)
            {
                return DecodeElement(type.TypeCode, data, 0);
            }
            Array values = Array.CreateInstance(PlcType.GetFrameworkType(type.TypeCode), type.Length);
            for (int i = 0; i < type.Length; i++)
            {
                values.SetValue(DecodeElement(type.TypeCode, data, i * size), i);
            }
            return values;
        }

        private static byte[] Encode(PlcType type, object value)
        {
            byte[] data = new byte[type.Size];
            if (type.TypeCode == PlcTypeCode.String)
            {
                string text = (string)Convert(value, typeof(string));
                if (text.Length > type.Length)
                {
                    throw new PlcException(PlcStatusCode.BadDataCount, 0);
                }
                data[0] = (byte)type.Length;
                data[1] = (byte)text.Length;
                for (int i = 0; i < text.Length; i++)
                {
                    data[2 + i] = ToByte(text[i]);
                }
                return data;
            }
            Type elementType = PlcType.GetFrameworkType(type.TypeCode);
            int size = PlcType.GetByteSize(type.TypeCode);
            if (!type.IsArray)
            {
                EncodeElement(type.TypeCode, Convert(value, elementType), data, 0);
                return data;
            }
            Array values = (Array)Convert(value, elementType.MakeArrayType());
            CheckCount(type, values.Length);
            for (int i = 0; i < values.Length; i++)
            {
                EncodeElement(type.TypeCode, values.GetValue(i), data, i * size);
            }
            return data;
        }

        private static object DecodeElement(PlcTypeCode code, byte[] data, int offset)
        {
            switch (code)
            {
                case PlcTypeCode.Byte:
                    return data[offset];
                case PlcTypeCode.Char:
                    return (char)data[offset];
                case PlcTypeCode.Int:
                    return (short)ReadUInt(data, offset, 2);
                case PlcTypeCode.Word:
                    return (ushort)ReadUInt(data, offset, 2);
                case PlcTypeCode.DInt:
                    return (int)ReadUInt(data, offset, 4);
                case PlcTypeCode.DWord:
                    return (uint)ReadUInt(data, offset, 4);
                case PlcTypeCode.Real:
                    return BitConverter.ToSingle(BitConverter.GetBytes((uint)ReadUInt(data, offset, 4)), 0);
                case PlcTypeCode.Double:
                    return (double)BitConverter.ToSingle(BitConverter.GetBytes((uint)ReadUInt(data, offset, 4)), 0);
                case PlcTypeCode.LInt:
                    return (long)ReadUInt(data, offset, 8);
                case PlcTypeCode.LWord:
                    return ReadUInt(data, offset, 8);
                case PlcTypeCode.LReal:
                    return BitConverter.Int64BitsToDouble((long)ReadUInt(data, offset, 8));
                case PlcTypeCode.Date:
                    return DateBase.AddDays(ReadUInt(data, offset, 2));
                case PlcTypeCode.Time:
                    return TimeSpan.FromMilliseconds((int)ReadUInt(data, offset, 4));
                case PlcTypeCode.TimeOfDay:
                    return TimeSpan.FromMilliseconds((uint)ReadUInt(data, offset, 4));
                case PlcTypeCode.DateTime:
                    return DecodeDateTime(data, offset);
            }
            throw new PlcException(PlcStatusCode.TypeNotSupported, 0);
        }

        private static void EncodeElement(PlcTypeCode code, object value, byte[] data, int offset)
        {
            switch (code)
            {
                case PlcTypeCode.Byte:
                    data[offset] = (byte)value;
                    return;
                case PlcTypeCode.Char:
                    data[offset] = ToByte((char)value);
                    return;
                case PlcTypeCode.Int:
                    WriteUInt(data, offset, 2, (ushort)(short)value);
                    return;
                case PlcTypeCode.Word:
                    WriteUInt(data, offset, 2, (ushort)value);
                    return;
                case PlcTypeCode.DInt:
                    WriteUInt(data, offset, 4, (uint)(int)value);
                    return;
                case PlcTypeCode.DWord:
                    WriteUInt(data, offset, 4, (uint)value);
                    return;
                case PlcTypeCode.Real:
                    WriteUInt(data, offset, 4, BitConverter.ToUInt32(BitConverter.GetBytes((float)value), 0));
                    return;
                case PlcTypeCode.Double:
                    WriteUInt(data, offset, 4, BitConverter.ToUInt32(BitConverter.GetBytes((float)(double)value), 0));
                    return;
                case PlcTypeCode.LInt:
                    WriteUInt(data, offset, 8, (ulong)(long)value);
                    return;
                case PlcTypeCode.LWord:
                    WriteUInt(data, offset, 8, (ulong)value);
                    return;
                case PlcTypeCode.LReal:
                    WriteUInt(data, offset, 8, (ulong)BitConverter.DoubleToInt64Bits((double)value));
                    return;
                case PlcTypeCode.Date:
                    double days = Math.Floor((((DateTime)value).Date - DateBase).TotalDays);
                    if (days < 0 || days > ushort.MaxValue)
                    {
                        throw new PlcException(PlcStatusCode.BadDataType, 0);
                    }
                    WriteUInt(data, offset, 2, (ulong)days);
                    return;
                case PlcTypeCode.Time:
                    double milliseconds = ((TimeSpan)value).TotalMilliseconds;
                    if (milliseconds < int.MinValue || milliseconds > int.MaxValue)
                    {
                        throw new PlcException(PlcStatusCode.BadDataType, 0);
                    }
                    WriteUInt(data, offset, 4, (uint)(int)milliseconds);
                    return;
                case PlcTypeCode.TimeOfDay:
                    TimeSpan time = (TimeSpan)value;
                    if (time < TimeSpan.Zero || time.TotalDays >= 1)
                    {
                        throw new PlcException(PlcStatusCode.BadDataType, 0);
                    }
                    WriteUInt(data, offset, 4, (uint)time.TotalMilliseconds);
                    return;
                case PlcTypeCode.DateTime:
                    EncodeDateTime((DateTime)value, data, offset);
                    return;
            }
            throw new PlcException(PlcStatusCode.TypeNotSupported, 0);
        }

        /// <summary>
        /// DATE_AND_TIME: BCD year (90..99 = 1990s, 00..89 = 2000s), month, day, hour, minute,
        /// second, milliseconds in three digits and the weekday (1 = Sunday). Zeroed memory reads as
        /// the type's first day, 1990-01-01.
        /// </summary>
        private static DateTime DecodeDateTime(byte[] data, int offset)
        {
            int year = FromBcd(data[offset]);
            int month = FromBcd(data[offset + 1]);
            int day = FromBcd(data[offset + 2]);
            if (month == 0 && day == 0)
            {
                return DateBase;
            }
            int millisecond = FromBcd(data[offset + 6]) * 10 + (data[offset + 7] >> 4);
            try
            {
                return new DateTime(year < 90 ? 2000 + year : 1900 + year, month, day,
                    FromBcd(data[offset + 3]), FromBcd(data[offset + 4]), FromBcd(data[offset + 5]), millisecond);
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new PlcException(PlcStatusCode.BadDataType, 0);
            }
        }

        private static void EncodeDateTime(DateTime value, byte[] data, int offset)
        {
            if (value.Year < 1990 || value.Year > 2089)
            {
                throw new PlcException(PlcStatusCode.BadDataType, 0);
            }
            data[offset] = ToBcd(value.Year % 100);
            data[offset + 1] = ToBcd(value.Month);
            data[offset + 2] = ToBcd(value.Day);
            data[offset + 3] = ToBcd(value.Hour);
            data[offset + 4] = ToBcd(value.Minute);
            data[offset + 5] = ToBcd(value.Second);
            data[offset + 6] = ToBcd(value.Millisecond / 10);
            data[offset + 7] = (byte)((value.Millisecond % 10) << 4 | ((int)value.DayOfWeek + 1));
        }

        private static int FromBcd(byte value)
        {
            int high = value >> 4;
            int low = value & 0x0F;
            if (high > 9 || low > 9)
            {
                throw new PlcException(PlcStatusCode.BadDataType, 0);
            }
            return high * 10 + low;
        }

        private static byte ToBcd(int value)
        {
            return (byte)((value / 10) << 4 | value % 10);
        }

        private static ulong ReadUInt(byte[] data, int offset, int size)
        {
            ulong result = 0;
            for (int i = 0; i < size; i++)
            {
                result = result << 8 | data[offset + i];
            }
            return result;
        }

        private static void WriteUInt(byte[] data, int offset, int size, ulong value)
        {
            for (int i = size - 1; i >= 0; i--)
            {
                data[offset + i] = (byte)value;
                value >>= 8;
            }
        }

        private static byte ToByte(char value)
        {
            if (value > 0xFF)
            {
                throw new PlcException(PlcStatusCode.BadDataType, 0);
            }
            return (byte)value;
        }

        private static void CheckCount(PlcType type, int count)
        {
            if (count != (type.IsArray ? type.Length : 1))
            {
                throw new PlcException(PlcStatusCode.BadDataCount, 0);
            }
        }

        /// <summary>Brings a value to the type read at the address (e.g. an int to a ushort).</summary>
        private static object Convert(object value, Type target)
        {
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            try
            {
                if (target.IsArray)
                {
                    Array source = value as Array;
                    if (source == null)
                    {
                        throw new PlcException(PlcStatusCode.BadDataType, 0);
                    }
                    Array result = Array.CreateInstance(target.GetElementType(), source.Length);
                    for (int i = 0; i < source.Length; i++)
                    {
                        result.SetValue(Convert(source.GetValue(i), target.GetElementType()), i);
                    }
                    return result;
                }
                if (target == typeof(string))
                {
                    return System.Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                if (target == typeof(TimeSpan) || target == typeof(DateTime))
                {
                    throw new PlcException(PlcStatusCode.BadDataType, 0);
                }
                return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (InvalidCastException)
            {
                throw new PlcException(PlcStatusCode.BadDataType, 0);
            }
            catch (OverflowException)
            {
                throw new PlcException(PlcStatusCode.BadDataType, 0);
            }
            catch (FormatException)
            {
                throw new PlcException(PlcStatusCode.BadDataType, 0);
            }
        }
    }
}
