/*
 * Holds one scenario's ordered take shots and passes reset and link calls on to each of them.
 * ResetLink points every shot's LinkUpward at LinkConditionFrom, so a condition naming another
 * take shot is routed back here and handed to the shot with that name.
 */
using UnityEngine;

namespace StoryMaker
{
    // 장면(Scene)을 구성하는 주요 샷들의 구성을 정하는 스토리 데이터
    [System.Serializable]
    public class Scenario
    {
        [Header("[장면샷 (Scene)]")]
        public string Name;
        public StoryTakeShot[] ShotTimeline;

        // Link Status ==============================================================
        public UnityEngine.Events.UnityAction<StoryCondition> LinkUpward;

        // Methods ==============================================================
        public void ResetLink()
        {
            // ShotTimeline must be non-null for this loop and the ones below. ResetLink has to run
            // before LinkCondition or ResetAll so that cross-shot conditions find an upward link.
            foreach (StoryTakeShot shot in ShotTimeline)
            {
                shot.LinkUpward = LinkConditionFrom;
                shot.ResetLink();
            }
        }

        public void ResetAll()
        {
            foreach (StoryTakeShot shot in ShotTimeline)
            {
                shot.ResetAll();
            }
        }

        public void ResetCondition()
        {
            foreach (StoryTakeShot shot in ShotTimeline)
            {
                shot.ResetCondition();
            }
        }

        public void ResetStatus()
        {
            foreach (StoryTakeShot shot in ShotTimeline)
            {
                shot.ResetStatus();
            }
        }

        public void LinkCondition()
        {
            foreach (StoryTakeShot shot in ShotTimeline)
            {
                shot.LinkCondition();
            }
        }

        /// <summary>
        /// A null condition is ignored. The first shot whose Name equals c.TakeShotName wins, so a
        /// duplicate shot name resolves to the earliest one. With no match the condition stays
        /// unlinked and only a warning is logged.
        /// </summary>
        public void LinkConditionFrom(StoryCondition c)
        {
            if (c == null)
            {
                return;
            }

            foreach (StoryTakeShot shot in ShotTimeline)
            {
                // 이름으로 TakeShot을 찾아서 안에서 처리
                if (shot.Name == c.TakeShotName)
                {
                    shot.LinkConditionFrom(c);
                    return;
                }
            }

            Debug.LogWarning("Scenario - LinkFromDownward - Fail to find take shot " + c.TakeShotName);
        }
    }
}
