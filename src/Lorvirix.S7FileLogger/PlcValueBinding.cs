/*
 * Ties polling to a single PLC value: each Changed event on the value calls PollDevices, and
 * CanPoll narrows that per connection. For every connection, the value is read from the device and
 * cached in lastTestedValues. Polling is allowed only on the first read for a connection or when
 * the new reading differs from the cached one. The Changed handler is detached during the read and
 * reattached afterwards.
 */
using System;
using System.Collections.Generic;
using IPS7Lnk.Advanced;
using S7FileLogger.Resources;
using Lorvirix;

internal class PlcValueBinding: IntervalTimer
{
	private IPlcValue value;
	private Dictionary<PlcDeviceConnection, object> lastTestedValues;


	public PlcValueBinding(string name, IPlcValue value)
		: base(name)
	{
		// Abhängigkeitsprüfung
		Guard.DenyNull(value, R.ErrD_DatatypeVar, false);

		// Einstellen der internen Eigenschaften
		this.value = value;
		this.value.Changed += this.value_Changed;
		this.lastTestedValues = new Dictionary<PlcDeviceConnection, Object>();
	}


	public IPlcValue GetPlcValue()
	{
		return this.value;
	}

	public override string ToString()
	{
		return string.Format("{0} [{1}]", base.ToString(), this.value);
	}


	protected override bool CanPoll(PlcDeviceConnection plc)
	{
		bool conditionMet = base.CanPoll(plc);
		if (conditionMet)
		{
			// lastValue starts as the shared Value, but it only matters once a cached reading
			// exists, because a first read passes anyway.
			object lastValue = this.value.Value, value = lastValue;
			bool valueExists = false;

			if (this.lastTestedValues.ContainsKey(plc))
			{
				valueExists = true;
				lastValue = this.lastTestedValues[plc];
			}

			// Detaching first means a Changed event raised while reading cannot call PollDevices
			// again from inside CanPoll.
			this.value_Detach();
			try
			{
				value = this.value.GetValue(plc);
			}
			finally
			{
				this.value_Attach();
			}

			// Zwischenspeichern des neuen Wertes
			if (valueExists)
			{
				this.lastTestedValues[plc] = value;
			}
			else
			{
				this.lastTestedValues.Add(plc, value);
			}

			// Example: the cache holds 5 and the device reads 5, so this is false; a reading of 6
			// gives true.
			conditionMet = !valueExists || !Object.Equals(value, lastValue);
		}
		return conditionMet;
	}


	private void value_Changed(object sender, ValueChangedEventArgs e)
	{
		this.PollDevices();
	}

	private void value_Attach()
	{
		this.value_Detach();
		this.value.Changed += this.value_Changed;
	}

	private void value_Detach()
	{
		this.value.Changed -= this.value_Changed;
	}
}
