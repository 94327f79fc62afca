using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IPS7Lnk.Advanced;

internal sealed class PlcDeviceHost : IPlcDevice
{
	private IPlcDevice activeDevice;

	private Dictionary<Type, IPlcDevice> devices;

	private object syncRoot;

	private string name;

	private readonly PlcObjectCollection objects;

	private readonly PlcTypeCollection types;

	private readonly PlcValueCollection values;

	public PlcDeviceEndPoint EndPoint
	{
		get
		{
			lock (syncRoot)
			{
				// Returns the endpoint of whichever device the dictionary enumerates first, not
				// necessarily the active one, or null when no device is registered.
				IPlcDevice plcDevice = devices.Values.FirstOrDefault();
				if (plcDevice == null)
				{
					return null;
				}
				return plcDevice.EndPoint;
			}
		}
		set
		{
			lock (syncRoot)
			{
				// The endpoint is pushed to every registered device, so switching the active
				// device keeps it; devices added afterwards do not receive it.
				foreach (IPlcDevice device in devices.Values)
				{
					device.EndPoint = value;
				}
			}
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public PlcObjectCollection Objects => objects;

	public PlcTypeCollection Types => types;

	public PlcValueCollection Values => values;

	public PlcDeviceHost()
	{
		devices = new Dictionary<Type, IPlcDevice>();
		syncRoot = new object();
		Name = "owncloud";
		objects = new PlcObjectCollection();
		types = new PlcTypeCollection();
		values = new PlcValueCollection();
	}

	public IPlcDevice GetActiveDevice()
	{
		return activeDevice;
	}

	public PlcDeviceConnection CreateConnection()
	{
		return CreateConnection(tryToConnect: true);
	}

	public PlcDeviceConnection CreateConnection(bool tryToConnect = true)
	{
		lock (syncRoot)
		{
			// Callers get null rather than an exception when no device has been added or
			// activated.
			if (activeDevice == null)
			{
				return null;
			}
			return activeDevice.CreateConnection(tryToConnect);
		}
	}

	public PlcBlockInfo GetBlock(PlcOperand operand)
	{
		// Unlike the other members, this reads activeDevice without taking the lock, once.
		IPlcDevice device = activeDevice;
		if (device == null)
		{
			return null;
		}
		return device.GetBlock(operand);
	}

	public IPlcDeviceInfo GetInfo()
	{
		lock (syncRoot)
		{
			if (activeDevice == null)
			{
				return null;
			}
			return activeDevice.GetInfo();
		}
	}

	public void AddDevice<T>() where T : IPlcDevice, new()
	{
		lock (syncRoot)
		{
			Type type = typeof(T);
			if (!devices.ContainsKey(type))
			{
				// Adding the same type twice keeps the existing instance.
				devices.Add(type, new T());
			}
			// Only the first device added becomes active automatically; later additions leave the
			// current choice alone.
			if (activeDevice == null)
			{
				ActivateDevice<T>();
			}
		}
	}

	public bool ActivateDevice<T>() where T : IPlcDevice
	{
		lock (syncRoot)
		{
			return TryActivate(typeof(T));
		}
	}

	public void RemoveDevice<T>() where T : IPlcDevice
	{
		lock (syncRoot)
		{
			Type type = typeof(T);
			if (devices.ContainsKey(type))
			{
				devices.Remove(type);
			}
			// Matches on the exact runtime type, so a derived type registered under a different
			// key is not cleared.
			if (activeDevice != null && activeDevice.GetType() == type)
			{
				activeDevice = null;
			}
			// Whenever devices remain, the first enumerated entry is activated, even if the
			// removed type was not the active one.
			if (devices.Count > 0)
			{
				TryActivate(devices.First().Key);
			}
		}
	}

	private bool TryActivate(Type type)
	{
		// TryGetValue writes null to activeDevice on a miss, so activating an unregistered type
		// clears the active device and returns false.
		return devices.TryGetValue(type, out activeDevice);
	}
}
