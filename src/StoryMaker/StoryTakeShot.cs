/*
 * Holds one take shot's screen plays, play actors and story scripts, and links their pre- and
 * postconditions to the actions they name. LinkCondition walks every condition list. LinkToAction
 * routes each condition either locally to LinkConditionFrom or, when it names a different take
 * shot, upward through LinkUpward, which Scenario.ResetLink sets. LinkConditionFrom then offers
 * the condition to the elements of the matching kind until one accepts it.
 */
using UnityEngine;

namespace StoryMaker
{
    // 장면(Scene)을 구성하는 샷들의 구성을 정하는 스토리 데이터
    [System.Serializable]
    public class StoryTakeShot
    {
        [Header("[테이크(Take)]")]
        public string Name;

        public StoryScreenPlay[] ScreenPlays;

        public StoryPlayActor[] PlayActors;

        public StoryScript[] StoryScripts;
        
        // Link Status ==============================================================
        public UnityEngine.Events.UnityAction<StoryCondition> LinkUpward;

        // Methods ==============================================================
        public void ResetLink()
        {
        }

        /// <summary>
        /// Linking runs after both resets. LinkUpward must already be set by the owning scenario,
        /// or cross-shot conditions only log a warning.
        /// </summary>
        public void ResetAll()
        {
            ResetCondition();
            ResetStatus();
            LinkCondition();
        }

        /// <summary>
        /// ScreenPlays, PlayActors and StoryScripts must all be non-null here and in ResetStatus
        /// and LinkCondition, since foreach over a null array throws.
        /// </summary>
        public void ResetCondition()
        {
            foreach (StoryScreenPlay scp in ScreenPlays)
            {
                scp.ResetCondition();
            }

            foreach (StoryPlayActor playActor in PlayActors)
            {
                playActor.ResetCondition();
            }
            foreach (StoryScript scriptkit in StoryScripts)
            {
                scriptkit.ResetCondition();
            }
        }
        public void ResetStatus()
        {
            foreach (StoryScreenPlay scp in ScreenPlays)
            {
                scp.ResetStatus();
            }
            foreach (StoryPlayActor playActor in PlayActors)
            {
                playActor.ResetStatus();
            }
            foreach (StoryScript scriptkit in StoryScripts)
            {
                scriptkit.ResetStatus();
            }
        }

        public void LinkCondition()
        {
            foreach (StoryScreenPlay scp in ScreenPlays)
            {
                LinkToAction(scp.Precoditions);
                LinkToAction(scp.Postcoditions);
            }
            foreach (StoryPlayActor playActor in PlayActors)
            {
                LinkToAction(playActor.Precoditions);
                LinkToAction(playActor.Postcoditions);
            }
            foreach (StoryScript scriptkit in StoryScripts)
            {
                LinkToAction(scriptkit.Precoditions);
                LinkToAction(scriptkit.Postcoditions);
            }
        }
        /// <summary>
        /// A null array is skipped. Each condition needs a non-empty ActionName, or it is skipped
        /// with a warning.
        /// </summary>
        private void LinkToAction(StoryCondition[] conditions)
        {
            if (conditions == null)
            {
                return;
            }

            foreach (StoryCondition condi in conditions)
            {
                Debug.Log("Linking - " + condi.ActionName);
                if (string.IsNullOrEmpty(condi.ActionName))
                {
                    Debug.LogWarning("StoryTakeShot - LinkToAction - Invalid Name");
                    continue;
                }

                // TakeShot Name이 다를 경우 Upward Link
                if (!string.IsNullOrEmpty(condi.TakeShotName) && condi.TakeShotName != Name)
                {
                    // For example, in shot "A" a condition with TakeShotName "B" goes upward to
                    // Scenario.LinkConditionFrom, which hands it to shot "B". An empty
                    // TakeShotName, or "A", links locally. Without an upward delegate the
                    // condition stays unlinked.
                    if (LinkUpward != null)
                        LinkUpward(condi);
                    else
                        Debug.LogWarning("StoryTakeShot - LinkToAction - No Upward link");
                }
                else // 내 TakeShot에 같은 이름이 존재하는 경우 Local Link
                    LinkConditionFrom(condi);
            }
        }

        /// <summary>
        /// c must be non-null. Only the collection matching c.Condition is searched, and the first
        /// element whose LinkCondition returns true ends the search. If none accepts, or the type
        /// is unknown, control falls through to the not-found warning, so an unknown type logs two
        /// warnings.
        /// </summary>
        public void LinkConditionFrom(StoryCondition c)
        {
            if (c.Condition == EActionType.PLAY_ACTOR)
            {
                foreach (StoryPlayActor target in PlayActors)
                {
                    if (target.LinkCondition(c.ActionName, c))
                        return;
                }
            }
            else if (c.Condition == EActionType.SCREEN_PLAY)
            {
                foreach (StoryScreenPlay target in ScreenPlays)
                {
                    if (target.LinkCondition(c.ActionName, c))
                        return;
                }
            }
            else if (c.Condition == EActionType.STORY_SCRIPT)
            {
                foreach (StoryScript target in StoryScripts)
                {
                    if (target.LinkCondition(c.ActionName, c))
                        return;
                }
            }
            else
                Debug.LogWarning("StoryTakeShot - LinkConditionFrom - Invalid Type");

            // Conditions은 해당 TakeShot만 포함되므로 해당 TakeShot 내에서 되어야 함.
            Debug.LogWarning("StoryTakeShot - LinkConditionFrom -  Link target Not found!!! " + c.ActionName);
        }
    }
}
