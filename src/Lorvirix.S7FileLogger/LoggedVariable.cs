/*
 * Models one logged PLC variable: its name, PLC address, data type, optional array length, output
 * format and aggregation. The fields are loaded from an XML element and written back to one by
 * ToXElement, using the same attribute names both ways. The setters for type, address and length
 * keep the other fields consistent with the type by running AdjustLength, AdjustFormat,
 * AdjustAddress or AdjustType. Each of them then ends in RefreshValueHandler, which rebuilds the
 * IPlcValue used to read the value. Aggregate folds a sequence of recorded values into a minimum,
 * maximum, sum or average.
 */
using IPS7Lnk.Advanced;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Lorvirix;
using Lorvirix.S7FileLogger;

/// <summary>Represents a variable.</summary>
internal sealed class LoggedVariable : IdentifiedElement
{
    /// <summary>The PLC address.</summary>
    private PlcAddress address;

    /// <summary>The aggregation function.</summary>
    private VariableAggregation aggregation;

    /// <summary>The cached sample value.</summary>
    private object sampleValue;

    /// <summary>The format options.</summary>
    private DataFormatter format;

    /// <summary>The include-in-record toggle.</summary>
    private bool includeInRecord;

    /// <summary>The array size.</summary>
    private int? length;

    /// <summary>The variable name.</summary>
    private string name;

    /// <summary>The PLC status.</summary>
    private PlcStatus plcStatus;

    /// <summary>The variable type.</summary>
    private VariableType type;

    /// <summary>The PLC value handler.</summary>
    private IPlcValue valueHandler;

    #region Initialization

    /// <summary>Initializes a new instance of the <see cref="LoggedVariable" /> class.</summary>
    /// <param name="Name">The name.</param>
    public LoggedVariable(string Name)
    {
        // Initialize sets the name and the Bool defaults but builds no handler, so the handler
        // must be built here; otherwise Value would be null and Status would dereference a null
        // handler.
        this.Initialize(Name);
        this.RefreshValueHandler();
    }

    /// <summary>Initializes a new instance of the <see cref="LoggedVariable" /> class.</summary>
    /// <param name="element">An element that contains the data.</param>
    public LoggedVariable(XElement element)
        : base(element)
    {
        // Initialize runs first so the attributes below overwrite its defaults. A missing Name or
        // Address attribute makes Attribute return null, so reading Value throws a
        // NullReferenceException.
        this.Initialize(element.Attribute("Name").Value);
        this.address = PlcAddress.Parse(element.Attribute("Address").Value);
        this.includeInRecord = element.AttributeValue("IncludeInRecord", this.includeInRecord);
        // This goes through the DataType property. If the type differs from the Bool default,
        // length, format and address are adjusted, which can change the raw type of the address
        // just parsed. If Type is missing or Bool, the parsed address is kept as written.
        this.DataType = element.AttributeValue("Type", this.type);
        this.aggregation = element.AttributeValue("Aggregation", this.aggregation);
        // The length is read after the type so AdjustLength can correct it. A String with Length
        // 300 or with no Length becomes 254, and a date or time type gets null.
        this.length = element.AttributeValue<Int32?>("Length", this.length);
        this.AdjustLength();

        // When present, this element replaces the formatter that AdjustFormat derived from the
        // type. Type-based defaults, such as two decimal places for Real, are therefore not kept.
        var formatConfig = element.Element("Format");

        if (formatConfig != null)
        {
            var formatType = formatConfig.AttributeValue<FormatType>("Type", FormatType.Binary);

            this.format = new DataFormatter(formatType);

            // Only the attribute that belongs to the chosen format type is read. Character and
            // String formats have no case here and take just the common attributes below.
            switch (formatType)
            {
                case FormatType.Decimal:
                    this.format.DecimalFormat = formatConfig.AttributeValue<DecimalFormat>(
                        "Format",
                        this.format.DecimalFormat);
                    break;

                case FormatType.Boolean:
                    this.format.TrueText = formatConfig.AttributeValue("SetValue", this.format.TrueText);
                    this.format.FalseText = formatConfig.AttributeValue("UnsetValue", this.format.FalseText);
                    break;

                case FormatType.Date:
                    this.format.ShortDatePattern = formatConfig.AttributeValue("Format", this.format.ShortDatePattern);
                    break;

                case FormatType.Time:
                    this.format.LongTimePattern = formatConfig.AttributeValue("Format", this.format.LongTimePattern);
                    break;

                case FormatType.DateTime:
                    this.format.DateTimePattern = formatConfig.AttributeValue("Format", this.format.DateTimePattern);
                    break;

                case FormatType.Binary:
                    this.format.BinaryFormat = formatConfig.AttributeValue("Format", this.format.BinaryFormat);
                    break;

                case FormatType.Hexadecimal:
                    this.format.HexadecimalFormat = formatConfig.AttributeValue("Format", this.format.HexadecimalFormat);
                    break;
            }

            // These three attributes are read for every format type and mirror ToXElement: Padding
            // maps to DecimalPlaces, DefaultText to Separator and QuotedNulls to JoinArrays.
            this.format.DecimalPlaces = formatConfig.AttributeValue("Padding", this.format.DecimalPlaces);
            this.format.Separator = formatConfig.AttributeValue("DefaultText", this.format.Separator);
            this.format.JoinArrays = formatConfig.AttributeValue("QuotedNulls", this.format.JoinArrays);
        }

        // The handler is built once, after address, type, length and format have their final
        // values.
        this.RefreshValueHandler();
    }

    #endregion

    #region Properties

    /// <summary>Gets or sets the address.</summary>
    public PlcAddress Address
    {
        get
        {
            return this.address;
        }

        set
        {
            Guard.DenyNull(value, "value");

            // Assigning an equal address does nothing, so the current handler and the cached
            // sample value survive.
            if (this.address != value)
            {
                this.address = value;

                var lastType = this.type;

                // AdjustType only narrows the raw type of the new address when it is wider than
                // the variable's type; it never changes the type field.
                this.AdjustType();

                if (this.type != lastType)
                {
                    this.AdjustLength();
                    this.AdjustFormat();
                }

                // The handler is rebuilt so later reads use the new address.
                this.RefreshValueHandler();
            }
        }
    }

    /// <summary>Gets or sets the aggregation function.</summary>
    public VariableAggregation Aggregation
    {
        get
        {
            return this.aggregation;
        }

        set
        {
            // The aggregation only affects Aggregate and ToXElement, so no handler rebuild is
            // needed.
            this.aggregation = value;
        }
    }

    /// <summary>Gets or sets the format options.</summary>
    public DataFormatter Format
    {
        get
        {
            return this.format;
        }

        set
        {
            // Null is rejected because ToXElement reads the formatter's properties without checks.
            Guard.DenyNull(value, "value");
            this.format = value;
        }
    }

    /// <summary>Gets or sets if the variable should be included in the record.</summary>
    public bool IsEnabled
    {
        get
        {
            return this.includeInRecord;
        }

        set
        {
            this.includeInRecord = value;
        }
    }

    /// <summary>Gets or sets the length.</summary>
    public int? Length
    {
        get
        {
            return this.length;
        }

        set
        {
            var lastValue = this.length;

            // The equality check comes first, so assigning the current length is a no-op even for
            // types that forbid a length.
            if (lastValue != value)
            {
                // Date, DateTime, Time and TimeOfDay cannot have a length; see IsLengthAllowed.
                if (!this.IsLengthAllowed)
                {
                    throw new NotSupportedException();
                }

                // Null means a scalar value, so only a non-null length is range checked.
                if (value.HasValue)
                {
                    if (this.type == VariableType.String)
                    {
                        // The upper limit of 254 for strings matches the clamp in AdjustLength.
                        Guard.DenyOutOfRange<int>(value, "value", 0, 254);
                    }
                    else
                    {
                        Guard.DenyOutOfRange<int>(value, "value", 0, UInt16.MaxValue);
                    }
                }

                this.length = value;
                // AdjustLength runs after the assignment, so setting null on a String variable
                // stores 254 again.
                this.AdjustLength();
                this.RefreshValueHandler();
            }
        }
    }

    /// <summary>Gets or sets the name.</summary>
    public string Name
    {
        get
        {
            return this.name;
        }

        set
        {
            Guard.DenyNullOrEmpty(value, "value");
            // The name is stored trimmed, so " Tank " is kept as "Tank".
            this.name = value.Trim();
        }
    }

    /// <summary>Gets if the variable can have an array length.</summary>
    /// <value><c>True</c> if the variable can have an array length; otherwise <c>False</c>.</value>
    public bool IsLengthAllowed
    {
        get
        {
            // These four types get scalar-only handlers in RefreshValueHandler, and AdjustLength
            // clears their length.
            return this.type != VariableType.Date
                && this.type != VariableType.DateTime
                && this.type != VariableType.Time
                && this.type != VariableType.TimeOfDay;
        }
    }

    /// <summary>Gets or sets the variable type.</summary>
    public VariableType DataType
    {
        get
        {
            return this.type;
        }

        set
        {
            // Undefined enum values are rejected before any field changes.
            EnumExtensions.EnsureDefined(value, "value");

            if (this.type != value)
            {
                this.type = value;
                // The order matters. The length is clamped first, then the format is replaced and
                // the address raw type is aligned, and the handler is built last from the final
                // address and length. Any custom format is lost on a type change.
                this.AdjustLength();
                this.AdjustFormat();
                this.AdjustAddress();
                this.RefreshValueHandler();
            }
        }
    }

    /// <summary>Gets or sets the PLC status.</summary>
    public PlcStatus Status
    {
        get
        {
            // An explicitly set status takes precedence; setting it to null falls back to the
            // status reported by the handler.
            return this.plcStatus ?? this.valueHandler.Status;
        }

        set
        {
            this.plcStatus = value;
        }
    }

    /// <summary>Gets the value handler.</summary>
    public IPlcValue Value
    {
        get
        {
            // The handler is replaced on every rebuild, so a caller holding an older reference
            // keeps the old address and type.
            return this.valueHandler;
        }
    }

    /// <summary>Gets the name for the element of this instance of the <see cref="IdentifiedElement" /> type.</summary>
    protected override string ElementName
    {
        get
        {
            return "Variable";
        }
    }

    #endregion

    #region Methods

    /// <summary>Gets the sample value.</summary>
    /// <returns>Returns the sample value.</returns>
    public object GetSampleValue()
    {
        // The sample stays cached until RefreshValueHandler clears it.
        if (this.sampleValue == null)
        {
            // A sample is created only when the handler's framework type reports a public
            // parameterless constructor. Otherwise null is returned, and the check repeats on
            // every call.
            if (this.valueHandler.Type.FrameworkType.GetConstructor(Type.EmptyTypes) != null)
            {
                this.sampleValue = Activator.CreateInstance(this.valueHandler.Type.FrameworkType);
            }
        }

        return this.sampleValue;
    }

    /// <summary>Returns a string that represents the current object.</summary>
    /// <returns>Returns a string that represents the current object.</returns>
    public override string ToString()
    {
        // Returns the address text, not the variable name.
        return this.address.ToString();
    }

    /// <summary>Aggregates values.</summary>
    /// <param name="records">The values.</param>
    /// <returns>Returns the aggregated value.</returns>
    public object Aggregate(IEnumerable<object> records)
    {
        // Minimum and Maximum skip entries that are not IComparable, nulls included, and return
        // null for an empty sequence. For 5, 2, 9 the result is 2.
        if (this.aggregation == VariableAggregation.Minimum)
        {
            IComparable min = null;

            foreach (var value in records.OfType<IComparable>())
            {
                // The strict comparison keeps the first of several equal values.
                if ((min == null) || (value.CompareTo(min) < 0))
                {
                    min = value;
                }
            }

            return min;
        }
        else if (this.aggregation == VariableAggregation.Maximum)
        {
            IComparable max = null;

            foreach (var value in records.OfType<IComparable>())
            {
                if ((max == null) || (value.CompareTo(max) > 0))
                {
                    max = value;
                }
            }

            return max;
        }
        else if ((this.aggregation == VariableAggregation.Summarize)
            || (this.aggregation == VariableAggregation.Average))
        {
            // The running sum is seeded with the first record and keeps that record's boxed type.
            object value = null;

            foreach (var entity in records)
            {
                if (value == null)
                {
                    value = entity;
                    continue;
                }

                // The sum is widened by TypeCode order and never narrowed. If value is Int16 and
                // the entry is Int32, Int16's type code is lower, so the value is converted to
                // Int32 before adding.
                if (Type.GetTypeCode(value.GetType()) < Type.GetTypeCode(entity.GetType()))
                {
                    value = Convert.ChangeType(value, entity.GetType());
                }

                // Boolean, Char and String values are replaced by the latest entry instead of
                // being added.
                if (value is Boolean)
                {
                    value = (Boolean)entity;
                }
                else if (value is Char)
                {
                    value = (Char)entity;
                }
                else if (value is SByte)
                {
                    // In C#, adding two SByte, Byte, Int16 or UInt16 values yields an int. After
                    // the first addition the sum is therefore Int32, and later entries take the
                    // Int32 branch. For the bytes 200, 100 and 50, the sum goes 200 (Byte), then
                    // 300 (Int32), then 350.
                    value = ((SByte)value) + ((SByte)entity);
                }
                else if (value is Byte)
                {
                    value = ((Byte)value) + ((Byte)entity);
                }
                else if (value is Int16)
                {
                    value = ((Int16)value) + ((Int16)entity);
                }
                else if (value is UInt16)
                {
                    value = ((UInt16)value) + ((UInt16)entity);
                }
                else if (value is Int32)
                {
                    // Convert.ToInt32 accepts narrower entries, which is needed once the sum has
                    // become Int32 while the entries are still Byte or Int16.
                    value = ((Int32)value) + Convert.ToInt32(entity);
                }
                else if (value is UInt32)
                {
                    value = ((UInt32)value) + ((UInt32)entity);
                }
                else if (value is Int64)
                {
                    value = ((Int64)value) + ((Int64)entity);
                }
                else if (value is UInt64)
                {
                    value = ((UInt64)value) + ((UInt64)entity);
                }
                else if (value is Single)
                {
                    value = ((Single)value) + ((Single)entity);
                }
                else if (value is Double)
                {
                    value = ((Double)value) + ((Double)entity);
                }
                else if (value is Decimal)
                {
                    value = ((Decimal)value) + ((Decimal)entity);
                }
                else if (value is String)
                {
                    value = (String)entity;
                }
            }

            if (this.aggregation == VariableAggregation.Average)
            {
                object average = value;
                // This counts every record in the sequence. For a sum of 350 over three records,
                // the Int32 branch computes 350 / 3 as a long (116) and casts it back to Int32.
                var count = records.LongCount();

                // Integer sums use integer division and are cast back to their type, while Single,
                // Double and Decimal keep the fraction. Boolean, Char, String and a null sum from
                // empty input pass through unchanged.
                if (value is SByte)
                {
                    average = (SByte)((SByte)value / count);
                }
                else if (value is Byte)
                {
                    average = (Byte)((Byte)value / count);
                }
                else if (value is Int16)
                {
                    average = (Int16)((Int16)value / count);
                }
                else if (value is UInt16)
                {
                    average = (UInt16)((UInt16)value / count);
                }
                else if (value is Int32)
                {
                    average = (Int32)((Int32)value / count);
                }
                else if (value is UInt32)
                {
                    average = (UInt32)((UInt32)value / count);
                }
                else if (value is Int64)
                {
                    average = ((Int64)value / count);
                }
                else if (value is UInt64)
                {
                    // The count is cast to UInt64 because C# has no operator that divides a ulong
                    // by a long.
                    average = ((UInt64)value / (UInt64)count);
                }
                else if (value is Single)
                {
                    average = (Single)value / count;
                }
                else if (value is Double)
                {
                    average = (Double)value / count;
                }
                else if (value is Decimal)
                {
                    average = (Decimal)value / count;
                }

                value = average;
            }

            return value;
        }

        // Aggregation None, or any other value, yields null.
        return null;
    }

    /// <summary>Creates a copy of this variable.</summary>
    /// <param name="offset">The byte offset.</param>
    /// <returns>Returns the variable copy.</returns>
    public LoggedVariable WithOffset(int offset)
    {
        // The fields assigned after the constructor overwrite the defaults, so the handler is
        // rebuilt for them; the format is cloned so the copy and the original can change their
        // formats independently.
        var copy = new LoggedVariable(this.name)
        {
            address = this.address.Offset(0, offset),
            includeInRecord = this.includeInRecord,
            format = this.format.CloneFormat()
        };

        // Fields are assigned directly, bypassing the setters' guards and Adjust steps, so the
        // copy keeps the original's type, length and aggregation instead of the Bool defaults from
        // the constructor.
        copy.length = this.length;
        copy.type = this.type;
        copy.aggregation = this.aggregation;
        // This rebuild is required because the constructor built a Bool handler at the default
        // address.
        copy.RefreshValueHandler();

        return copy;
    }

    /// <summary>Gets the element for this instance of the <see cref="IdentifiedElement" /> type.</summary>
    /// <remarks>This method gets called when an instance must be saved.</remarks>
    /// <returns>Returns the element of this instance.</returns>
    public override XElement ToXElement()
    {
        // base.ToXElement supplies the element that the attributes below are added to.
        var element = base.ToXElement();

        element.Add(
            new XAttribute("Name", this.name),
            new XAttribute("IncludeInRecord", this.includeInRecord),
            new XAttribute("Address", this.address.ToString()),
            new XAttribute("Type", EnumExtensions.GetEnumName(this.type)));

        // Length is omitted when null; on loading, the value then comes from Initialize and
        // AdjustLength, which gives 254 for String.
        if (this.length.HasValue)
        {
            element.Add(new XAttribute("Length", this.length));
        }

        // None is omitted; on loading, the aggregation falls back to None from Initialize.
        if (this.aggregation != VariableAggregation.None)
        {
            element.Add(new XAttribute("Aggregation", this.aggregation));
        }

        var xFormat = new XElement("Format", new XAttribute("Type", EnumExtensions.GetEnumName(this.format.FormatType)));
        var formatType = this.format.FormatType;

        // The two switches fill one Format attribute. Boolean, Character and String leave it
        // empty, so no Format attribute is written for them.
        var typeValue = String.Empty;

        switch (formatType)
        {
            case FormatType.Decimal:
                typeValue = EnumExtensions.GetEnumName(this.format.DecimalFormat);
                break;

            case FormatType.Date:
                typeValue = this.format.ShortDatePattern;
                break;

            case FormatType.Time:
                typeValue = this.format.LongTimePattern;
                break;

            case FormatType.DateTime:
                typeValue = this.format.DateTimePattern;
                break;
        }

        // Binary and Hexadecimal settings are written as enum names, while the date and time
        // patterns are written as raw strings.
        switch (formatType)
        {
            case FormatType.Binary:
                typeValue = EnumExtensions.GetEnumName(this.format.BinaryFormat);
                break;

            case FormatType.Hexadecimal:
                typeValue = EnumExtensions.GetEnumName(this.format.HexadecimalFormat);
                break;
        }

        if (typeValue.Length > 0)
        {
            xFormat.Add(new XAttribute("Format", typeValue));
        }

        // SetValue and UnsetValue are written only for Boolean, matching the Boolean case in the
        // XML constructor.
        if (formatType == FormatType.Boolean)
        {
            xFormat.Add(new XAttribute("SetValue", this.format.TrueText));
            xFormat.Add(new XAttribute("UnsetValue", this.format.FalseText));
        }

        // Zero decimal places are omitted; on loading, the value then falls back to the default of
        // a new DataFormatter.
        if (this.format.DecimalPlaces != 0)
        {
            xFormat.Add(new XAttribute("Padding", this.format.DecimalPlaces));
        }

        // The separator is written only when HasSeparator is true, and JoinArrays only when it is
        // true.
        if (this.format.HasSeparator)
        {
            xFormat.Add(new XAttribute("DefaultText", this.format.Separator));
        }

        if (this.format.JoinArrays)
        {
            xFormat.Add(new XAttribute("QuotedNulls", this.format.JoinArrays));
        }

        // The Format element is always written, even when it carries only its Type attribute.
        element.Add(xFormat);
        return element;
    }
    #endregion

    #region Support methods

    /// <summary>Adjusts the PLC address raw type to the selected variable type.</summary>
    private void AdjustAddress()
    {
        // The bit number is captured before the address can be replaced.
        var lastBitNumber = this.address.BitNumber;
        var rawType = VariableTypeExtensions.GetPlcRawType(this.type);

        // When the raw types already match, the address, including its byte and bit numbers, is
        // left as is.
        if (this.address.RawType != rawType)
        {
            if (rawType == PlcRawType.Bit)
            {
                // A bit number below zero becomes 0 when the new raw type is Bit, so the address
                // points at bit 0 of the same byte.
                if (lastBitNumber < 0)
                {
                    lastBitNumber = 0;
                }
            }

            // Data block addresses pass on their operand number, such as the 1 in the default
            // address; other operand types use the overloads without it. When the new raw type is
            // not Bit, the bit number is dropped and the byte number kept.
            if (this.address.OperandType == PlcOperandType.DataBlock)
            {
                if (rawType == PlcRawType.Bit)
                {
                    this.address = new PlcAddress(
                        this.address.OperandType,
                        this.address.OperandNumber,
                        rawType,
                        this.address.ByteNumber,
                        lastBitNumber);
                }
                else
                {
                    this.address = new PlcAddress(
                        this.address.OperandType,
                        this.address.OperandNumber,
                        rawType,
                        this.address.ByteNumber);
                }
            }
            else
            {
                if (rawType == PlcRawType.Bit)
                {
                    this.address = new PlcAddress(
                        this.address.OperandType,
                        rawType,
                        this.address.ByteNumber,
                        lastBitNumber);
                }
                else
                {
                    this.address = new PlcAddress(
                        this.address.OperandType,
                        rawType,
                        this.address.ByteNumber);
                }
            }
        }
    }

    /// <summary>Adjusts the format type to the selected variable type.</summary>
    private void AdjustFormat()
    {
        // A fresh formatter is built each time, so earlier customizations are discarded; types
        // matched by no branch keep the Binary format.
        var format = new DataFormatter(FormatType.Binary);

        if (this.type == VariableType.Bool)
        {
            format.FormatType = FormatType.Boolean;
        }
        else if (this.type == VariableType.Char)
        {
            format.FormatType = FormatType.Character;
        }
        else if ((this.type == VariableType.Byte)
            || (this.type == VariableType.Int)
            || (this.type == VariableType.DInt)
            || (this.type == VariableType.LInt))
        {
            // Signed integer types and Byte map to the Integer decimal format; Word, DWord and
            // LWord map to UFixed.
            format.FormatType = FormatType.Decimal;
            format.DecimalFormat = DecimalFormat.Integer;
        }
        else if ((this.type == VariableType.Word)
            || (this.type == VariableType.DWord)
            || (this.type == VariableType.LWord))
        {
            format.FormatType = FormatType.Decimal;
            format.DecimalFormat = DecimalFormat.UFixed;
        }
        else if (this.type == VariableType.Real)
        {
            // Real gets two decimal places, while LReal and Double get four.
            format.FormatType = FormatType.Decimal;
            format.DecimalFormat = DecimalFormat.Float;
            format.DecimalPlaces = 2;
        }
        else if (this.type == VariableType.LReal)
        {
            format.FormatType = FormatType.Decimal;
            format.DecimalFormat = DecimalFormat.Float;
            format.DecimalPlaces = 4;
        }
        else if (this.type == VariableType.Double)
        {
            format.FormatType = FormatType.Decimal;
            format.DecimalFormat = DecimalFormat.Float;
            format.DecimalPlaces = 4;
        }
        else if (this.type == VariableType.Date)
        {
            format.FormatType = FormatType.Date;
        }
        else if ((this.type == VariableType.Time)
            || (this.type == VariableType.TimeOfDay))
        {
            format.FormatType = FormatType.Time;
        }
        else if (this.type == VariableType.DateTime)
        {
            format.FormatType = FormatType.DateTime;
        }
        else if (this.type == VariableType.String)
        {
            format.FormatType = FormatType.String;
        }

        this.format = format;
    }

    /// <summary>Adjusts the length to the selected variable type.</summary>
    private void AdjustLength()
    {
        if (this.type == VariableType.String)
        {
            // A String with no length or one above 254 gets 254; for example, 300 becomes 254, and
            // 10 stays 10.
            if (!this.length.HasValue || (this.length.Value > 254))
            {
                this.length = 254;
            }
        }
        else if (!this.IsLengthAllowed)
        {
            // Date and time types lose any length; other types keep theirs, including null.
            this.length = null;
        }
    }

    /// <summary>Adjusts the PLC address raw type to the size of the selected variable type.</summary>
    private void AdjustType()
    {
        // The type's numeric value is reinterpreted as a PlcTypeCode to look up its size.
        var plcType = (PlcTypeCode)this.type;

        // The raw type is only ever narrowed: an address whose raw type is no wider than the
        // variable type stays unchanged.
        if (PlcType.GetSize(this.address.RawType) > PlcType.GetSize(plcType))
        {
            var rawType = PlcType.GetRawType(plcType);

            if (rawType == PlcRawType.Bit)
            {
                // When narrowing to a bit address, a bit number below zero becomes 0.
                this.address = new PlcAddress(
                    this.address.Operand,
                    rawType,
                    this.address.ByteNumber,
                    this.address.BitNumber < 0 ? 0 : this.address.BitNumber);
            }
            else
            {
                this.address = new PlcAddress(this.address.Operand, rawType, this.address.ByteNumber);
            }
        }
    }

    /// <summary>Initializes the variable with its name and default settings.</summary>
    /// <param name="Name">The name.</param>
    private void Initialize(string Name)
    {
        // The name is trimmed before the guard, so an empty result is rejected.
        Name = StringHelper.TrimToNull(Name);
        Guard.DenyNullOrEmpty(Name, "Name");
        this.name = Name;
        this.includeInRecord = true;

        // The default address is data block 1, byte 0, raw type Byte; AdjustAddress below converts
        // it to a bit address for the Bool default.
        this.address = new PlcAddress(
            PlcOperandType.DataBlock,
            1,
            PlcRawType.Byte,
            0);

        this.aggregation = VariableAggregation.None;
        this.format = new DataFormatter(FormatType.Binary);
        this.type = VariableType.Bool;

        // Bool keeps a null length, gets the Boolean format and a Bit address, in that order. No
        // handler is built here; each constructor calls RefreshValueHandler afterwards.
        this.AdjustLength();
        this.AdjustFormat();
        this.AdjustAddress();
    }

    /// <summary>Refreshes the value handler.</summary>
    private void RefreshValueHandler()
    {
        // The handler class is chosen by type. A length with a value selects the array handler
        // with that many elements; otherwise the scalar handler is used.
        if (this.type == VariableType.Bool)
        {
            if (this.length.HasValue)
            {
                this.valueHandler = new PlcBooleanArray(this.address, this.length.Value);
            }
            else
            {
                this.valueHandler = new PlcBoolean(this.address);
            }
        }
        else if (this.type == VariableType.Byte)
        {
            if (this.length.HasValue)
            {
                this.valueHandler = new PlcByteArray(this.address, this.length.Value);
            }
            else
            {
                this.valueHandler = new PlcByte(this.address);
            }
        }
        else if (this.type == VariableType.Char)
        {
            if (this.length.HasValue)
            {
                this.valueHandler = new PlcCharArray(this.address, this.length.Value);
            }
            else
            {
                this.valueHandler = new PlcChar(this.address);
            }
        }
        else if (this.type == VariableType.Date)
        {
            // Date, DateTime, Time and TimeOfDay have no array form, which matches IsLengthAllowed
            // keeping their length null.
            this.valueHandler = new PlcDate(this.address);
        }
        else if (this.type == VariableType.DateTime)
        {
            this.valueHandler = new PlcDateTime(this.address);
        }
        else if (this.type == VariableType.DInt)
        {
            if (this.length.HasValue)
            {
                this.valueHandler = new PlcInt32Array(this.address, this.length.Value);
            }
            else
            {
                this.valueHandler = new PlcInt32(this.address);
            }
        }
        else if (this.type == VariableType.DWord)
        {
            if (this.length.HasValue)
            {
                this.valueHandler = new PlcUInt32Array(this.address, this.length.Value);
            }
            else
            {
                this.valueHandler = new PlcUInt32(this.address);
            }
        }
        else if (this.type == VariableType.Int)
        {
            if (this.length.HasValue)
            {
                this.valueHandler = new PlcInt16Array(this.address, this.length.Value);
            }
            else
            {
                this.valueHandler = new PlcInt16(this.address);
            }
        }
        else if (this.type == VariableType.LInt)
        {
            if (this.length.HasValue)
            {
                this.valueHandler = new PlcInt64Array(this.address, this.length.Value);
            }
            else
            {
                this.valueHandler = new PlcInt64(this.address);
            }
        }
        else if (this.type == VariableType.LReal)
        {
            if (this.length.HasValue)
            {
                this.valueHandler = new PlcLRealArray(this.address, this.length.Value);
            }
            else
            {
                this.valueHandler = new PlcLReal(this.address);
            }
        }
        else if (this.type == VariableType.LWord)
        {
            if (this.length.HasValue)
            {
                this.valueHandler = new PlcUInt64Array(this.address, this.length.Value);
            }
            else
            {
                this.valueHandler = new PlcUInt64(this.address);
            }
        }
        else if (this.type == VariableType.Word)
        {
            if (this.length.HasValue)
            {
                this.valueHandler = new PlcUInt16Array(this.address, this.length.Value);
            }
            else
            {
                this.valueHandler = new PlcUInt16(this.address);
            }
        }
        else if (this.type == VariableType.Real)
        {
            if (this.length.HasValue)
            {
                this.valueHandler = new PlcRealArray(this.address, this.length.Value);
            }
            else
            {
                this.valueHandler = new PlcReal(this.address);
            }
        }
        else if (this.type == VariableType.Double)
        {
            if (this.length.HasValue)
            {
                this.valueHandler = new PlcDoubleArray(this.address, this.length.Value);
            }
            else
            {
                this.valueHandler = new PlcDouble(this.address);
            }
        }
        else if (this.type == VariableType.String)
        {
            // String always passes length.Value, which AdjustLength keeps non-null for this type.
            this.valueHandler = new PlcString(this.address, this.length.Value);
        }
        else if (this.type == VariableType.Time)
        {
            this.valueHandler = new PlcTime(this.address);
        }
        else if (this.type == VariableType.TimeOfDay)
        {
            this.valueHandler = new PlcTimeOfDay(this.address);
        }

        // The cached sample is cleared so GetSampleValue creates one for the new handler's type. A
        // type matched by no branch keeps the previous handler, but the cache is still cleared.
        this.sampleValue = null;
    }

    #endregion
}
