using System;
using System.Linq;
using IPS7Lnk.Advanced;
using Lorvirix;

/// <summary>
/// Every part is held as a non-negative distance; negative inputs are clamped to zero.
/// </summary>
internal struct AddressSpan
{
	public static readonly AddressSpan Empty;

	#region Fields

	int _operandOffset;
	int _byteOffset;
	int _bitOffset;

	#endregion
	#region Construction

	internal AddressSpan(int operandOffset)
	{
		_operandOffset = Math.Max(0, operandOffset);
		_byteOffset = 0;
		_bitOffset = 0;
	}

	internal AddressSpan(int operandOffset, int byteOffset)
		: this(operandOffset)
	{
		_byteOffset = Math.Max(0, byteOffset);
	}

	internal AddressSpan(int operandOffset, int byteOffset, int bitOffset)
		: this(operandOffset, byteOffset)
	{
		_bitOffset = Math.Max(0, bitOffset);
	}

	#endregion
	#region Properties

	/// <summary>
	/// Die Anzahl der Bits.
	/// </summary>
	public int BitOffset
	{
		get { return _bitOffset; }
	}

	/// <summary>
	/// Die Anzahl der Bytes.
	/// </summary>
	public int ByteOffset
	{
		get { return _byteOffset; }
	}

	/// <summary>
	/// Die Anzahl der Operanden.
	/// </summary>
	/// <value>Die Anzahl.</value>
	public int OperandOffset
	{
		get
		{
			return _operandOffset;
		}
	}

	/// <summary>
	/// Ein Wert, der angibt, ob der Abstand leer ist (<see langword="true"/>) oder nicht (<see langword="false"/>).
	/// </summary>
	public bool IsZero
	{
		get
		{
			return _operandOffset == 0 && _byteOffset == 0 && _bitOffset == 0;
		}
	}

	#endregion
	#region Methods

	/// <summary>
	/// Berechnet einen Abstand zwischen zwei Adressen.
	/// </summary>
	public static AddressSpan Between(PlcAddress left, PlcAddress right)
	{
		Guard.DenyNull(left, nameof(left));
		Guard.DenyNull(right, nameof(right));

		// Distances are measured only between addresses of the same operand type.
		if (left.OperandType != right.OperandType)
			throw new ArgumentException();

		// Each part is an absolute difference taken on its own, so the order of the arguments does
		// not matter. Example: bytes 10.3 and 12.1 give 2 bytes and 2 bits, not a single combined
		// bit distance.
		int operands, bytes, bits;

		operands =
		  Math.Max(left.OperandNumber, right.OperandNumber) -
		  Math.Min(left.OperandNumber, right.OperandNumber);

		bytes =
		  Math.Max(left.ByteNumber, right.ByteNumber) -
		  Math.Min(left.ByteNumber, right.ByteNumber);

		bits =
		  Math.Max(left.BitNumber, right.BitNumber) -
		  Math.Min(left.BitNumber, right.BitNumber);

		return new AddressSpan(operands, bytes, bits);
	}

	/// <summary>
	/// Addiert diesen Abstand mit einem anderen Abstand.
	/// </summary>
	public AddressSpan Add(AddressSpan other)
	{
		return new AddressSpan(this._operandOffset + other._operandOffset, this._byteOffset + other._byteOffset, _bitOffset + other._bitOffset);
	}

	/// <summary>
	/// Subtrahiert einen anderen Abstand von diesem Abstand.
	/// </summary>
	public AddressSpan Subtract(AddressSpan other)
	{
		// Each difference below zero clamps to zero through the constructor; it does not borrow.
		// Example: 3 bytes minus 5 bytes gives 0 bytes.
		return new AddressSpan(this._operandOffset - other._operandOffset, this._byteOffset - other._byteOffset, _bitOffset - other._bitOffset);
	}

	/// <summary>
	/// Gibt eine <see cref="System.String"/> Darstellung dieses
	/// Objekts zurück.
	/// </summary>
	/// <returns><see cref="System.String"/> Darstellung des aktuellen Objekts.</returns>
	public override string ToString()
	{
		return StringHelper.Format
		(
		   "0 - {0}.{1}.{2}", _operandOffset, _byteOffset, _bitOffset
		);
	}

	#endregion
}
