/*
 * Serializable data for a dialogue action take: which command and operation apply, the keys used
 * to fetch the script and narration, the title and text, and a duration.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace StoryMaker
{
	//Board : 대사. 대사영역 + 동기화
	[System.Serializable]
	public class StoryScript : ActionTakeBase
	{
		/// <summary>
		/// A flags enum: NONE is 0, TITLE and SCRIPT are separate bits, and both together give 3.
		/// </summary>
		[System.Flags]
		public enum EScriptColor
		{
			NONE,
			TITLE = 1,
			SCRIPT = 2,
		}

		public enum EScriptEffect
		{
			NONE,
			TYPE1,
			TYPE2,
			TYPE3,
		}

		public enum EPanelBackground
		{
			NONE,
			TRANSPARENT,
			COLOR,
		}

		public enum EScriptIcon
		{
			NONE,
			INFO,
			QUESTION,
			WARNING,
			ERROR,
			TIP,
			CUSTOM,
		}

		public enum EScriptCommand
		{
			NONE,
			TITLE,
			STORY,
			STEP,
			ALERT,
			TIP,
			STORYLINE,
			CUSTOM,
		}

		public enum EScriptOperation
		{
			NONE,
			SHOW,
			OPEN,
			CLOSE,
		}

		[Header("[스크립트 제어]")]
		public EScriptCommand		Command;
		public string				CustomCommand;
		public EScriptOperation		Operation;

		//------------------------------------------
		//Script Data는 Language, Scirpt, Narration의 Id를 통해서 얻어 온다.
		public string 			ScriptKey;

		public string			ScriptTitle;

		/// <summary>
		/// The inspector shows this field as a text box two to five lines high.
		/// </summary>
		[TextArea(2, 5)]
		public string 			ScriptText;

		public string NarrationId;

		public float Duration;
	}
}
