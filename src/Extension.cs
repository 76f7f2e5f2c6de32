/*
 * String parsing helpers that never throw: unparsable or null input gives false or 0, so callers
 * cannot tell a stored zero from a bad value.
 */
using UnityEngine;

public static class Extension
{
	public static bool ToBool(this string value)
	{
		bool b;
		if(bool.TryParse(value, out b))
		{
			return b;
		}
		return false;
	}

	public static float ToFloat(this string value)
	{
		float f;
		if(float.TryParse(value, out f))
		{
			return f;
		}
		return 0;
	}

	public static int ToInt(this string value)
	{
		int i;
		if(int.TryParse(value, out i))
		{
			return i;
		}
		return 0;
	}
}
