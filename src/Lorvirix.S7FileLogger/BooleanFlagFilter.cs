using System;

using Lorvirix;
using Lorvirix.Diagnostics;

/// <summary>
/// Flag filter that matches the value true; with invert set it matches everything else, including
/// null.
/// </summary>
internal sealed class BooleanFlagFilter : BaseFlagFilter
{
	private Boolean _UseDatabase;
	public Boolean GetInvert()
	{
		return _UseDatabase;
	}
	public void SetInvert(Boolean value)
	{
		_UseDatabase = value;
	}
	public Boolean Matches(Object obj)
	{
		// Only a boxed true counts; null or any other value reads as false.
		var validDatabaseTarget = Equals(obj, true);
		return _UseDatabase ? !validDatabaseTarget : validDatabaseTarget;
	}
	public override String ToString()
	{
		return _UseDatabase ? @"uses Database" : @"uses File";
	}
}
