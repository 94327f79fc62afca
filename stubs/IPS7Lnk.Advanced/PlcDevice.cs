// Stand-in for the PLC communication library (IPS7Lnk.Advanced): a simulated PLC in the process.
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Net;

namespace IPS7Lnk.Advanced
{
    /// <summary>Where a controller is reached; its text also names the simulated memory.</summary>
    public abstract class PlcDeviceEndPoint
    {
    }

    /// <summary>
    /// An IP address with rack and slot. Rack and slot start as defaults, which the device type may
    /// change, until they are set explicitly.
    /// </summary>
    public class IPDeviceEndPoint : PlcDeviceEndPoint
    {
        private IPAddress address;
        private int rack;
        private int slot;

        public IPDeviceEndPoint(IPAddress address)
        {
            this.Address = address;
            this.rack = 0;
            this.slot = 2;
        }

        public IPAddress Address
        {
            get
            {
                return this.address;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                this.address = value;
            }
        }

        public int Rack
        {
            get
            {
                return this.rack;
            }
            set
            {
                this.rack = value;
                this.IsCustomRack = true;
            }
        }

        public int Slot
        {
            get
            {
                return this.slot;
            }
            set
            {
                this.slot = value;
                this.IsCustomSlot = true;
            }
        }

        public bool IsCustomRack { get; private set; }

        public bool IsCustomSlot { get; private set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}, Rack {1}, Slot {2}", this.address, this.rack, this.slot);
        }

        internal void SetDefaults(int defaultRack, int defaultSlot)
        {
            if (!this.IsCustomRack)
            {
                this.rack = defaultRack;
            }
            if (!this.IsCustomSlot)
            {
                this.slot = defaultSlot;
            }
        }
    }

    public interface IPlcDeviceInfo
    {
        string Copyright { get; }
        string Location { get; }
        string MemoryCardSerial { get; }
        string ModuleName { get; }
        string ModuleSerial { get; }
        string ModuleType { get; }
        string Name { get; }
        string PlantId { get; }
        DateTime Time { get; }
        bool HasCopyright { get; }
        bool HasLocation { get; }
        bool HasMemoryCardSerial { get; }
        bool HasModuleName { get; }
        bool HasModuleSerial { get; }
        bool HasModuleType { get; }
        bool HasName { get; }
        bool HasPlantId { get; }
        bool HasTime { get; }
    }

    public interface IPlcDevice
    {
        PlcDeviceEndPoint EndPoint { get; set; }

        string Name { get; set; }

        PlcObjectCollection Objects { get; }

        PlcTypeCollection Types { get; }

        PlcValueCollection Values { get; }

        PlcDeviceConnection CreateConnection();

        PlcDeviceConnection CreateConnection(bool tryToConnect);

        PlcBlockInfo GetBlock(PlcOperand operand);

        IPlcDeviceInfo GetInfo();
    }

    public class PlcObjectCollection : Collection<object>
    {
    }

    public class PlcTypeCollection : Collection<PlcType>
    {
    }

    public class PlcValueCollection : Collection<IPlcValue>
    {
    }

    /// <summary>A memory area of the controller and the bytes it holds.</summary>
    public sealed class PlcBlockInfo
    {
        internal PlcBlockInfo(PlcOperand operand, int size)
        {
            this.Operand = operand;
            this.Size = size;
        }

        public PlcOperand Operand { get; private set; }

        public int Size { get; private set; }
    }

    public enum SimaticDeviceType
    {
        S7200 = 0,
        S71200 = 1,
        S71500 = 2,
        Logo = 3,
    }

    public enum SimaticChannelType
    {
        OP = 0,
        PG = 1,
        Basic = 2,
    }

    /// <summary>
    /// Common part of the devices: every connection works on the simulated memory of the end
    /// point.
    /// </summary>
    public abstract class PlcDevice : IPlcDevice
    {
        private readonly PlcObjectCollection objects = new PlcObjectCollection();
        private readonly PlcTypeCollection types = new PlcTypeCollection();
        private readonly PlcValueCollection values = new PlcValueCollection();

        public virtual PlcDeviceEndPoint EndPoint { get; set; }

        public string Name { get; set; }

        public PlcObjectCollection Objects
        {
            get { return this.objects; }
        }

        public PlcTypeCollection Types
        {
            get { return this.types; }
        }

        public PlcValueCollection Values
        {
            get { return this.values; }
        }

        protected abstract string ModuleType { get; }

        public PlcDeviceConnection CreateConnection()
        {
            return this.CreateConnection(true);
        }

        public PlcDeviceConnection CreateConnection(bool tryToConnect)
        {
            PlcDeviceConnection connection = new PlcDeviceConnection(this);
            if (tryToConnect)
            {
                connection.Open();
            }
            return connection;
        }

        public PlcBlockInfo GetBlock(PlcOperand operand)
        {
            if (operand == null)
            {
                throw new ArgumentNullException("operand");
            }
            return new PlcBlockInfo(operand, PlcMemory.Of(this.EndPoint).GetSize(operand));
        }

        /// <summary>What the simulated controller tells about itself; its clock is the host's.</summary>
        public IPlcDeviceInfo GetInfo()
        {
            PlcMemory.Of(this.EndPoint);
            return new PlcDeviceInfo(this.Name, this.ModuleType, this.EndPoint.ToString(), DateTime.Now);
        }

        private sealed class PlcDeviceInfo : IPlcDeviceInfo
        {
            public PlcDeviceInfo(string name, string moduleType, string location, DateTime time)
            {
                this.Name = name;
                this.ModuleType = moduleType;
                this.Location = location;
                this.Time = time;
            }

            public string Copyright { get { return null; } }
            public string Location { get; private set; }
            public string MemoryCardSerial { get { return null; } }
            public string ModuleName { get { return null; } }
            public string ModuleSerial { get { return null; } }
            public string ModuleType { get; private set; }
            public string Name { get; private set; }
            public string PlantId { get { return null; } }
            public DateTime Time { get; private set; }
            public bool HasCopyright { get { return this.Copyright != null; } }
            public bool HasLocation { get { return this.Location != null; } }
            public bool HasMemoryCardSerial { get { return this.MemoryCardSerial != null; } }
            public bool HasModuleName { get { return this.ModuleName != null; } }
            public bool HasModuleSerial { get { return this.ModuleSerial != null; } }
            public bool HasModuleType { get { return this.ModuleType != null; } }
            public bool HasName { get { return this.Name != null; } }
            public bool HasPlantId { get { return this.PlantId != null; } }
            public bool HasTime { get { return true; } }
        }
    }

    /// <summary>A Siemens S7 controller, simulated; its type sets the default rack and slot.</summary>
    public class SimaticDevice : PlcDevice
    {
        private SimaticDeviceType type = SimaticDeviceType.S71500;

        public SimaticDevice()
        {
            this.ChannelType = SimaticChannelType.OP;
        }

        public SimaticDeviceType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
                IPDeviceEndPoint endPoint = this.EndPoint as IPDeviceEndPoint;
                if (endPoint != null)
                {
                    // S7-300/400 CPUs sit in slot 2; the others answer on slot 1.
                    endPoint.SetDefaults(0, value == SimaticDeviceType.S71500 ? 2 : 1);
                }
            }
        }

        public SimaticChannelType ChannelType { get; set; }

        protected override string ModuleType
        {
            get { return "Simulated " + this.type; }
        }
    }

    /// <summary>A controller that exists only in this process.</summary>
    public class VirtualDevice : PlcDevice
    {
        protected override string ModuleType
        {
            get { return "Virtual"; }
        }
    }
}
