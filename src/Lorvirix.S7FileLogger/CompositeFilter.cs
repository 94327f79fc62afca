/// <summary>
/// A filter that matches only when every contained condition matches, stopping at the first one
/// that fails. IsNegated inverts the outcome. ToString joins the conditions' texts with a separator
/// and wraps them in an opening and a closing text, falling back to the base text when there are no
/// conditions.
/// </summary>
internal sealed class CompositeFilter : ConditionGroup {
    public CompositeFilter(params BaseFlagFilter[] items) : base(items) {
    }

    public override bool Matches(object item) {
        // Starting at false means an empty condition list does not match, or matches when negated.
        bool result = false;
        foreach (BaseFlagFilter condition in Conditions) {
            if (condition.Matches(item)) {
                result = true;
                continue;
            }
            result = false;
            break;
        }
        // When IsNegated is set, the combined result is inverted.
        if (IsNegated) {
            return !result;
        }
        return result;
    }

    public override string ToString() {
        ConditionList conditions = Conditions;
        if (conditions.Count == 0) {
            return base.ToString();
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int index = 0; index < conditions.Count; index++) {
            if (index > 0) {
                builder.Append(StartupVerifier.app(-867750736));
            }
            builder.Append(conditions[index].ToString());
        }
        return StartupVerifier.app(-867750843) + builder.ToString() + StartupVerifier.app(-867750819);
    }
}
