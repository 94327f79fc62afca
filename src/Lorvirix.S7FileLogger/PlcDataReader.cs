/// <summary>
/// Serves rows fetched by a subclass as a DbDataReader with a single result set. The first Read
/// after construction or Rewind calls OnBeforeRead and sizes a rows array from GetRowCount. It then
/// fills that array either all at once on row 0 (Batch, the default) or one row at a time as Read
/// reaches it (Single). Typed getters cast values from the current row of that array, and they
/// throw until Read has run and again after Close.
/// </summary>
internal abstract class PlcDataReader : System.Data.Common.DbDataReader, IPlcRecordSource, System.Data.IDataReader, System.IDisposable, System.Data.IDataRecord
{
    #region Felder
    /// <summary>
    /// Chosen by CreateDefaultReadMode in the constructor and changeable through SetReadMode; Read
    /// checks it on every row.
    /// </summary>
    private AckState readMode;

    /// <summary>
    /// One slot per row, allocated on the first Read after construction or Rewind.
    /// </summary>
    private object[][] rows;
    private IPS7Lnk.Advanced.PlcDeviceConnection connection;

    private bool isClosed;
    /// <summary>
    /// -1 means no Read has run since construction or Rewind, and getters throw until Read moves it
    /// to 0 or beyond.
    /// </summary>
    private int rowIndex;
    
    #endregion


    #region Konstruktoren
    protected PlcDataReader(IPS7Lnk.Advanced.IPlcDevice device) : this()
    {
        Lorvirix.Guard.DenyNull(device, StartupVerifier.app(-867750898), false);
        connection = device.CreateConnection(false);
    }
    protected PlcDataReader(IPS7Lnk.Advanced.PlcDeviceConnection connection) : this()
    {
        Lorvirix.Guard.DenyNull(connection, StartupVerifier.app(-867750883), false);
        this.connection = connection;
    }
    private PlcDataReader()
    {
        rowIndex = -1;
        // This virtual call runs inside the base constructor, before a subclass constructor body
        // has set its own fields.
        readMode = CreateDefaultReadMode();
    }
    #endregion


    #region Eigenschaften
    #region Öffentlich
    public AckState GetReadMode()
    {
        return readMode;
    }
    public void SetReadMode(AckState value)
    {
        readMode = value;
    }

    public IPS7Lnk.Advanced.PlcDeviceConnection GetConnection()
    {
        return connection;
    }


    #endregion


    #region Öffentlich
    public sealed override int Depth
    {
        get
        {
            return 0;
        }
    }

    public IPS7Lnk.Advanced.IPlcDevice GetDevice()
    {
        return connection.Device;
    }

    public sealed override bool HasRows
    {
        get
        {
            return GetRowCount() != 0;
        }
    }

    public sealed override bool IsClosed
    {
        get
        {
            return isClosed;
        }
    }

    public int GetRowIndex()
    {
        return rowIndex;
    }

    public sealed override int RecordsAffected
    {
        get
        {
            return 0;
        }
    }
    #endregion

    #region Virtuell
    protected virtual AckState CreateDefaultReadMode()
    {
        return AckState.Batch;
    }

    #endregion
    #endregion


    #region Indexer
    public sealed override object this[string name]
    {
        get
        {
            return this[GetOrdinal(name)];
        }
    }

    public sealed override object this[int ordinal]
    {
        get
        {
            return GetValue(ordinal);
        }
    }
    #endregion


    #region Methoden
    #region Öffentlich
    public sealed override void Close()
    {
        isClosed = true;
    }

    public sealed override bool GetBoolean(int ordinal)
    {
        EnsureOrdinalReadable(ordinal);
        // The direct cast unboxes the stored object, so the value must already be a bool; a boxed
        // int here throws InvalidCastException.
        return (bool)rows[rowIndex][ordinal];
    }

    public sealed override byte GetByte(int ordinal)
    {
        EnsureOrdinalReadable(ordinal);
        return (byte)rows[rowIndex][ordinal];
    }

    public sealed override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
    {
        EnsureOrdinalReadable(ordinal);
        byte[] data = (byte[])rows[rowIndex][ordinal];
        System.Array.Copy(data, dataOffset, buffer, bufferOffset, length);
        // Copies length elements starting at dataOffset but returns the stored array's full
        // length: with 10 stored bytes, dataOffset 4 and length 3, three bytes are copied and 10
        // is returned.
        return data.Length;
    }

    public sealed override char GetChar(int ordinal)
    {
        EnsureOrdinalReadable(ordinal);
        return (char)rows[rowIndex][ordinal];
    }

    public sealed override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
    {
        EnsureOrdinalReadable(ordinal);
        char[] data = (char[])rows[rowIndex][ordinal];
        System.Array.Copy(data, dataOffset, buffer, bufferOffset, length);
        return data.Length;
    }

    public sealed override System.DateTime GetDateTime(int ordinal)
    {
        EnsureOrdinalReadable(ordinal);
        return (System.DateTime)rows[rowIndex][ordinal];
    }

    public sealed override decimal GetDecimal(int ordinal)
    {
        EnsureOrdinalReadable(ordinal);
        return (decimal)rows[rowIndex][ordinal];
    }

    public sealed override double GetDouble(int ordinal)
    {
        EnsureOrdinalReadable(ordinal);
        return (double)rows[rowIndex][ordinal];
    }

    public sealed override System.Collections.IEnumerator GetEnumerator()
    {
        return new System.Data.Common.DbEnumerator(this);
    }

    public sealed override float GetFloat(int ordinal)
    {
        EnsureOrdinalReadable(ordinal);
        return (float)rows[rowIndex][ordinal];
    }

    public sealed override System.Guid GetGuid(int ordinal)
    {
        // The value is read as a string and parsed on each call, so text that is not a Guid throws
        // FormatException.
        return new System.Guid(GetString(ordinal));
    }

    public sealed override short GetInt16(int ordinal)
    {
        EnsureOrdinalReadable(ordinal);
        return (short)rows[rowIndex][ordinal];
    }

    public sealed override int GetInt32(int ordinal)
    {
        EnsureOrdinalReadable(ordinal);
        return (int)rows[rowIndex][ordinal];
    }

    public sealed override long GetInt64(int ordinal)
    {
        EnsureOrdinalReadable(ordinal);
        return (long)rows[rowIndex][ordinal];
    }

    public sealed override string GetString(int ordinal)
    {
        EnsureOrdinalReadable(ordinal);
        return (string)rows[rowIndex][ordinal];
    }

    public sealed override object GetValue(int ordinal)
    {
        EnsureOrdinalReadable(ordinal);
        return rows[rowIndex][ordinal];
    }

    public sealed override int GetValues(object[] values)
    {
        EnsureReadable();
        // Copies only as many values as both arrays hold: a 3-slot buffer against a 5-value row
        // gets the first 3 and returns 3.
        int count = System.Math.Min(values.Length, rows[rowIndex].Length);
        System.Array.Copy(rows[rowIndex], values, count);
        return count;
    }

    public sealed override bool IsDBNull(int ordinal)
    {
        EnsureOrdinalReadable(ordinal);
        // Always false once the reader and ordinal checks pass; the stored value is not inspected.
        return false;
    }

    public sealed override bool NextResult()
    {
        EnsureReadable();
        return false;
    }

    public sealed override bool Read()
    {
        if (isClosed)
        {
            throw new System.InvalidOperationException();
        }
        // Rows are rebuilt here, so a rewound reader asks the subclass for fresh data.
        if (rowIndex == -1)
        {
            InitializeRows();
        }
        rowIndex++;
        if (rowIndex < GetRowCount())
        {
            // Single mode fills each row as Read reaches it; Batch mode fills every row in one
            // call on row 0, and later Reads only advance the index.
            if (GetReadMode() == AckState.Single)
            {
                ReadCurrentRow();
            }
            else
                if (GetReadMode() == AckState.Batch && rowIndex == 0)
            {
                ReadAllRows();
            }
        }
        // With 3 rows, Reads return true, true, true, then false; further Reads keep incrementing
        // rowIndex and return false.
        return rowIndex < GetRowCount();
    }
    #endregion

    #region Virtuell
    protected virtual void OnBeforeRead()
    {
    }
    #endregion

    #region Geschützt
    protected void EnsureReadable()
    {
        if (isClosed || rowIndex == -1)
        {
            throw new System.InvalidOperationException();
        }
    }

    protected void EnsureOrdinalReadable(int ordinal)
    {
        EnsureReadable();
        Lorvirix.Guard.DenyOutOfRange<int>(ordinal, StartupVerifier.app(-867750868), 0, FieldCount);
    }
    #endregion


    #region Internal
    internal void Rewind()
    {
        if (isClosed)
        {
            throw new System.InvalidOperationException();
        }
        // The next Read calls OnBeforeRead again and allocates a new rows array before starting at
        // row 0.
        rowIndex = -1;
    }
    #endregion


    #region Private
    private void InitializeRows()
    {
        OnBeforeRead();
        // OnBeforeRead runs before GetRowCount, so a subclass can prepare its data there before
        // the array is sized.
        rows = new object[GetRowCount()][];
    }

    private void ReadAllRows()
    {
        FillRows(rows);
    }

    private void ReadCurrentRow()
    {
        FillRow(rows, rowIndex);
    }
    #endregion
    #endregion

    #region Abstrakt
    public abstract int GetRowCount();
    /// <summary>
    /// Getters index rows[rowIndex] directly, so a slot that FillRows or FillRow leaves null makes
    /// them throw.
    /// </summary>
    protected abstract void FillRows(object[][] rows);
    protected abstract void FillRow(object[][] rows, int rowIndex);
    #endregion
}
