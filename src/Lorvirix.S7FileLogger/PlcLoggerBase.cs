/*
 * Reads logged PLC variables from a block reader and publishes them as log records. LoadResources
 * gets the reader from the abstract CreateReader and lets a subclass adjust the connection. It
 * registers the connection with each entry unless the reader is a CyclicInt16Block, then opens it;
 * UnloadResources removes those registrations and closes it. For each row, LoadItems yields a
 * device event for every failing variable, then one variable collection. OnPrepare and OnRelease
 * publish job start and stop events.
 */
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.ComponentModel;
using Lorvirix.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;

abstract class PlcLoggerBase : DataSource<LogRecord>
{
	#region Fields

	IPlcDevice _device;
	string _jobTitle;
	PlcBlockDataReader _reader;
	/// <summary>
	/// One variable array per repetition of the block layout, rebuilt each time the reader reports
	/// row 0.
	/// </summary>
	LoggedVariable[][] _reads;
	ItemByIdCollection _jobJournal;

	#endregion
	#region Construction

	protected PlcLoggerBase()
	{
		_jobJournal = new ItemByIdCollection();
		_jobTitle = LocalizationManager.Localize("EventTextJob");
	}

	protected PlcLoggerBase(IPlcDevice device)
		: this()
	{
		Guard.DenyNull(device, nameof(device));
		_device = device;
	}

	#endregion
	#region Methods

	public virtual IPlcDevice Device
		=> _device;

	public ItemByIdCollection Records
		=> _jobJournal;

	protected PlcBlockDataReader Reader
		=> _reader;

	protected override void OnPrepare()
	{
		PublishItemArray(new LogRecord[]
		{
			new DeviceEvent(Device, _jobTitle, LocalizationManager.Localize("EventTextJobStart"), EventRecordType.Information, 0),
		});

		// Warns when the journal is empty, or when it has entries but none is enabled; the start
		// event is published either way.
		if (_jobJournal.Count == 0)
			PublishItemArray(new LogRecord[]
			{
				new DeviceEvent(Device, _jobTitle, LocalizationManager.Localize("EventTextWarningJournal"), EventRecordType.Warning, 0),
			});
		else if (!_jobJournal.Any(item => item.IsEnabled))
			PublishItemArray(new LogRecord[]
			{
				new DeviceEvent(Device, _jobTitle, LocalizationManager.Localize("EventTextErrorReadJournal"), EventRecordType.Warning, 0),
			});
	}

	protected override void OnRelease()
	{
		PublishItemArray(new LogRecord[]
		{
			new DeviceEvent(Device, _jobTitle, LocalizationManager.Localize("EventTextJobStop"), EventRecordType.Information, 0),
		});
	}

	protected abstract PlcBlockDataReader CreateReader();

	protected virtual void OnConnectionOpening(PlcDeviceConnection link)
	{
	}

	protected override void LoadResources()
	{
		_reader = CreateReader();

		if (_reader != null)
		{
			PlcDeviceConnection link = _reader.GetConnection();

			OnConnectionOpening(link);

			if (!(_reader is CyclicInt16Block))
			{
				foreach (PlcConnectionBase entry in GetEntries())
					entry.AddConnection(link);
			}

			link.Open();
		}
	}

	protected override void UnloadResources()
	{
		if (_reader != null)
		{
			PlcDeviceConnection link = _reader.GetConnection();

			if (!(_reader is CyclicInt16Block))
			{
				foreach (PlcConnectionBase entry in GetEntries())
					entry.RemoveConnection(link);
			}

			link.Close();
		}
	}

	protected override IEnumerable<LogRecord> LoadItems()
	{
		if (_reader == null)
			yield break;

		if (!_reader.GetConnection().IsConnected)
			_reader.GetConnection().Connect();

		_reader.Rewind();
		CyclicInt16Block cyclicBlock = _reader as CyclicInt16Block;

		while (_reader.Read())
		{
			int rowIndex = _reader.GetRowIndex();

			// _reads is built only at row 0, so after Rewind the reader has to deliver row 0
			// first. A CyclicInt16Block then replaces the index with its NextIndex.
			if (rowIndex == 0)
				CreateReadArray();

			if (cyclicBlock != null)
				rowIndex = cyclicBlock.NextIndex;

			var variables = _reads[rowIndex];
			LoggedVariable variable;

			for (int itemIndex = 0; itemIndex < variables.Length; itemIndex++)
			{
				variable = variables[itemIndex];
				// The status is read from the connection for each variable and stored on it. Any
				// status other than NoError yields a device event ahead of the row's values.
				var status = _reader.GetConnection().GetStatus(variable.Value.Type);
				variable.Status = status;

				if (status.Code != PlcStatusCode.NoError)
					yield return new DeviceEvent(Device, status, variable);
			}

			object[] data = new object[_reader.FieldCount];
			_reader.GetValues(data);

			yield return new PlcVariableCollection(Device, variables, data);
		}
	}

	void CreateReadArray()
	{
		int repetition, itemIndex;
		// Repetition 0 uses the enabled journal items themselves. Each later repetition is built
		// by WithOffset from the previous repetition's variable, using the address table's
		// ByteOffset for that variable's operand.
		var journalItems = _jobJournal.Where(item => item.IsEnabled).ToArray();
		LoggedVariable variable;
		AddressTable table = _reader.GetLayout().GetAddressMap();

		int repeatCount = _reader.GetLayout().GetCount();
		_reads = new LoggedVariable[repeatCount][];

		for (repetition = 0; repetition < repeatCount; repetition++)
			if (repetition == 0)
				_reads[repetition] = journalItems;
			else
			{
				_reads[repetition] = new LoggedVariable[journalItems.Length];
				for (itemIndex = 0; itemIndex < journalItems.Length; itemIndex++)
				{
					variable = _reads[repetition - 1][itemIndex];
					_reads[repetition][itemIndex] = variable.WithOffset(table[variable.Address.Operand].ByteOffset);
				}
			}
	}

	#endregion
}
