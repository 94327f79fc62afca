/*
 * Lets a named PLC value binding be polled only when the base check passes and every stored flag
 * filter matches the value's current value. The filters are copied into one ConditionList in the
 * constructor, and GetItems returns that same list, so changes made through it affect later polls.
 * ToString puts the base text, then the filters joined by "] and [".
 */
using System.Text;
using IPS7Lnk.Advanced;

internal sealed class ConditionalTrigger : PlcValueBinding
{
    private ConditionList m_conditions;

    public ConditionalTrigger(string name, IPlcValue value, params BaseFlagFilter[] filters)
        : base(name, value)
    {
        this.m_conditions = new ConditionList();
        foreach (BaseFlagFilter filter in filters)
        {
            this.m_conditions.Add(filter);
        }
    }

    public ConditionList GetItems()
    {
        return this.m_conditions;
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        if (this.m_conditions.Count > 0)
        {
            for (int i = 0; i < this.m_conditions.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append("] and [");
                }
                sb.Append(this.m_conditions[i].ToString());
            }
        }
        return string.Format("{0} > {1}", base.ToString(), sb.ToString());
    }

    protected override bool CanPoll(PlcDeviceConnection plcDeviceConnection)
    {
        bool isSucceeded = base.CanPoll(plcDeviceConnection);
        if (isSucceeded)
        {
            // Reset after a successful base check. With no filters the loop never runs and the
            // result stays false, so a trigger without filters never polls.
            isSucceeded = false;
            object value = this.GetPlcValue().Value;
            foreach (BaseFlagFilter filter in this.m_conditions)
            {
                if (filter.Matches(value))
                {
                    isSucceeded = true;
                }
                else
                {
                    isSucceeded = false;
                    break;
                }
            }
        }

        return isSucceeded;
    }
}
