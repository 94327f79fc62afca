using System.Text;

/// <summary>
/// Represents a composite value condition.
/// </summary>
internal sealed class CompositeCondition : ConditionGroup
{
	#region Methods

	/// <summary>
	/// True as soon as any condition matches; with no conditions it is false. IsNegated inverts
	/// that result.
	/// </summary>
	public override bool Matches(object value)
	{
		bool satisfied = false;

		foreach (BaseFlagFilter simpleCondition in Conditions) {
			if (simpleCondition.Matches(value)) {
				satisfied = true;
				break;
			}
		}

		// value condition negated?
		if (IsNegated)
			return! satisfied;
		else
			return satisfied;
	}

	/// <summary>
	/// Returns the string that represents the current <see cref="CompositeCondition"/>.
	/// </summary>
	/// <returns>A string that represents the current <see cref="CompositeCondition"/>.</returns>
	public override string ToString()
	{
		ConditionList simpleConditions = Conditions;

		if (simpleConditions.Count == 0) {
			return base.ToString();
		}

		StringBuilder result = new StringBuilder();

		// Joined with " or " to match the any-match evaluation in Matches.
		for (int index = 0; index < simpleConditions.Count; index++) {
			if (index > 0) {
				result.Append(" or ");
			}

			result.Append(simpleConditions[index].ToString());
		}

		return "(" + result.ToString() + ")";
	}

	#endregion
}
