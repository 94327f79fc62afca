/*
 * Collects PlcVariableCollection records across calls; once the batch size is reached, it takes
 * that many from the front of the cache and yields one combined record whose values are each tag's
 * aggregate over the batch. In OnRecord mode the single records are yielded as well, and _Passed
 * counts those already yielded while the batch was filling, so they are not yielded again when the
 * batch is emitted.
 */
using System.Collections.Generic;
using System.Linq;

using Lorvirix;
using Lorvirix.Diagnostics;
using Lorvirix.S7FileLogger;

using IPS7Lnk.Advanced;

internal abstract class ReadBatcher : BaseTagProcessor
{
	private PassThroughMode _Mode;
	private int _RecordsPerFile;
	private List<PlcVariableCollection> _Cache;
	private int _Passed;

	protected ReadBatcher()
		: base()
	{
		_Cache = new List<PlcVariableCollection>();
	}

	public PassThroughMode GetMode()
	{
		return _Mode;
	}
	public void SetMode(PassThroughMode value)
	{
		_Mode = value;
	}

	public int GetBatchSize()
	{
		return _RecordsPerFile;
	}
	public void SetBatchSize(int value)
	{
		_RecordsPerFile = value;
	}

	public override bool IsMatch(object obj)
	{
		// Also requires at least one PlcVariableCollection among the records.
		return base.IsMatch(obj) && ((IEnumerable<LogRecord>)obj).OfType<PlcVariableCollection>().Any();
	}

	protected override IEnumerable<LogRecord> GroupIntoBatches(IEnumerable<LogRecord> records)
	{
		// This is an iterator, so nothing is cached until the result is enumerated.
		_Cache.AddRange(records.OfType<PlcVariableCollection>());

		// With a batch size of 0 or less the loop takes nothing and nothing is yielded.
		if (_Cache.Count >= _RecordsPerFile)
		{
			var recordsWriten = new List<PlcVariableCollection>();

			// Only one batch is emitted per call, even when more records are cached.
			for (int n = 0; n < _RecordsPerFile; n++)
			{
				var record = _Cache[0];
				_Cache.RemoveAt(0);
				recordsWriten.Add(record);

				// In OnRecord mode every single record is passed through once as well as the
				// combined one; the ones passed by an earlier call are not passed again.
				if (_Mode == PassThroughMode.OnRecord)
				{
					// Example: batch size 3 in OnRecord mode; a first call with two records yields
					// both and sets _Passed to 2; a second call with one record skips the first
					// two here, yields the third, then yields the combined record.
					if (_Passed > 0)
						_Passed--;
					else
						yield return record;
				}
			}

			var last = recordsWriten.LastOrDefault();
			if (last != null)
			{
				var device = last.Device;
				var buffers = last.GetTags().ToArray();
				var values = new object[buffers.Length];

				for (int k = 0; k < buffers.Length; k++)
				{
					var i = 0;
					var fileValues = new object[recordsWriten.Count];

					while (i < fileValues.Length)
					{
						fileValues[i] = recordsWriten[i].GetValueAt(k);
						i++;
					}

					var buffer = last.GetTag(k);

					// Tags without aggregation keep a null value in the combined record.
					if (buffer.Aggregation != VariableAggregation.None)
					{
						values[k] = buffer.Aggregate(fileValues);
					}
				}

				yield return new PlcVariableCollection(device, buffers, values);
			}
			recordsWriten = null;
		}
		else if (_Mode == PassThroughMode.OnRecord)
		{
			// Below a full batch, OnRecord mode yields the cached records not yet yielded by earlier
			// calls.
			while (_Passed < _Cache.Count)
			{
				yield return _Cache[_Passed++];
			}
		}
	}
}
