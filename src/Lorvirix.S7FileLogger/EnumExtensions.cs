/*
 * Extension helpers for any enum value: one throws when the value is not a declared member, the
 * other returns the member name.
 */
using System;
using System.ComponentModel;

using Lorvirix;

public static class EnumExtensions
{
	public static void EnsureDefined(this System.Enum value, String argument)
	{
		Guard.DenyNull(value, "value");
		// A combined flags value that no single member declares counts as undefined and throws as
		// well.
		if(!Enum.IsDefined(value.GetType(), value))
			throw new InvalidEnumArgumentException(argument, unchecked((int)Convert.ToInt64(value)), value.GetType());
	}
	public static String GetEnumName(this System.Enum value)
	{
		Guard.DenyNull(value, "value");
		return Enum.GetName(value.GetType(), value);
	}
}
