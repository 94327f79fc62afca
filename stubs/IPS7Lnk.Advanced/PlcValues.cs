// Stand-in for the PLC communication library (IPS7Lnk.Advanced): a simulated PLC in the process.
using System;
using System.Collections;

namespace IPS7Lnk.Advanced
{
    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(object oldValue, object newValue)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }

    public class ValueChangedEventArgs<T> : ValueChangedEventArgs
    {
        public ValueChangedEventArgs(T oldValue, T newValue)
            : base(oldValue, newValue)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public new T OldValue { get; private set; }

        public new T NewValue { get; private set; }
    }

    /// <summary>A value at a controller address, holding what was last read or set.</summary>
    public interface IPlcValue
    {
        PlcType Type { get; }

        object Value { get; }

        PlcStatus Status { get; }

        string Name { get; }

        event EventHandler<ValueChangedEventArgs> Changed;

        object GetValue(PlcDeviceConnection connection);
    }

    public interface IPlcValue<T> : IPlcValue
    {
        new T Value { get; set; }

        new T GetValue(PlcDeviceConnection connection);
    }

    /// <summary>
    /// Base of the typed values. Setting a different value (arrays compared element by element)
    /// raises Changed.
    /// </summary>
    public abstract class PlcValue<T> : IPlcValue<T>
    {
        private T value;
        private PlcStatus status;
        private EventHandler<ValueChangedEventArgs> untypedChanged;

        protected PlcValue(PlcTypeCode typeCode, PlcAddress address)
            : this(new PlcType(typeCode, address))
        {
        }

        protected PlcValue(PlcTypeCode typeCode, PlcAddress address, int length, bool isArray)
            : this(new PlcType(typeCode, address, length, isArray))
        {
        }

        private PlcValue(PlcType type)
        {
            this.Type = type;
            this.status = new PlcStatus();
            this.value = (T)PlcMemory.GetDefault(type);
        }

        public event EventHandler<ValueChangedEventArgs<T>> Changed;

        event EventHandler<ValueChangedEventArgs> IPlcValue.Changed
        {
            add { this.untypedChanged += value; }
            remove { this.untypedChanged -= value; }
        }

        public PlcType Type { get; private set; }

        public string Name { get; set; }

        public PlcStatus Status
        {
            get { return this.status; }
        }

        public T Value
        {
            get
            {
                return this.value;
            }
            set
            {
                T oldValue = this.value;
                this.value = value;
                if (!AreEqual(oldValue, value))
                {
                    this.OnChanged(new ValueChangedEventArgs<T>(oldValue, value));
                }
            }
        }

        object IPlcValue.Value
        {
            get { return this.value; }
        }

        /// <summary>Reads the value through the connection, keeps it and returns it.</summary>
        public T GetValue(PlcDeviceConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }
            try
            {
                this.Value = (T)connection.ReadValue(this.Type);
                this.status = new PlcStatus();
            }
            catch (PlcException exception)
            {
                this.status = new PlcStatus(exception.Code, exception.SocketCode);
                throw;
            }
            return this.value;
        }

        object IPlcValue.GetValue(PlcDeviceConnection connection)
        {
            return this.GetValue(connection);
        }

        public override string ToString()
        {
            object shown = this.value;
            IEnumerable items = shown as IEnumerable;
            if (items != null && !(shown is string))
            {
                shown = string.Join(", ", System.Linq.Enumerable.Cast<object>(items));
            }
            return string.Format("{0} = {1}", this.Type, shown);
        }

        protected virtual void OnChanged(ValueChangedEventArgs<T> e)
        {
            EventHandler<ValueChangedEventArgs<T>> typed = this.Changed;
            if (typed != null)
            {
                typed(this, e);
            }
            EventHandler<ValueChangedEventArgs> untyped = this.untypedChanged;
            if (untyped != null)
            {
                untyped(this, e);
            }
        }

        private static bool AreEqual(T left, T right)
        {
            IList leftItems = left as IList;
            IList rightItems = right as IList;
            if (leftItems != null && rightItems != null)
            {
                if (leftItems.Count != rightItems.Count)
                {
                    return false;
                }
                for (int i = 0; i < leftItems.Count; i++)
                {
                    if (!Equals(leftItems[i], rightItems[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            return Equals(left, right);
        }
    }

    public sealed class PlcBoolean : PlcValue<bool>
    {
        public PlcBoolean(PlcAddress address) : base(PlcTypeCode.Bool, address) { }
    }

    public sealed class PlcByte : PlcValue<byte>
    {
        public PlcByte(PlcAddress address) : base(PlcTypeCode.Byte, address) { }
    }

    public sealed class PlcChar : PlcValue<char>
    {
        public PlcChar(PlcAddress address) : base(PlcTypeCode.Char, address) { }
    }

    public sealed class PlcInt16 : PlcValue<short>
    {
        public PlcInt16(PlcAddress address) : base(PlcTypeCode.Int, address) { }
    }

    public sealed class PlcUInt16 : PlcValue<ushort>
    {
        public PlcUInt16(PlcAddress address) : base(PlcTypeCode.Word, address) { }
    }

    public sealed class PlcInt32 : PlcValue<int>
    {
        public PlcInt32(PlcAddress address) : base(PlcTypeCode.DInt, address) { }
    }

    public sealed class PlcUInt32 : PlcValue<uint>
    {
        public PlcUInt32(PlcAddress address) : base(PlcTypeCode.DWord, address) { }
    }

    public sealed class PlcInt64 : PlcValue<long>
    {
        public PlcInt64(PlcAddress address) : base(PlcTypeCode.LInt, address) { }
    }

    public sealed class PlcUInt64 : PlcValue<ulong>
    {
        public PlcUInt64(PlcAddress address) : base(PlcTypeCode.LWord, address) { }
    }

    public sealed class PlcReal : PlcValue<float>
    {
        public PlcReal(PlcAddress address) : base(PlcTypeCode.Real, address) { }
    }

    /// <summary>A 4-byte REAL read as double.</summary>
    public sealed class PlcDouble : PlcValue<double>
    {
        public PlcDouble(PlcAddress address) : base(PlcTypeCode.Double, address) { }
    }

    public sealed class PlcLReal : PlcValue<double>
    {
        public PlcLReal(PlcAddress address) : base(PlcTypeCode.LReal, address) { }
    }

    public sealed class PlcDate : PlcValue<DateTime>
    {
        public PlcDate(PlcAddress address) : base(PlcTypeCode.Date, address) { }
    }

    public sealed class PlcDateTime : PlcValue<DateTime>
    {
        public PlcDateTime(PlcAddress address) : base(PlcTypeCode.DateTime, address) { }
    }

    public sealed class PlcTime : PlcValue<TimeSpan>
    {
        public PlcTime(PlcAddress address) : base(PlcTypeCode.Time, address) { }
    }

    public sealed class PlcTimeOfDay : PlcValue<TimeSpan>
    {
        public PlcTimeOfDay(PlcAddress address) : base(PlcTypeCode.TimeOfDay, address) { }
    }

    /// <summary>An S7 string: maximum length byte, current length byte, then the characters.</summary>
    public sealed class PlcString : PlcValue<string>
    {
        public PlcString(PlcAddress address, int length) : base(PlcTypeCode.String, address, length, false) { }
    }

    public sealed class PlcBooleanArray : PlcValue<bool[]>
    {
        public PlcBooleanArray(PlcAddress address, int length) : base(PlcTypeCode.Bool, address, length, true) { }
    }

    public sealed class PlcByteArray : PlcValue<byte[]>
    {
        public PlcByteArray(PlcAddress address, int length) : base(PlcTypeCode.Byte, address, length, true) { }
    }

    public sealed class PlcCharArray : PlcValue<char[]>
    {
        public PlcCharArray(PlcAddress address, int length) : base(PlcTypeCode.Char, address, length, true) { }
    }

    public sealed class PlcInt16Array : PlcValue<short[]>
    {
        public PlcInt16Array(PlcAddress address, int length) : base(PlcTypeCode.Int, address, length, true) { }
    }

    public sealed class PlcUInt16Array : PlcValue<ushort[]>
    {
        public PlcUInt16Array(PlcAddress address, int length) : base(PlcTypeCode.Word, address, length, true) { }
    }

    public sealed class PlcInt32Array : PlcValue<int[]>
    {
        public PlcInt32Array(PlcAddress address, int length) : base(PlcTypeCode.DInt, address, length, true) { }
    }

    public sealed class PlcUInt32Array : PlcValue<uint[]>
    {
        public PlcUInt32Array(PlcAddress address, int length) : base(PlcTypeCode.DWord, address, length, true) { }
    }

    public sealed class PlcInt64Array : PlcValue<long[]>
    {
        public PlcInt64Array(PlcAddress address, int length) : base(PlcTypeCode.LInt, address, length, true) { }
    }

    public sealed class PlcUInt64Array : PlcValue<ulong[]>
    {
        public PlcUInt64Array(PlcAddress address, int length) : base(PlcTypeCode.LWord, address, length, true) { }
    }

    public sealed class PlcRealArray : PlcValue<float[]>
    {
        public PlcRealArray(PlcAddress address, int length) : base(PlcTypeCode.Real, address, length, true) { }
    }

    public sealed class PlcDoubleArray : PlcValue<double[]>
    {
        public PlcDoubleArray(PlcAddress address, int length) : base(PlcTypeCode.Double, address, length, true) { }
    }

    public sealed class PlcLRealArray : PlcValue<double[]>
    {
        public PlcLRealArray(PlcAddress address, int length) : base(PlcTypeCode.LReal, address, length, true) { }
    }
}
