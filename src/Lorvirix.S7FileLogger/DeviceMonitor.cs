/*
 * Monitors one configured PLC logging channel: it builds a block reader for the chosen storage
 * mode, sets up each connection as it opens, and turns read and connection failures into device
 * event records. After a batch of variables loads, it writes the optional acknowledgement flag and
 * updates the status label. For ring storage, a timer polls the ring's start and end counters and
 * takes a snapshot when they differ. With a life counter enabled, a background thread writes an
 * incrementing heartbeat value until resources are unloaded. Alongside the monitor sit a string
 * type converter for formatters and a base for filters that test record collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.ComponentModel;
using Lorvirix.Globalization;
using Lorvirix.S7FileLogger;

internal sealed partial class DeviceMonitor: PlcLoggerBase
{
	/// <summary>
	/// Keeps the settings and prepares the ring counter timer; the timer is given a connection and
	/// started in LoadResources, and only when the reader is a ring reader.
	/// </summary>
	public DeviceMonitor(S7FileLoggerSettings channel)
	{
		// A null channel is rejected before any field is set.
		Guard.DenyNull(channel, "channel", false);

		this.settings = channel;
		this.counterTimer = new IntervalTimer("HeartBeat");
		this.counterTimer.SetAutoStart(true);
		this.counterTimer.AddDeviceUpdated(new EventHandler<ConnectionEventArgs>(this.CounterTimer_DeviceUpdated));
	}

	public S7FileLoggerSettings GetDeviceSettings()
	{
		return this.settings;
	}

	public override IPlcDevice Device
	{
		get
		{
			return this.settings.GetDevice();
		}
	}

	/// <summary>
	/// Takes a snapshot even when the monitor is idle. If it was not connected, the entries are
	/// cleared and the monitor is loaded for this call. The snapshot runs only if it is connected
	/// now. Unload runs only when this call's Load produced the connection, so a monitor that was
	/// already connected stays connected.
	/// </summary>
	public void RefreshConnectionState()
	{
		bool connected = this.GetState() == ConnectionState.Connected;
		if (!connected)
		{
			this.GetEntries().Clear();
			this.Load();
		}

		if (this.GetState() == ConnectionState.Connected)
		{
			this.GetSnapshot();
		}

		if ((!connected) && (this.GetState() == ConnectionState.Connected))
		{
			this.Unload();
		}
	}

	protected override void OnEntryActivating(PlcConnectionBase connection)
	{
		base.OnEntryActivating(connection);

		// Each activated connection reports its failures through Connection_DeviceFailed.
		connection.AddDeviceFailed(new EventHandler<ConnectionEventArgs>(this.Connection_DeviceFailed));
	}

	protected override void OnEntryDeactivating(PlcConnectionBase connection)
	{
		base.OnEntryDeactivating(connection);

		// Removing with a newly built delegate still detaches the handler, because delegates
		// compare equal by target and method.
		connection.RemoveDeviceFailed(new EventHandler<ConnectionEventArgs>(this.Connection_DeviceFailed));
	}

	protected override PlcBlockDataReader CreateReader()
	{
		// The delegates are built once and kept in static fields, so later readers reuse them
		// instead of creating new ones on each call.
		if (SelectionCache.WhereFilter == null)
			SelectionCache.WhereFilter = SelectionCache.Instance.IsSelected;

		// Only variables that SelectionCache selects are read, and their order in Records sets the
		// order of the type list.
		IEnumerable<LoggedVariable> variables = this.Records.Where(SelectionCache.WhereFilter);

		if (SelectionCache.SelectConverter == null)
			SelectionCache.SelectConverter = SelectionCache.Instance.ToPlcType;

		PlcTypeList types = new PlcTypeList(variables.Select(SelectionCache.SelectConverter));

		// Each storage mode has its own reader; any storage value other than these three yields
		// null.
		StorageType storageType = this.settings.GetStorage();
		if (storageType == StorageType.Direct)
			return this.CreateDirectReader(types);
		if (storageType == StorageType.Stack)
			return this.CreateStackReader(types);
		if (storageType == StorageType.Ring)
			return this.CreateRingReader(types);

		return null;
	}

	protected override LogRecord RecoverFromError(Exception exception)
	{
		PlcException plcException = exception as PlcException;
		// The source text carries the log name and the endpoint, joined by control-character
		// separators in the format string.
		string source = string.Format("FileLoggerError\x0301ChannelName:{0}\x0301EndPoint:{1}", this.settings.GetLogName(), this.Device.EndPoint.ToString());

		// An exception that is not a PlcException is always logged as an error with code 0. A
		// PlcException keeps its own error code, and its status code picks the severity.
		if (plcException == null)
			return new DeviceEvent(this.Device, source, exception.Message, EventRecordType.Error, 0, exception, null);

		return new DeviceEvent(this.Device, source, exception.Message, GetErrorRecordType(plcException.Code), plcException.ErrorCode, plcException, null);
	}

	protected override void OnDataLoaded(ItemsEventArgs<LogRecord> e)
	{
		// Acknowledgement and the status label apply only when the loaded items include a variable
		// collection; the base handling runs in every case.
		if (e.Items.OfType<PlcVariableCollection>().Any())
		{
			if (this.settings.GetUseAcknowledgement())
			{
				PlcAddress acknowledgeFlagAddress = this.settings.GetAcknowledgementAddress();
				AcknowledgementType acknowledgementType = this.settings.GetAcknowledgement();

				PlcDeviceConnection connection = this.Reader.GetConnection();

				// ToggleFlag reads the flag and writes its inverse in two separate requests; for
				// example, a read of true writes false.
				if (acknowledgementType == AcknowledgementType.ClearFlag)
					connection.WriteBoolean(acknowledgeFlagAddress, false);
				else if (acknowledgementType == AcknowledgementType.SetFlag)
					connection.WriteBoolean(acknowledgeFlagAddress, true);
				else if (acknowledgementType == AcknowledgementType.ToggleFlag)
					connection.WriteBoolean(acknowledgeFlagAddress, !connection.ReadBoolean(acknowledgeFlagAddress));
			}

			ObservableSettings.GetInstance().SetLabel(StringHelper.Format(LocalizationManager.Localize("FileLoggedMessage1Format", null), new object[] { this.settings.GetLogName(), DateTime.Now }));
		}

		base.OnDataLoaded(e);
	}

	protected override void OnConnectionOpening(PlcDeviceConnection connection)
	{
		base.OnConnectionOpening(connection);

		// The channel type applies only to Simatic devices, and the settings value is cast
		// straight to SimaticChannelType.
		SimaticDevice device = connection.Device as SimaticDevice;
		if (device != null)
		{
			device.ChannelType = (SimaticChannelType)this.settings.GetChannel();
		}

		// Each connection timeout is taken from the settings getter assigned here, and the break
		// detection switch from GetUseBreakDetection.
		connection.ConnectTimeout = this.settings.GetConnectTimeout();
		connection.ReceiveTimeout = this.settings.GetReceiveTimeout();
		connection.TransmitTimeout = this.settings.GetTransmitTimeout();

		connection.BreakDetectionTimeout = this.settings.GetBreakDetectionTimeout();
		connection.UseBreakDetection = this.settings.GetUseBreakDetection();
	}

	protected override void LoadResources()
	{
		base.LoadResources();

		CyclicInt16Block block = this.Reader as CyclicInt16Block;
		if (block != null)
		{
			// The ring timer polls the reader's connection, using the ring storage interval as its
			// period.
			this.counterTimer.SetInterval(this.settings.GetRingStorageInterval());
			this.counterTimer.AddConnection(block.GetConnection());
			this.counterTimer.Start();
		}

		// The heartbeat needs both an advanced or higher license and the life-counter setting.
		if (LicenseLimits.HasAdvancedLicenseOrHigher() && this.settings.GetUseLifeCounter())
		{
			// A reset first sets the counter to ulong.MaxValue and writes it, so the next tick
			// wraps it to zero. For example, a byte address receives 255, then 0, then 1.
			this.WriteHeartBeat(true);

			// An initial count of zero makes each Wait in RunHeartBeat time out until
			// UnloadResources releases the semaphore.
			this.heartBeatSignal = new SemaphoreSlim(0);
			this.heartBeatThread = new Thread(new ThreadStart(this.RunHeartBeat));
			this.heartBeatThread.Start();
		}
	}

	protected override void UnloadResources()
	{
		// Release ends the heartbeat loop, Join waits for its last write, and only then is the
		// semaphore disposed, so the thread is not left waiting on a disposed semaphore. The null
		// checks skip all three steps when no heartbeat was started.
		this.heartBeatSignal?.Release();
		this.heartBeatThread?.Join();
		this.heartBeatSignal?.Dispose();
		this.heartBeatSignal = null;

		CyclicInt16Block block = this.Reader as CyclicInt16Block;
		if (block != null)
		{
			// The timer is stopped before its connection is removed, the reverse of the order used
			// in LoadResources.
			this.counterTimer.Stop();
			this.counterTimer.RemoveConnection(block.GetConnection());
		}

		base.UnloadResources();
	}

	private PlcBlockDataReader CreateRingReader(PlcTypeList types)
	{
		// Without a manual offset the span stays Empty. When the span reports IsZero, the address
		// table is derived from the variable types; otherwise each record uses the fixed byte span
		// starting at 0.
		AddressSpan span = AddressSpan.Empty;
		if (this.settings.GetUseRingStorageManualRecordByteOffset())
			span = new AddressSpan(0, this.settings.GetRingStorageManualRecordByteOffset());

		RelocatedBlockSet blocks = new RelocatedBlockSet(types, this.settings.GetRingStorageRecords(), span.IsZero ? new AddressTable(types) : new AddressTable(span));

		// The ring's start and end pointers are 16-bit values at the configured addresses.
		CyclicInt16Block reader = new CyclicInt16Block(this.Device, blocks, new PlcInt16(this.settings.GetRingStorageStartPointerAddress()), new PlcInt16(this.settings.GetRingStorageEndPointerAddress()));
		reader.SetReadMode(AckState.None);

		return reader;
	}

	private PlcBlockDataReader CreateStackReader(PlcTypeList types)
	{
		AddressSpan span = AddressSpan.Empty;
		if (this.settings.GetUseStackStorageManualRecordByteOffset())
			span = new AddressSpan(0, this.settings.GetStackStorageManualRecordByteOffset());

		RelocatedBlockSet blocks = new RelocatedBlockSet(types, this.settings.GetStackStorageRecords(), span.IsZero ? new AddressTable(types) : new AddressTable(span));

		return new PlcBatchReader(this.Device, blocks);
	}

	private PlcBlockDataReader CreateDirectReader(PlcTypeList types)
	{
		// The last argument is 1 when there is at least one variable type and 0 for an empty list.
		if (types.CountItems() != 0)
			return new PlcBatchReader(this.Device, types, 1);

		return new PlcBatchReader(this.Device, types, 0);
	}

	/// <summary>
	/// AlreadyOpened maps to information, and BadDataType, PcS7DataTypeBadRelation and DemoOver map
	/// to warnings. The other listed codes, and any unlisted code, map to errors.
	/// </summary>
	private static EventRecordType GetErrorRecordType(PlcStatusCode code)
	{
		if (code == PlcStatusCode.NoData)
			return EventRecordType.Error;
		if (code == PlcStatusCode.Timeout)
			return EventRecordType.Error;
		if (code == PlcStatusCode.SocketError)
			return EventRecordType.Error;
		if (code == PlcStatusCode.TypeNotSupported)
			return EventRecordType.Error;
		if (code == PlcStatusCode.PcBufferSize)
			return EventRecordType.Error;
		if (code == PlcStatusCode.AlreadyOpened)
			return EventRecordType.Information;
		if (code == PlcStatusCode.BadDataType)
			return EventRecordType.Warning;
		if (code == PlcStatusCode.PcS7DataTypeBadRelation)
			return EventRecordType.Warning;
		if (code == PlcStatusCode.BadDataCount)
			return EventRecordType.Error;
		if (code == PlcStatusCode.DemoOver)
			return EventRecordType.Warning;

		return EventRecordType.Error;
	}

	private void RunHeartBeat()
	{
		// Wait returns false after each interval timeout, which writes the next counter value. It
		// returns true once UnloadResources releases the semaphore, which ends the thread. The
		// interval is read again on every pass.
		while (!this.heartBeatSignal.Wait(this.settings.GetLifeCounterInterval()))
			this.WriteHeartBeat(false);
	}

	private void CounterTimer_DeviceUpdated(object sender, ConnectionEventArgs e)
	{
		// The cast expects the ring reader that LoadResources tied to this timer.
		CyclicInt16Block block = (CyclicInt16Block)this.Reader;

		// Both counters are read in one request; a snapshot is taken only when they differ. A failed
		// read is published like a failed snapshot.
		try
		{
			short[] values = e.GetConnection().ReadValues<short>(new IPlcValue<short>[] { block.StartCounter, block.EndCounter });
			// For example, a start of 3 and an end of 7 trigger a snapshot, while 5 and 5 do
			// nothing.
			if (values[0] != values[1])
				this.GetSnapshot();
		}
		catch (Exception exception)
		{
			this.PublishError(exception);
		}
	}

	private void Connection_DeviceFailed(object sender, ConnectionEventArgs e)
	{
		// The sender is the failing connection; its last status and socket code supply the message
		// text, the severity and the record code.
		PlcConnectionBase connection = (PlcConnectionBase)sender;
		PlcStatusCode code = connection.GetLastStatus();
		int socketCode = connection.GetLastSocketCode();

		this.PublishItemArray(new LogRecord[]
		{
			new DeviceEvent(this.Device, this.Device.EndPoint.ToString(), PlcStatus.GetText(code, socketCode), GetErrorRecordType(code), (int)code, new PlcException(code, socketCode), null)
		});
	}

	private void WriteHeartBeat(bool reset)
	{
		// With no reader or connection, nothing is written and the counter keeps its value.
		PlcDeviceConnection connection = this.Reader?.GetConnection();
		if (connection != null)
		{
			if (reset)
				this.heartBeatValue = ulong.MaxValue;
			else
				this.heartBeatValue++;

			PlcAddress address = this.settings.GetLifeCounterAddress();
			try
			{
				// The counter is cut to the address width. A bit gets the lowest bit, so it
				// toggles on each tick; a value of 256 is written to a byte as 0. Other raw types
				// write nothing.
				if (address.RawType == PlcRawType.Bit)
					connection.WriteBoolean(address, (this.heartBeatValue & 1ul) != 0ul);
				else if (address.RawType == PlcRawType.Byte)
					connection.WriteByte(address, (byte)this.heartBeatValue);
				else if (address.RawType == PlcRawType.Word)
					connection.WriteUInt16(address, (ushort)this.heartBeatValue);
				else if (address.RawType == PlcRawType.DWord)
					connection.WriteUInt32(address, (uint)this.heartBeatValue);
				else if (address.RawType == PlcRawType.LWord)
					connection.WriteUInt64(address, this.heartBeatValue);
			}
			catch (Exception exception)
			{
				PlcException plcException = exception as PlcException;
				if (plcException != null)
				{
					// Among PlcExceptions, only NoData is published, with the address prefixed to
					// the status text; other codes are not published here.
					if (plcException.Code == PlcStatusCode.NoData)
					{
						string text = PlcStatus.GetText(plcException.Code, plcException.SocketCode);
						this.PublishItemArray(new LogRecord[]
						{
							new DeviceEvent(this.Device, this.Device.EndPoint.ToString(), address.ToString() + ": " + text, GetErrorRecordType(plcException.Code), (int)plcException.Code, plcException, null)
						});
					}
				}
				else
				{
					// Exceptions that are not PlcExceptions are published as errors with code -1.
					this.PublishItemArray(new LogRecord[]
					{
						new DeviceEvent(this.Device, this.Device.EndPoint.ToString(), "Error: " + exception.Message, EventRecordType.Error, -1, exception, null)
					});
				}
			}
		}
	}

	#region Non-public
	#region Member
	private S7FileLoggerSettings settings;
	/// <summary>
	/// The loading thread resets this value before the heartbeat thread starts, and the heartbeat
	/// thread then increments it.
	/// </summary>
	private ulong heartBeatValue;
	private Thread heartBeatThread;
	/// <summary>
	/// Created on each load, then disposed and cleared on unload; null means no heartbeat is
	/// running.
	/// </summary>
	private SemaphoreSlim heartBeatSignal;
	private IntervalTimer counterTimer;
	#endregion

	private sealed partial class SelectionCache
	{
		/// <summary>
		/// The static delegate fields below are bound to this single instance and filled lazily by
		/// CreateReader.
		/// </summary>
		public static readonly SelectionCache Instance = new SelectionCache();

		public static Func<LoggedVariable, bool> WhereFilter;
		public static Func<LoggedVariable, PlcType> SelectConverter;

		// Must select the same variables as PlcLoggerBase's read table (IsEnabled).
		public bool IsSelected(LoggedVariable variable)
		{
			return variable.IsEnabled;
		}

		public PlcType ToPlcType(LoggedVariable variable)
		{
			return variable.Value.Type;
		}
	}
	#endregion
}

/// <summary>
/// Strings are accepted as a source, but converting from them is left to the base converter.
/// Converting to a string yields the DataFormatter's text, or null for any other value.
/// </summary>
internal sealed class OptionValueConverter: System.ComponentModel.TypeConverter
{
	#region System.ComponentModel.TypeConverter Members
	public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
	{
		if (sourceType == typeof(string))
			return true;
		else
			return base.CanConvertFrom(context, sourceType);
	}

	public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo cultureInfo, object value)
	{
		return base.ConvertFrom(context, cultureInfo, value);
	}

	public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo cultureInfo, object value, Type destinationType)
	{
		DataFormatter formatter = value as DataFormatter;

		if (destinationType == typeof(string))
		{
			if (formatter != null)
			{
				return formatter.ToString();
			}
			else
			return null;
		}
		else
		return base.ConvertTo(context, cultureInfo, value, destinationType);
	}
	#endregion
}

internal abstract class RecordFilterBase: FileLoggerBase
{
	/// <summary>
	/// True only when the base check passes and the value is a non-empty sequence of LogRecord; a
	/// null or empty sequence gives false.
	/// </summary>
	public override bool HasValue(object value)
	{
		IEnumerable<LogRecord> records = value as IEnumerable<LogRecord>;

		if (base.HasValue(value) && records != null)
			return records.Any();

		return false;
	}

	/// <summary>
	/// The value must be a LogRecord sequence because it is cast directly; the filter matches when
	/// CountRecords finds at least one record.
	/// </summary>
	protected sealed override bool Evaluate(object value)
	{
		return this.CountRecords((IEnumerable<LogRecord>)value) > 0;
	}

	#region Non-public
	protected abstract int CountRecords(IEnumerable<LogRecord> records);
	#endregion
}
