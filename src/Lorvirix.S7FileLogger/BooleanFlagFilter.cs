/*
 * Filter holding one invert flag: Matches is true only for a boxed true value, or, when inverted,
 * for any other value including null.
 */
using System;

using Lorvirix;
using Lorvirix.Diagnostics;

internal sealed class BooleanFlagFilter : BaseFlagFilter
{
	private Boolean _invert;
	public Boolean GetInvert()
	{
		return _invert;
	}
	public void SetInvert(Boolean value)
	{
		_invert = value;
	}
	public Boolean Matches(Object value)
	{
		var isTrue = Equals(value, true);
		return _invert ? !isTrue : isTrue;
	}
	public override String ToString()
	{
		return _invert ? @"uses Database" : @"uses File";
	}
}
