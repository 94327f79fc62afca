/// <summary>
/// Base class for filters that combine child filters. IsNegated inverts the combined result.
/// </summary>
abstract class ConditionGroup : BaseFlagFilter
{
    ConditionList conditions;

    bool isNegated;

    public abstract bool Matches(object value);

    protected ConditionGroup(params BaseFlagFilter[] items)
    {
        conditions = new ConditionList();

        foreach (var item in items)
            conditions.Add(item);
    }

    public ConditionList Conditions
    {
        get { return conditions; }
    }

    public bool IsNegated
    {
        get { return isNegated; }
        set { isNegated = value; }
    }
}
