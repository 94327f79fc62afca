/*
 * Reads rows of PLC values for a set of relocated blocks, one row per block. FillRows reads every
 * block in a single ReadValues call and cuts the flat result into rows, while FillRow reads one
 * block on its own.
 */
using System;
using System.Collections.Generic;
using IPS7Lnk.Advanced;

internal sealed class PlcBatchReader : PlcBlockDataReader
{
	public PlcBatchReader(IPlcDevice device, RelocatedBlockSet layout)
		: base(device, layout)
	{
	}

	/// <summary>
	/// Reads `count` copies of the types, each block following the one before.
	/// </summary>
	public PlcBatchReader(IPlcDevice device, PlcTypeList types, int count)
		: base(device, new RelocatedBlockSet(types, count, new AddressTable(types)))
	{
	}

	protected override void FillRows(object[][] rows)
	{
		int rowIndex, blockIndex;
		RelocatedBlockSet blocks = GetLayout();
		// Row width comes from block 0, so every block is expected to hold the same number of
		// types.
		int valueCount = blocks[0].CountItems();
		List<PlcType> plcTypes = new List<PlcType>();

		for (blockIndex = 0; blockIndex < blocks.GetCount(); blockIndex++) {
			plcTypes.AddRange(blocks[blockIndex]);
		}

		object[] values = GetConnection().ReadValues(plcTypes);

		for (rowIndex = 0; rowIndex < GetRowCount(); rowIndex++) {
			rows[rowIndex] = new object[valueCount];
			// Example: 3 blocks of 4 types give 12 values; row 1 takes values 4 through 7.
			Array.Copy(values, rowIndex * valueCount, rows[rowIndex], 0, valueCount);
		}
	}

	protected override void FillRow(object[][] rows, int index)
	{
		rows[index] = GetConnection().ReadValues(GetLayout()[index]);
	}
}
