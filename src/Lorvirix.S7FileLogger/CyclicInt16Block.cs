/*
 * Reads the blocks of a cyclic PLC buffer that lie between two Int16 counters, and marks them as
 * read by moving the start counter forward. The start counter is plcLengthWrite, exposed as
 * StartCounter, and the end counter is plcLengthRead, exposed as EndCounter. OnBeforeRead must run
 * first: it snapshots both counters, clamped to the layout's block count, works out how many rows
 * lie between them, wrapping past the last block if needed, and from then on makes GetRowCount
 * report that count. FillRows reads the whole range in one ReadValues call and sets the start
 * counter to the end snapshot. FillRow reads the single block at NextIndex and sets the start
 * counter just past it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Lorvirix;
using IPS7Lnk.Advanced;

internal sealed class CyclicInt16Block : PlcBlockDataReader
{
    /// <summary>
    /// End counter in the PLC; its clamped value is where the unread range stops, exclusive.
    /// </summary>
    private PlcInt16 plcLengthRead;
    /// <summary>
    /// Clamped end snapshot from OnBeforeRead; FillRows writes it back into the start counter after
    /// a bulk read.
    /// </summary>
    private Int16 blockLengthSendToPlc;
    /// <summary>
    /// Set by OnBeforeRead; until then GetRowCount defers to the base class.
    /// </summary>
    private Boolean resultLengthSimulated;
    /// <summary>
    /// Number of rows between the two snapshots, 0 when they are equal.
    /// </summary>
    private Int32 blockLength;
    /// <summary>
    /// Start counter in the PLC; its clamped value is the first block still to be read.
    /// </summary>
    private PlcInt16 plcLengthWrite;
    /// <summary>
    /// Clamped start snapshot from OnBeforeRead; the first block index read.
    /// </summary>
    private Int16 blockLengthReceivedFromPlc;

    public CyclicInt16Block(IPlcDevice device, RelocatedBlockSet info, PlcInt16 plcLengthWrite, PlcInt16 plcLengthRead)
        : base(device, info)
    {
        Guard.DenyNull(plcLengthWrite, "plcLengthWrite", false);
        Guard.DenyNull(plcLengthRead, "plcLengthRead", false);

        // Rejects two counters whose Type values are equal, with an ArgumentException that has no
        // message.
        if (plcLengthWrite.Type == plcLengthRead.Type)
            throw new ArgumentException();

        this.plcLengthWrite = plcLengthWrite;
        this.plcLengthRead = plcLengthRead;
    }

    public CyclicInt16Block(PlcDeviceConnection connection, RelocatedBlockSet info, PlcInt16 plcLengthWrite, PlcInt16 plcLengthRead)
        : base(connection, info)
    {
        Guard.DenyNull(plcLengthWrite, "plcLengthWrite", false);
        Guard.DenyNull(plcLengthRead, "plcLengthRead", false);

        if (plcLengthWrite.Type == plcLengthRead.Type)
            throw new ArgumentException();

        this.plcLengthWrite = plcLengthWrite;
        this.plcLengthRead = plcLengthRead;
    }

    public PlcInt16 EndCounter
    { get { return this.plcLengthRead; } }

    /// <summary>
    /// Turns the base's current row index into a block index in the ring, or -1 when there is no
    /// row or the snapshots are equal. Example with 10 blocks, start 8, end 2 and row 3: 8 + 3 = 11
    /// is not below 10, so the block is 1.
    /// </summary>
    public Int32 NextIndex
    {
        get
        {
            Int32 count = this.GetRowIndex();

            if (count == -1)
                return -1;

            if (this.blockLengthReceivedFromPlc < this.blockLengthSendToPlc)
                return (this.blockLengthReceivedFromPlc + count);

            // Read a block which is at the end of the bufferqueue, which also wraps back to the start.
            else if (this.blockLengthReceivedFromPlc > this.blockLengthSendToPlc)
            {
                if (this.blockLengthReceivedFromPlc + count < this.GetLayout().GetCount())
                    return (this.blockLengthReceivedFromPlc + count);

                return (this.blockLengthReceivedFromPlc + count - this.GetLayout().GetCount());
            }

            return -1;
        }
    }

    /// <summary>
    /// After OnBeforeRead the row count is the ring distance between the snapshots, not the base
    /// count.
    /// </summary>
    public sealed override Int32 GetRowCount()
    {
        if (this.resultLengthSimulated)
            return this.blockLength;

        return base.GetRowCount();
    }

    public PlcInt16 StartCounter
    { get { return this.plcLengthWrite; } }

    /// <summary>
    /// The read mode handed to the base class by default is Acknowledged.
    /// </summary>
    protected override AckState CreateDefaultReadMode()
    {
        return AckState.Acknowledged;
    }

    protected override void OnBeforeRead()
    {
        // Math.Min keeps a counter beyond the layout from indexing past the last block; everything
        // after this uses the snapshots, not the live counter values.
        this.blockLengthReceivedFromPlc = (Int16)Math.Min(this.plcLengthWrite.Value, this.GetLayout().GetCount());

        this.blockLengthSendToPlc = (Int16)Math.Min(this.plcLengthRead.Value, this.GetLayout().GetCount());

        // With 10 blocks, start 3 and end 7 gives 4 rows; start 8 and end 2 gives 10 - 8 + 2 = 4
        // rows. Equal counters give no rows.
        if (this.blockLengthReceivedFromPlc < this.blockLengthSendToPlc)
            this.blockLength = (this.blockLengthSendToPlc - this.blockLengthReceivedFromPlc);

        else if (this.blockLengthReceivedFromPlc > this.blockLengthSendToPlc)
            this.blockLength = (this.GetLayout().GetCount() - this.blockLengthReceivedFromPlc + this.blockLengthSendToPlc);

        else
            this.blockLength = 0;

        // From here on GetRowCount returns blockLength.
        this.resultLengthSimulated = true;
    }

    protected override void FillRows(object[][] result)
    {
        RelocatedBlockSet blocks = this.GetLayout();
        // The row width is taken from block 0; the reshape below assumes every block in the range
        // has this many items.
        int rowLength = blocks[0].CountItems();
        List<PlcType> typesReadFromPlc = new List<PlcType>();

        if (this.blockLengthReceivedFromPlc < this.blockLengthSendToPlc)
        {
            for (int i = this.blockLengthReceivedFromPlc; i < this.blockLengthSendToPlc; i++)
                typesReadFromPlc.AddRange(blocks[i]);
        }
        else if (this.blockLengthReceivedFromPlc > this.blockLengthSendToPlc)
        {
            // Wrapped range: from start to the last block, then from block 0 up to end - 1, so the
            // values stay in ring order.
            for (int i = this.blockLengthReceivedFromPlc; i < this.GetLayout().GetCount(); i++)
                typesReadFromPlc.AddRange(blocks[i]);

            for (int i = 0; i < this.blockLengthSendToPlc; i++)
                typesReadFromPlc.AddRange(blocks[i]);
        }

        // A single call for the whole range; the values come back flat, in the order their types
        // were added.
        object[] resultArray = this.GetConnection().ReadValues(typesReadFromPlc);

        // Marks the whole range as read by setting the start counter to the end snapshot, only
        // after the read has returned.
        this.plcLengthWrite.Value = blockLengthSendToPlc;

        this.GetConnection().WriteValue<Int16>(this.plcLengthWrite);

        // Reshape to an array of arrays.
        for (int i = 0; i < this.blockLength; i++)
        {
            result[i] = new object[rowLength];

            // Row i takes values i * rowLength up to (i + 1) * rowLength - 1; with rowLength 5,
            // row 2 gets values 10 to 14.
            Array.Copy(resultArray, i * rowLength, result[i], 0, rowLength);
        }
    }

    protected override void FillRow(object[][] result, int i)
    {
        Int16 index = (Int16)this.NextIndex;

        // Read the full block.
        result[i] = this.GetConnection().ReadValues(this.GetLayout()[index]);

        // Write back the block number, we have read.
        this.plcLengthWrite.Value = (Int16)(index + 1);
        // Each row is acknowledged right after it is read, so FillRow costs one PLC write per row,
        // where FillRows writes once.
        this.GetConnection().WriteValue<Int16>(this.plcLengthWrite);
    }
}
