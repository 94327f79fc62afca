/*
 * Tests a value for equality with a stored pattern, can invert the result, and describes itself as
 * text.
 */
using System;
using Lorvirix;

internal sealed class FilterCondition : BaseFlagFilter
{
    private Boolean isNegatedMatch;
    private Object comparePattern;

    public FilterCondition(Object comparePattern)
    {
        this.comparePattern = comparePattern;
    }

    public Boolean GetNegated()
    {
        return this.isNegatedMatch;
    }

    public void SetNegated(Boolean value)
    {
        this.isNegatedMatch = value;
    }

    public Object GetOperand()
    {
        return this.comparePattern;
    }

    public void SetOperand(Object value)
    {
        this.comparePattern = value;
    }

    /// <summary>
    /// The value is converted to the pattern's type before CompareTo, so the int 5 matches the
    /// string pattern "5". A pattern that is not IComparable, null included, never counts as equal,
    /// so the result is then just the negation flag. Convert.ChangeType throws when the value
    /// cannot be converted.
    /// </summary>
    public Boolean Matches(Object value)
    {
        IComparable comparable = this.comparePattern as IComparable;
        Boolean isEqual = false;

        if (comparable != null)
        {
            value = Convert.ChangeType(value, this.comparePattern.GetType());

            isEqual = (comparable.CompareTo(value) == 0);
        }

        return this.isNegatedMatch ? !isEqual : isEqual;
    }

    /// <summary>
    /// String patterns are quoted, giving for example UnequalMatch -&gt; "abc"; a null pattern
    /// shows as empty text.
    /// </summary>
    public override String ToString()
    {
        String patternString = String.Empty;

        if (this.comparePattern != null)
        {
            if (this.comparePattern is String)
                patternString = StringHelper.Format("\"{0}\"", this.comparePattern.ToString());

            else
                patternString = this.comparePattern.ToString();
        }

        if (this.isNegatedMatch)
            return StringHelper.Format("UnequalMatch -> {0}", patternString);

        return StringHelper.Format("EqualMatch -> {0}", patternString);
    }
}
