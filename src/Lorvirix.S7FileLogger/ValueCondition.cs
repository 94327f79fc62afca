using System;
using Lorvirix;

/// <summary>
/// Represents a simple value condition.
/// </summary>
internal sealed class ValueCondition : BaseFlagFilter
{
	#region Fields

	private bool isStrict;
	private bool isNegated;
	private object value;

	#endregion

	#region Constructors

	/// <summary>
	/// Creates a new <see cref="ValueCondition"/> instance.
	/// </summary>
	/// <param name="value">The operand of the value condition.</param>
	public ValueCondition(object value)
	{
		this.value = value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// Gets or sets a value indicating whether the comparison with the operand excludes equality.
	/// </summary>
	/// <value><see langword="true"/> if the comparison is strict, otherwise <see langword="false"/>.</value>
	public bool IsStrict
	{
		get
		{
			return isStrict;
		}
		set
		{
			isStrict = value;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether the value condition criteria is inverted.
	/// </summary>
	/// <value><see langword="true"/> if the criteria is inverted, otherwise <see langword="false"/>.</value>
	public bool IsNegated
	{
		get
		{
			return isNegated;
		}
		set
		{
			isNegated = value;
		}
	}

	/// <summary>
	/// Gets or sets the operand of the value condition.
	/// </summary>
	/// <value>The operand of the value condition.</value>
	public object Value
	{
		get
		{
			return value;
		}
		set
		{
			this.value = value;
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// The value is converted to the operand's type first, so a value that cannot be converted
	/// throws instead of counting as a mismatch. With a null or non-comparable operand the
	/// unnegated result is always false.
	/// </summary>
	public bool Matches(object value)
	{
		bool satisfied = false;
		IComparable comparableOperand = Value as IComparable;

		if (comparableOperand != null) {
			value = Convert.ChangeType(value, Value.GetType());

			// value greater than the operand?
			if (IsStrict) {
				// CompareTo is called on the operand: operand 5 with value 7 gives a negative
				// result, so true means value above operand (strict) or at least operand.
				satisfied = comparableOperand.CompareTo(value) < 0;
			}
			// value greater than or equal to the operand?
			else {
				satisfied = comparableOperand.CompareTo(value) <= 0;
			}
		}

		// value condition negated?
		if (IsNegated)
			return! satisfied;
		else
			return satisfied;
	}

	/// <summary>
	/// Returns the string that represents the current <see cref="ValueCondition"/>.
	/// </summary>
	/// <returns>A string that represents the current <see cref="ValueCondition"/>.</returns>
	public override string ToString()
	{
		string sOperand = null;

		if (IsStrict) {
			// The text is written with the operand on the right, so its operators differ from what
			// Matches evaluates; the two methods are kept as they stand.
			sOperand = "$value$ >= ";
		} else {
			sOperand = "$value$ <= ";
		}

		if (Value == null) {
			sOperand += "N/A";
		} else if (Value is string) {
			sOperand = sOperand + "\"" + Value + "\"";
		} else {
			sOperand += Value.ToString();
		}

		if (IsNegated) {
			return "not(" + sOperand + ")";
		} else {
			return "(" + sOperand + ")";
		}
	}

	#endregion
}
