/*
 * Turns logged values into display text in one notation (FormatType), with sub-format settings for
 * binary, hex, decimal, boolean and date/time output. Format picks a private Expand method by
 * notation. FormatValue and FormatValues add array handling, joining element texts with Separator.
 * Boolean texts and date and time patterns start from the current UI culture. Setting
 * DecimalFormat or FormatType can reset the decimal place count, so set DecimalPlaces after them.
 * ToString builds a localized description of the current settings.
 */
using System;
using System.Data;
using System.Globalization;
using Lorvirix;
using Lorvirix.Globalization;
using Lorvirix.S7FileLogger;

public sealed partial class DataFormatter
{
	#region Fields

	BinaryFormat _binFormat;
	string _booleanTrueString;
	string _booleanFalseString;
	string _dateFormat;
	string _dateTimeFormat;
	string _timeFormat;
	/// <summary>
	/// Digits after the decimal point; ToString also passes it as the argument when it formats any
	/// detail text.
	/// </summary>
	int _decimalPlaceCount;
	DecimalFormat _decimalFormat;
	HexadecimalFormat _hexFormat;
	bool _joinArrays;
	/// <summary>
	/// Null stands for Environment.NewLine, so HasSeparator is false both when nothing was set and
	/// when a line break was set.
	/// </summary>
	string _arrayItemDelimiter;
	FormatType _type;

	#endregion
	#region Creation

	/// <summary>
	/// The date-time pattern is built once as short date plus a space plus long time, so later
	/// changes to ShortDatePattern or LongTimePattern do not update DateTimePattern. The decimal
	/// format stays at the enum's default value and the decimal places start at 0.
	/// </summary>
	public DataFormatter(FormatType type = FormatType.Binary)
	{
		EnumExtensions.EnsureDefined(type, nameof(type));

		_type = type;
		_booleanTrueString = ObjectHelper.ToStringOfUICulture(true);
		_booleanFalseString = ObjectHelper.ToStringOfUICulture(false);
		DateTimeFormatInfo formatInfo = CultureInfo.CurrentUICulture.DateTimeFormat;
		_dateFormat = formatInfo.ShortDatePattern;
		_timeFormat = formatInfo.LongTimePattern;
		_dateTimeFormat = _dateFormat + " " + _timeFormat;
		_binFormat = BinaryFormat.Bit8;
		_hexFormat = HexadecimalFormat.Hex8;
	}

	#endregion
	#region Properties

	public BinaryFormat BinaryFormat
	{
		get
		{
			return _binFormat;
		}
		set
		{
			EnumExtensions.EnsureDefined(value, nameof(value));
			_binFormat = value;
		}
	}

	public string FalseText
	{
		get
		{
			return _booleanFalseString;
		}
		set
		{
			_booleanFalseString = value;
		}
	}

	public string TrueText
	{
		get
		{
			return _booleanTrueString;
		}
		set
		{
			_booleanTrueString = value;
		}
	}

	public string ShortDatePattern
	{
		get
		{
			return _dateFormat;
		}
		set
		{
			_dateFormat = value;
		}
	}

	public string DateTimePattern
	{
		get
		{
			return _dateTimeFormat;
		}
		set
		{
			_dateTimeFormat = value;
		}
	}

	public int DecimalPlaces
	{
		get
		{
			return _decimalPlaceCount;
		}
		set
		{
			// The guard is given the range 0 to Int32.MaxValue.
			Guard.DenyOutOfRange(value, nameof(value), 0, Int32.MaxValue);

			_decimalPlaceCount = value;
		}
	}

	public DecimalFormat DecimalFormat
	{
		get
		{
			return _decimalFormat;
		}
		set
		{
			EnumExtensions.EnsureDefined(value, nameof(value));

			// The reset happens only on a real change. Any format but Integer or UFixed clears the
			// decimal places, including Float and ScienceFloat, so set DecimalPlaces again
			// afterwards.
			if (_decimalFormat != value)
			{
				_decimalFormat = value;

				if (_decimalFormat != DecimalFormat.Integer &&
					_decimalFormat != DecimalFormat.UFixed)
				{
					_decimalPlaceCount = 0;
				}
			}
		}
	}

	public bool HasSeparator
	{
		get
		{
			return _arrayItemDelimiter != null;
		}
	}

	public HexadecimalFormat HexadecimalFormat
	{
		get
		{
			return _hexFormat;
		}
		set
		{
			EnumExtensions.EnsureDefined(value, nameof(value));
			_hexFormat = value;
		}
	}

	public bool JoinArrays
	{
		get
		{
			return _joinArrays;
		}
		set
		{
			_joinArrays = value;
		}
	}

	public string Separator
	{
		get
		{
			// A null delimiter reads back as a line break.
			return _arrayItemDelimiter ?? Environment.NewLine;
		}
		set
		{
			// A line break is stored as null, and null is stored as null too, so the getter
			// returns Environment.NewLine in both cases.
			if (value != null && String.Equals(value, Environment.NewLine))
			{
				_arrayItemDelimiter = null;
			}
			else
			{
				_arrayItemDelimiter = value;
			}
		}
	}

	public string LongTimePattern
	{
		get
		{
			return _timeFormat;
		}
		set
		{
			_timeFormat = value;
		}
	}

	public FormatType FormatType
	{
		get
		{
			return _type;
		}
		set
		{
			EnumExtensions.EnsureDefined(value, nameof(value));

			// Leaving the Decimal notation clears the decimal place count. Coming back to Decimal
			// does not restore it.
			if (_type != value)
			{
				_type = value;

				if (_type != FormatType.Decimal)
				{
					_decimalPlaceCount = 0;
				}
			}
		}
	}

	#endregion
	#region Methods

	/// <summary>
	/// Copies each field by hand into a fresh instance, overwriting the culture defaults that
	/// constructor set; a new field must be copied here as well.
	/// </summary>
	public DataFormatter CloneFormat()
	{
		DataFormatter clone = new DataFormatter(FormatType.Binary);

		clone._binFormat        = this._binFormat;
		clone._booleanFalseString = this._booleanFalseString;
		clone._booleanTrueString= this._booleanTrueString;
		clone._dateTimeFormat   = this._dateTimeFormat;
		clone._dateFormat       = this._dateFormat;
		clone._decimalPlaceCount= this._decimalPlaceCount;
		clone._decimalFormat    = this._decimalFormat;
		clone._hexFormat        = this._hexFormat;
		clone._joinArrays       = this._joinArrays;
		clone._timeFormat       = this._timeFormat;
		clone._arrayItemDelimiter = this._arrayItemDelimiter;
		clone._type             = this._type;

		return clone;
	}

	/// <summary>
	/// Formats one value in the chosen notation; null gives an empty text.
	/// </summary>
	public string Format(object value)
	{
		if (value == null)
			return String.Empty;

		switch (_type)
		{
			case FormatType.Binary:
				return ExpandBinary(value);

			case FormatType.Boolean:
				return ExpandBoolean(value);

			case FormatType.Date:
			case FormatType.DateTime:
			case FormatType.Time:
				return ExpandDateTime(value);

			case FormatType.Decimal:
				return ExpandDecimal(value);

			case FormatType.Hexadecimal:
				return ExpandHexadecimal(value);
		}

		// Character, String and any unmatched notation give plain UI-culture text.
		return ObjectHelper.ToStringOfUICulture(value);
	}

	/// <summary>
	/// Like Format, but the elements of an array are joined with Separator into one text.
	/// </summary>
	public string FormatValue(object value)
	{
		// Example: int[] {1, 2} in Decimal Integer notation with separator ", " gives "1, 2". With
		// JoinArrays, FormatValues already returns one joined text, and joining that single
		// element leaves it unchanged.
		System.Array values = value as System.Array;

		if (values != null)
			return String.Join(Separator, FormatValues(values));

		return Format(value);
	}

	/// <summary>
	/// Each element goes through Format, so a null element becomes empty text. With JoinArrays the
	/// result is a one-element array holding all texts joined by Separator.
	/// </summary>
	public string[] FormatValues(System.Array values)
	{
		string[] texts = new string[values.Length];

		for (int index = 0; index < values.Length; index++)
			texts[index] = Format(values.GetValue(index));

		if (_joinArrays)
			return new string[] { String.Join(Separator, texts) };

		return texts;
	}

	public override string ToString()
	{
		string typeString = null, detailString = null;

		// Notations without a matching case, such as an undefined sub-format, leave detailString
		// null and return only the type name.
		switch (_type)
		{
			case FormatType.Binary:
				typeString = Resources.FormatType_Binary;

				switch (_binFormat)
				{
					case BinaryFormat.Automatic:
						detailString = Resources.BinaryFormat_Automatic;
						break;

					case BinaryFormat.Bit2:
						detailString = Resources.BinaryFormat_2Bit;
						break;

					case BinaryFormat.Bit4:
						detailString = Resources.BinaryFormat_4Bit;
						break;

					case BinaryFormat.Bit8:
						detailString = Resources.BinaryFormat_8Bit;
						break;

					case BinaryFormat.Bit16:
						detailString = Resources.BinaryFormat_16Bit;
						break;

					case BinaryFormat.Bit32:
						detailString = Resources.BinaryFormat_32Bit;
						break;
				}
				break;

			case FormatType.Boolean:
				typeString = Resources.FormatType_Boolean;
				detailString = _booleanTrueString + " " + _booleanFalseString;
				break;

			case FormatType.Character:
				typeString = Resources.FormatType_Character;
				detailString = Resources.FormatType_Character_Description;
				break;

			case FormatType.String:
				typeString = Resources.FormatType_String;
				detailString = Resources.FormatType_String_Description;
				break;

			case FormatType.Date:
				typeString = Resources.FormatType_Date;
				detailString = _dateFormat;
				break;

			case FormatType.DateTime:
				typeString = Resources.FormatType_DateTime;
				detailString = _dateTimeFormat;
				break;

			case FormatType.Decimal:
				typeString = Resources.FormatType_Decimal;

				switch (_decimalFormat)
				{
					case DecimalFormat.UFixed:
						detailString = Resources.DecimalFormat_UFixed;
						break;

					case DecimalFormat.Integer:
						detailString = Resources.DecimalFormat_Integer;
						break;

					case DecimalFormat.Float:
						// Zero places picks the default description, matching ExpandDecimal, which
						// then uses "G" or a bare "E".
						if (_decimalPlaceCount == 0)
							detailString = Resources.DecimalFormat_DefaultFloat;
						else
							detailString = Resources.DecimalFormat_Float;
						break;

					case DecimalFormat.ScienceFloat:
						if (_decimalPlaceCount == 0)
							detailString = Resources.DecimalFormat_DefaultScienceFloat;
						else
							detailString = Resources.DecimalFormat_ScienceFloat;
						break;
				}

				break;

			case FormatType.Hexadecimal:
				typeString = Resources.FormatType_Hexadecimal;

				switch (_hexFormat)
				{
					case HexadecimalFormat.Automatic:
						detailString = Resources.HexadecimalFormat_Automatic;
						break;

					case HexadecimalFormat.HexZero:
						detailString = Resources.HexFormat_HexZero;
						break;

					case HexadecimalFormat.Hex2:
						detailString = Resources.HexadecimalFormat_2Hex;
						break;

					case HexadecimalFormat.HexZero2:
						detailString = Resources.HexadecimalFormat_2HexZero;
						break;

					case HexadecimalFormat.Hex4:
						detailString = Resources.HexadecimalFormat_4Hex;
						break;

					case HexadecimalFormat.HexZero4:
						detailString = Resources.HexadecimalFormat_4HexZero;
						break;

					case HexadecimalFormat.Hex8:
						detailString = Resources.HexadecimalFormat_8Hex;
						break;

					case HexadecimalFormat.HexZero8:
						detailString = Resources.HexadecimalFormat_8HexZero;
						break;
				}
				break;

			case FormatType.Time:
				typeString = Resources.FormatType_Time;
				detailString = _timeFormat;
				break;
		}

		if (detailString == null)
			return typeString;

		// The decimal place count is formatted into every detail text, so a resource text can show
		// it; the FormatType_MixedFormat resource then combines the result with the type name.
		detailString = StringHelper.Format(detailString, _decimalPlaceCount);
		return StringHelper.Format(Resources.FormatType_MixedFormat, typeString, detailString);
	}

	string ExpandBinary(object value)
	{
		// Width is the minimum digit count. Automatic, or any unmatched format, leaves it at 0, so
		// no padding is added.
		int width = 0;

		if (_binFormat == BinaryFormat.Bit2)
			width = 2;
		else if (_binFormat == BinaryFormat.Bit4)
			width = 4;
		else if (_binFormat == BinaryFormat.Bit8)
			width = 8;
		else if (_binFormat == BinaryFormat.Bit16)
			width = 16;
		else if (_binFormat == BinaryFormat.Bit32)
			width = 32;

		// Unsigned 32-bit and 64-bit values take the 64-bit conversion; an unsigned 64-bit value
		// keeps its bits.
		string bits = value is uint || value is long || value is ulong
			? Convert.ToString(value is ulong ? unchecked((long)(ulong)value) : Convert.ToInt64(value), 2)
			: Convert.ToString(Convert.ToInt32(value), 2);

		// PadLeft never truncates, so longer values keep all their digits, and a negative Int32
		// gives its 32 two's-complement digits. Example: 5 with Bit8 gives "101", padded to
		// "00000101", before StringHelper.Partition is applied with group size 4.
		return
		 StringHelper.Partition
		 (bits.PadLeft(width, '0'),
		 4,
		 '0');
	}

	string ExpandBoolean(object value)
	{
		// Convert.ToBoolean treats any nonzero number as true.
		if (Convert.ToBoolean(value))
			return _booleanTrueString;
		else
			return _booleanFalseString;
	}

	string ExpandDateTime(object value)
	{
		// A DateTime is formatted only under Date or DateTime, and a TimeSpan only under Time. Any
		// other pairing falls through to plain UI-culture text.
		if (value is DateTime)
		{
			DateTime dt = Convert.ToDateTime(value);

			if (_type == FormatType.Date)
				return DateTimeExtensions.ToUICultureFormat(dt, _dateFormat);
			else if (_type == FormatType.DateTime)
				return DateTimeExtensions.ToUICultureFormat(dt, _dateTimeFormat);
		}

		if (value is TimeSpan)
		{
			if (_type == FormatType.Time)
			{
				TimeSpan ts = (TimeSpan)value;
				// The span is added to DateTime's minimum value so a time pattern can render it;
				// for example, 1 h 30 min becomes 01:30 on the first day. A negative span makes
				// AddMilliseconds throw.
				return DateTimeExtensions.ToUICultureFormat(new DateTime().AddMilliseconds(ts.TotalMilliseconds), _timeFormat);
			}
		}

		return ObjectHelper.ToStringOfUICulture(value);
	}

	string ExpandDecimal(object value)
	{
		// The count is written with the invariant culture so the specifier stays "F2" and the
		// like. Example: 3.14159 as Float with 2 places uses "F2" and gives 3.14; with 0 places
		// "G0" uses double's default precision. Integer rounds through Convert.ToInt64, so 2.5
		// becomes 2, while UFixed throws OverflowException for a negative value.
		string strDecCount = ObjectHelper.ToStringOfInvariantCulture(_decimalPlaceCount);

		if (_decimalFormat == DecimalFormat.Integer)
			return Convert.ToInt64(value).ToString("F" + strDecCount);
		else if (_decimalFormat == DecimalFormat.UFixed)
			return Convert.ToUInt64(value).ToString("F" + strDecCount);
		else if (_decimalFormat == DecimalFormat.Float)
			return Convert.ToDouble(value).ToString((_decimalPlaceCount == 0 ? "G" : "F") + strDecCount);
		else if (_decimalFormat == DecimalFormat.ScienceFloat)
			return Convert.ToDouble(value).ToString(_decimalPlaceCount == 0 ? "E" : "E" + strDecCount);

		// Any other decimal format falls back to the value's own ToString, with no UI culture
		// applied.
		return value.ToString();
	}

	string ExpandHexadecimal(object value)
	{
		string formStr = null;
		bool addPrefix = false;
		// Each hex sub-format sets a minimum digit count and a group size for
		// StringHelper.Partition. The HexZero variants also add a "0x" prefix.
		int groupSize = 4;

		if (_hexFormat == HexadecimalFormat.Automatic || _hexFormat == HexadecimalFormat.HexZero)
		{
			formStr = "{0:x}";
			groupSize = 1;
			addPrefix = _hexFormat == HexadecimalFormat.HexZero;
		}
		else if (_hexFormat == HexadecimalFormat.Hex2 || _hexFormat == HexadecimalFormat.HexZero2)
		{
			formStr = "{0:x2}";
			groupSize = 2;
			addPrefix = _hexFormat == HexadecimalFormat.HexZero2;
		}
		else if (_hexFormat == HexadecimalFormat.Hex4 || _hexFormat == HexadecimalFormat.HexZero4)
		{
			formStr = "{0:x4}";
			groupSize = 4;
			addPrefix = _hexFormat == HexadecimalFormat.HexZero4;
		}
		else if (_hexFormat == HexadecimalFormat.Hex8 || _hexFormat == HexadecimalFormat.HexZero8)
		{
			formStr = "{0:x8}";
			groupSize = 4;
			addPrefix = _hexFormat == HexadecimalFormat.HexZero8;
		}
		else if (_hexFormat == HexadecimalFormat.Hex16 || _hexFormat == HexadecimalFormat.HexZero16)
		{
			formStr = "{0:x16}";
			groupSize = 4;
			addPrefix = _hexFormat == HexadecimalFormat.HexZero16;
		}

		// The value is widened to Int64 first, and the unchecked cast keeps an unsigned 64-bit
		// value's bits. A negative number therefore prints 16 lowercase digits: -1 with Hex4 gives
		// ffffffffffffffff.
		string text = StringHelper.Partition
			 (StringHelper.Format(formStr, value is ulong ? unchecked((long)(ulong)value) : Convert.ToInt64(value)),
			 groupSize,
			 '0');

		if (addPrefix)
			text = "0x" + text;

		return text;
	}

	#endregion
}
