// Stand-in for the PLC communication library (IPS7Lnk.Advanced): a simulated PLC in the process.
using System;
using System.Collections.Generic;

namespace IPS7Lnk.Advanced
{
    public enum PlcDeviceConnectionState
    {
        Closed = 0,
        Connected = 1,
        Faulted = 2,
    }

    /// <summary>
    /// A link to a device's simulated memory. Reads and writes need the link to be open; every
    /// failure is a <see cref="PlcException"/>. Safe to use from several threads.
    /// </summary>
    public class PlcDeviceConnection : IDisposable
    {
        public const int DefaultTimeout = 5000;

        private readonly IPlcDevice device;
        private readonly object syncRoot = new object();
        private readonly Dictionary<PlcType, PlcStatus> statuses = new Dictionary<PlcType, PlcStatus>();
        private PlcDeviceConnectionState state;

        internal PlcDeviceConnection(IPlcDevice device)
        {
            this.device = device;
            this.state = PlcDeviceConnectionState.Closed;
            this.ConnectTimeout = DefaultTimeout;
            this.ReceiveTimeout = DefaultTimeout;
            this.TransmitTimeout = DefaultTimeout;
            this.BreakDetectionTimeout = DefaultTimeout;
        }

        /// <summary>Whether connections are pooled; the simulated link has nothing to pool.</summary>
        public static bool UsePool { get; set; }

        public IPlcDevice Device
        {
            get { return this.device; }
        }

        public PlcDeviceConnectionState State
        {
            get { return this.state; }
        }

        public bool IsConnected
        {
            get { return this.state == PlcDeviceConnectionState.Connected; }
        }

        public int ConnectTimeout { get; set; }

        public int ReceiveTimeout { get; set; }

        public int TransmitTimeout { get; set; }

        public int BreakDetectionTimeout { get; set; }

        public bool UseBreakDetection { get; set; }

        /// <summary>Opens the link; an open link stays as it is.</summary>
        public void Open()
        {
            this.Connect();
        }

        public void Connect()
        {
            lock (this.syncRoot)
            {
                if (this.state != PlcDeviceConnectionState.Connected)
                {
                    PlcMemory.Of(this.device.EndPoint);
                    this.state = PlcDeviceConnectionState.Connected;
                }
            }
        }

        public void Close()
        {
            lock (this.syncRoot)
            {
                this.state = PlcDeviceConnectionState.Closed;
                this.statuses.Clear();
            }
        }

        public void Dispose()
        {
            this.Close();
        }

        /// <summary>One value per type, in order: the framework value, or an array for arrays.</summary>
        public object[] ReadValues(IEnumerable<PlcType> types)
        {
            if (types == null)
            {
                throw new ArgumentNullException("types");
            }
            List<object> values = new List<object>();
            foreach (PlcType type in types)
            {
                values.Add(this.ReadValue(type));
            }
            return values.ToArray();
        }

        /// <summary>Reads each value, which also keeps what was read.</summary>
        public T[] ReadValues<T>(IEnumerable<IPlcValue<T>> values)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            List<T> result = new List<T>();
            foreach (IPlcValue<T> value in values)
            {
                result.Add(value.GetValue(this));
            }
            return result.ToArray();
        }

        /// <summary>The status of the last read of the type; no error when it was not read.</summary>
        public PlcStatus GetStatus(PlcType type)
        {
            lock (this.syncRoot)
            {
                PlcStatus status;
                if (type != null && this.statuses.TryGetValue(type, out status))
                {
                    return status;
                }
                return new PlcStatus();
            }
        }

        public bool ReadBoolean(PlcAddress address)
        {
            return (bool)this.ReadValue(new PlcType(PlcTypeCode.Bool, address));
        }

        public void WriteValue<T>(IPlcValue<T> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            this.Write(value.Type, value.Value);
        }

        public void WriteBoolean(PlcAddress address, bool value)
        {
            this.Write(new PlcType(PlcTypeCode.Bool, address), value);
        }

        public void WriteByte(PlcAddress address, byte value)
        {
            this.Write(new PlcType(PlcTypeCode.Byte, address), value);
        }

        public void WriteUInt16(PlcAddress address, ushort value)
        {
            this.Write(new PlcType(PlcTypeCode.Word, address), value);
        }

        public void WriteUInt32(PlcAddress address, uint value)
        {
            this.Write(new PlcType(PlcTypeCode.DWord, address), value);
        }

        public void WriteUInt64(PlcAddress address, ulong value)
        {
            this.Write(new PlcType(PlcTypeCode.LWord, address), value);
        }

        internal object ReadValue(PlcType type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            lock (this.syncRoot)
            {
                try
                {
                    object value = this.GetMemory().Read(type);
                    this.statuses[type] = new PlcStatus();
                    return value;
                }
                catch (PlcException exception)
                {
                    this.statuses[type] = new PlcStatus(exception.Code, exception.SocketCode);
                    throw;
                }
            }
        }

        private void Write(PlcType type, object value)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            lock (this.syncRoot)
            {
                this.GetMemory().Write(type, value);
            }
        }

        private PlcMemory GetMemory()
        {
            if (this.state != PlcDeviceConnectionState.Connected)
            {
                // WSAENOTCONN: the link is not open.
                throw new PlcException(PlcStatusCode.SocketError, 10057);
            }
            return PlcMemory.Of(this.device.EndPoint);
        }
    }
}
