/// <summary>
/// Builds count versions of one PlcTypeList, each relocated once more through the address table,
/// and serves them by index, enumeration or array copy. Block 0 holds the source types unchanged.
/// Every later block is made by relocating the previous block's types again, so block i has passed
/// through Relocate i times.
/// </summary>
internal sealed class RelocatedBlockSet : System.Collections.Generic.IEnumerable<PlcTypeList>, System.Collections.IEnumerable
{
    #region Felder
    private int count;

    private PlcTypeList source;
    private PlcTypeList[] blocks;

    private AddressTable addressMap;
    

    #endregion


    #region Konstruktoren
    public RelocatedBlockSet(PlcTypeList source, int count, AddressTable addressMap)
    {
        Lorvirix.Guard.DenyNull(source, StartupVerifier.app(-867749967), false);
        // A count of 0 is allowed and gives an empty set.
        Lorvirix.Guard.DenyOutOfRange<int>(count, StartupVerifier.app(-867750076), 0, int.MaxValue);
        Lorvirix.Guard.DenyNull(addressMap, StartupVerifier.app(-867750059), false);
        this.source = source;
        this.count = count;
        this.addressMap = addressMap;
        // types is the working array: each pass overwrites it with the relocated values before the
        // next block is built from it.
        IPS7Lnk.Advanced.PlcType[] types = this.source.ToArray();
        blocks = new PlcTypeList[this.count];
        if (this.count > 0)
        {
            blocks[0] = new PlcTypeList(types);
            for (int blockIndex = 1; blockIndex < count; blockIndex++)
            {
                for (int typeIndex = 0; typeIndex < types.Length; typeIndex++)
                {
                    IPS7Lnk.Advanced.PlcType type = types[typeIndex];
                    IPS7Lnk.Advanced.PlcOperand operand = type.Address.Operand;
                    // The offset is looked up by each type's operand in the address table, so
                    // types on different operands can move by different amounts.
                    types[typeIndex] = type.Relocate(0, this.addressMap[operand].ByteOffset);
                }
                blocks[blockIndex] = new PlcTypeList(types);
            }
        }
    }

    #endregion


    #region Eigenschaften
    #region Öffentlich
    public int GetCount()
    {
        return count;
    }

    public PlcTypeList GetSource()
    {
        return source;
    }

    public AddressTable GetAddressMap()
    {
        return addressMap;
    }

    public PlcTypeList this[int index]
    {
        get
        {
            Lorvirix.Guard.DenyOutOfRange<int>(index, StartupVerifier.app(-867750868), 0, blocks.Length);
            return blocks[index];
        }
    }
    #endregion
    #endregion


    #region Methoden
    #region Öffentlich
    public System.Collections.Generic.IEnumerator<PlcTypeList> GetEnumerator()
    {
        // Enumerates a copy of the blocks array in order from block 0 to count - 1.
        return new System.Collections.Generic.List<PlcTypeList>(blocks).GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
    
    public PlcTypeList[] ToArray()
    {
        // Returns a new array, so changing it leaves this set's blocks unchanged.
        PlcTypeList[] result = new PlcTypeList[count];
        System.Array.Copy(blocks, result, count);
        return result;
    }
    #endregion
    #endregion
}
