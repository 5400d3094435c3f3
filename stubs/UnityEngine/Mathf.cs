// Unity engine stand-in: float maths.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Clamp01(float value)
		{
			return Math.Clamp(value, 0f, 1f);
		}
	}
}
