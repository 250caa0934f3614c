using System;
using UnityEngine;
using UnityEngine.Events;

namespace StoryMaker
{
	[System.Serializable]
	public class StoryPlayActor : ActionTakeBase
	{
		public enum EActionCategory
		{
			NONE,
			PUBLIC,	//Public Actor
			MBOX,	//MessageBoxActor
			STAGE,	//Stage Tween, Highlight
			PROPS,	//Props Hightlight
			CUSTOM, //사용자 정의
		}

		[Header("[동작 제어]")]
		public string TargetName;
		public EActionCategory Category;
		public EActionCommand	Command;
		public string			CustomCommand;
		public string			CommandTarget;

		public string[]			Params;

		public bool IsCustom
		{
			get
			{
				return Category == EActionCategory.CUSTOM;
			}
		}

		public string ToLog
		{
			get
			{
				// Example output: "PROPS.Lamp.Switch.HIGHLIGHT".
				return Category.ToString() + "."
					+ TargetName + "."
					+ CommandTarget + "."
					+ Command.ToString();
			}
		}

		//Bool 타입의 Params 값을 안정적으로 얻어 오기 위한 함수
		public bool BoolParamsAt(int at)
		{
			// An index out of range or null Params yields false, as does an unparsable value, so a
			// missing flag reads as off.
			if(Params == null || at < 0 || Params.Length <= at)
			{
				return false;
			}

			try
			{
				// Boolean.Parse accepts "true" or "false" in any case, with surrounding whitespace
				// allowed.
				return Boolean.Parse(Params[at]);
			}
			catch(Exception)
			{
				Debug.LogWarning("Bool - Invalid Params Value"+Params[at]);
			}

			return false;
		}

		//Float            
		public float FloatParamsAt(int at)
		{
			if (Params == null || at < 0 || Params.Length <= at)
			{
				return 0;
			}

			try
			{
				// float.Parse uses the invariant culture, so a dot is the decimal separator
				// on every locale, and an unparsable value falls back to 0.
				return float.Parse(Params[at], System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				Debug.LogWarning("float - Invalid Params Value" + Params[at]);
			}

			return 0;
		}
	}

}
