/// <summary>
/// Base class for filters that combine child filters. RequireAll decides how the children are
/// combined.
/// </summary>
abstract class ConditionGroup : BaseFlagFilter
{
    ConditionList conditions;

    bool requireAll;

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

    public bool RequireAll
    {
        get { return requireAll; }
        set { requireAll = value; }
    }
}
