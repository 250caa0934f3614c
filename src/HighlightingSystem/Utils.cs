/*
 * Input helpers that treat an array of keys as one key and combine opposing key sets into -1, 0 or
 * 1. They read axes without failing on unknown names and remap a value's magnitude with a dead
 * zone while keeping its sign.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace HighlightingSystem
{
	public static class InputHelper
	{
		static Dictionary<string, bool> cachedHasAxis = new Dictionary<string, bool>();

		public static bool GetKey(KeyCode[] keys)
		{
			if(keys != null)
			{
				for(int i = 0, c = keys.Length; i < c; i++)
				{
					if(Input.GetKey(keys[i]))
					{
						return true;
					}
				}
			}

			return false;
		}

		public static bool GetKeyDown(KeyCode[] keys)
		{
			if(keys != null)
			{
				for(int i = 0, c = keys.Length; i < c; i++)
				{
					if(Input.GetKeyDown(keys[i]))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Positive and negative keys cancel each other: holding both gives 0.
		/// </summary>
		public static int GetKey(KeyCode[] keysPositive, KeyCode[] keysNegative)
		{
			int value = 0;

			if(GetKey(keysPositive))
			{
				++value;
			}

			if(GetKey(keysNegative))
			{
				--value;
			}

			return value;
		}

		public static int GetKeyDown(KeyCode[] keysPositive, KeyCode[] keysNegative)
		{
			int value = 0;

			if(GetKeyDown(keysPositive))
			{
				++value;
			}

			if(GetKeyDown(keysNegative))
			{
				--value;
			}

			return value;
		}

		public static float GetAxis(string axisName)
		{
			if(HasAxis(axisName))
				return Input.GetAxisRaw(axisName);

			return 0.0f;
		}

		public static bool HasAxis(string axisName)
		{
			bool has;

			// Each axis name is probed once; the result is cached for later calls, and an
			// exception counts as the axis not being defined.
			if(cachedHasAxis.TryGetValue(axisName, out has))
				return has;

			try { Input.GetAxisRaw(axisName); }
			catch
			{
				cachedHasAxis.Add(axisName, false);
				return false;
			}

			cachedHasAxis.Add(axisName, true);
			return true;
		}

		public static float Remap(float x, float xMin, float xMax, float yMin, float yMax)
		{
			float sign, value;

			if(x >= 0.0f)
			{
				sign = 1.0f;
				value = x;
			}
			else
			{
				sign = -1.0f;
				value = -x;
			}

			// Example: Remap(-0.6, 0.2, 1, 0, 10) gives value 0.6 and v 0.5, so it returns -5;
			// magnitudes below xMin give 0 and those above xMax give ±yMax.
			if(value < xMin)
				return 0.0f;

			if(value > xMax)
				return sign * yMax;

			float v = ((value - xMin) / (xMax - xMin));

			return sign * Mathf.Lerp(yMin, yMax, v);
		}
	}

	[Serializable]
	public class RaycastEvent : UnityEvent<RaycastHit> {}
}
