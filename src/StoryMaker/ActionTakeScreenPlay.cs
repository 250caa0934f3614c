using System;
using UnityEngine;
using UnityEngine.Events;

namespace StoryMaker
{
	//Timeshot : 카메라 이동(위치,시간변화)
	[System.Serializable]
	public class VariantData
	{
		public enum EWalkVariant
		{
			NONE,
			TIME,
			ANGLE,
			DISTANCE,
		}

		/// <summary>
		/// Variant selects how VariantValue is read, as a time, an angle or a distance.
		/// </summary>
		public EWalkVariant Variant;
		public float		VariantValue;
	}

	[System.Serializable]
	public class StoryScreenPlay : ActionTakeBase
	{
		public enum EWalkCommand
		{
			NONE,
			SET_ORIGIN,	//시작 위치/방향을 결정한다
			LOOK_AT, //시작위치/방향에서 우변수로 주어진 대상을 포커스함
			MOVE,	//상하좌우 이동
			ROTATE, //상하좌우 회전
			TRANSLATE, //원근 이동
			TRANSROTATE, //원근 이동과 회전
			CUSTOM,
		}

		public enum EWalkOrigin
		{
			NONE,
			LOCATABLE,	//무대 타겟 본(Catheter_prox, 등)
			OBJECT,		//사물.
			STAGE,		//Stage.
			FREE,		//원점(0,0,0)
			CURRENT,	//현 위치를 유지
		}

		public enum EWalkFormula
		{
			NONE,
			WAVE,	//None-Exponential-Exponential-None
			LINEAR, //Constant
			JUMP,	//None-Exponential & Defaut-Default
		}

		public enum EWalkPeriod
		{
			NONE,
			TIME,	//초단위
			SPEED,	//속도단위
			ALWAYS,	//Done없이 항상 실행중
		}

		[Header("[카메라 워킹]")]
		public EWalkCommand     Command;
        public string			CustomCommand;

		public EWalkOrigin      Origin;
		public string 			OriginName;
        /// <summary>
        /// When this is set, the locatable target is resolved specially and not taken from the
        /// Stage.
        /// </summary>
        public bool 			LocatableCustom; //Stage에서 얻기 어려워지는 montage, radiography / 설계의 난제임.
		/// <summary>
		/// When true, the variant values are offsets from the origin rather than absolute values.
		/// </summary>
		public bool				RelativeValues; //Absolute or Relative Values

		public EWalkFormula     Formula;
		public EWalkPeriod      Period;
		//--
		public VariantData[]	Variants;

		public bool IsCustom
		{
			get
			{
				return Command == EWalkCommand.CUSTOM;
			}
		}
	}
}
