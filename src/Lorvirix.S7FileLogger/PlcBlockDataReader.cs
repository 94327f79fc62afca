/// <summary>
/// Abstract data reader whose columns come from the first row of a relocated block layout: each
/// column is one PLC type, named by its address and typed by its framework type. The layout is
/// turned into an array in the constructor. Field count, names, types and the schema table all read
/// rows[0], while the row count is the array length. GetOrdinal parses a name as an address and
/// searches the rows for it. The schema table is built on its first request and kept.
/// </summary>
internal abstract class PlcBlockDataReader : PlcDataReader {
    private RelocatedBlockSet layout;
    private PlcTypeList[] rows;
    private System.Data.DataTable schemaTable;

    protected PlcBlockDataReader(IPS7Lnk.Advanced.IPlcDevice device, RelocatedBlockSet layout) : base(device) {
        Lorvirix.Guard.DenyNull(layout, StartupVerifier.app(-867749967), false);
        this.layout = layout;
        rows = layout.ToArray();
    }

    protected PlcBlockDataReader(IPS7Lnk.Advanced.PlcDeviceConnection connection, RelocatedBlockSet layout) : base(connection) {
        Lorvirix.Guard.DenyNull(layout, StartupVerifier.app(-867749967), false);
        this.layout = layout;
        rows = layout.ToArray();
    }

    public sealed override int FieldCount {
        get {
            // An empty layout reports zero fields instead of reading a first row that does not
            // exist.
            if (rows.Length == 0) {
                return 0;
            }
            return rows[0].CountItems();
        }
    }

    public RelocatedBlockSet GetLayout() {
        return layout;
    }

    public override int GetRowCount() {
        return rows.Length;
    }

    public IPS7Lnk.Advanced.PlcAddress GetAddress(int index) {
        Lorvirix.Guard.DenyOutOfRange<int>(index, StartupVerifier.app(-867750868), 0, FieldCount);
        return rows[0][index].Address;
    }

    public sealed override string GetDataTypeName(int index) {
        Lorvirix.Guard.DenyOutOfRange<int>(index, StartupVerifier.app(-867750868), 0, FieldCount);
        IPS7Lnk.Advanced.PlcType type = rows[0][index];
        // The type name is the PlcTypeCode member name; a code value that matches no member makes
        // Enum.GetName return null.
        return System.Enum.GetName(typeof(IPS7Lnk.Advanced.PlcTypeCode), type.TypeCode);
    }

    public sealed override System.Type GetFieldType(int index) {
        Lorvirix.Guard.DenyOutOfRange<int>(index, StartupVerifier.app(-867750868), 0, FieldCount);
        return rows[0][index].FrameworkType;
    }

    public sealed override string GetName(int index) {
        return GetAddress(index).ToString();
    }

    public sealed override int GetOrdinal(string name) {
        // A name that parses to an address found in no row yields -1.
        return FindOrdinal(IPS7Lnk.Advanced.PlcAddress.Parse(name));
    }

    public int FindOrdinal(IPS7Lnk.Advanced.PlcAddress address) {
        Lorvirix.Guard.DenyNull(address, StartupVerifier.app(-867750018), false);
        // Rows are searched in order and the field position of the first match is returned; with
        // no rows or no match the result is -1. The inner bound is always the first row's item
        // count.
        for (int row = 0; row < rows.Length; row++) {
            for (int field = 0; field < FieldCount; field++) {
                if (rows[row][field].Address == address) {
                    return field;
                }
            }
        }
        return -1;
    }

    public sealed override System.Data.DataTable GetSchemaTable() {
        // A closed reader throws before building the table or returning the cached one.
        if (IsClosed) {
            throw new System.InvalidOperationException();
        }
        // Built once; later calls return the same table object.
        if (schemaTable == null) {
            schemaTable = new System.Data.DataTable(StartupVerifier.app(-867750132));
            schemaTable.Locale = System.Globalization.CultureInfo.InvariantCulture;
            System.Data.DataColumnCollection columns = schemaTable.Columns;
            System.Data.DataColumn nameColumn = columns.Add(System.Data.Common.SchemaTableColumn.ColumnName, typeof(string));
            System.Data.DataColumn ordinalColumn = columns.Add(System.Data.Common.SchemaTableColumn.ColumnOrdinal, typeof(int));
            System.Data.DataColumn sizeColumn = columns.Add(System.Data.Common.SchemaTableColumn.ColumnSize, typeof(int));
            System.Data.DataColumn typeColumn = columns.Add(System.Data.Common.SchemaTableColumn.ProviderType, typeof(string));
            foreach (System.Data.DataColumn column in schemaTable.Columns) {
                column.ReadOnly = true;
            }
            // With no rows the table stays empty.
            foreach (IPS7Lnk.Advanced.PlcType type in rows.Length == 0 ? System.Linq.Enumerable.Empty<IPS7Lnk.Advanced.PlcType>() : rows[0]) {
                System.Data.DataRow row = schemaTable.NewRow();
                row[nameColumn] = type.Address.ToString();
                // The ordinal is the row count before this row is added, so the columns are
                // numbered 0, 1, 2 in layout order.
                row[ordinalColumn] = schemaTable.Rows.Count;
                row[typeColumn] = type.FrameworkType.ToString();
                row[sizeColumn] = type.Size;
                schemaTable.Rows.Add(row);
                // AcceptChanges leaves each row in the Unchanged state rather than Added.
                row.AcceptChanges();
            }
        }
        return schemaTable;
    }
}
