/*
 * Serializable storyboard data loaded from a JSON TextAsset under Resources, plus Prepare, which
 * wires the scenarios' upward links and then resets every scenario after loading.
 */
using UnityEngine;

namespace StoryMaker
{
    [System.Serializable]
    public class Storyboard
    {
        public string Name;

        public string Title;

        public string StageName;

        public Scenario[] Scenarios;

        // sbPopSetup인 경우 다이얼로그에서 NG선택하면 활성화되는 시나리오
        public Scenario[] NGScenarios;

        // 저장: 에디터 전용 기능입니다.
        public static bool SaveStoryboard(Storyboard storyboard, string storyType, string storyline)
        {
            Debug.LogWarning("SaveStoryboard support only unity editor");

            return true;
        }

        // 로드 : 외부에서 호출하는 정보획득 API 입니다.
        // 스토리보드 데이터는 모두 Resources에서 가져옵니다.
        public static Storyboard LoadStoryboard(string storyboard, string storyType, string storyline)
        {
            // For example, storyType "X", storyline "Y" and storyboard "Z" give the Resources path
            // "Story/XStoryLine/YStoryboard/Z". Resources.Load takes it without the .json
            // extension and returns null when nothing is there, and that null is passed on to the
            // caller.
            string roomID = "Story/" + storyType + "StoryLine/" + storyline + "Storyboard";
            string resourceIDFromRoom = roomID + "/" + storyboard;
            TextAsset interactableList = Resources.Load<TextAsset>(resourceIDFromRoom);

            if (interactableList == null)
            {
                return null;
            }

            Debug.Log("스토리보드 읽음 - /Story/" + storyType + "StoryLine/" + storyline + "Storyboard/" + storyboard + ".json");

            // Json 파일를 읽어 Storyboard Data로 변환
            return JsonUtility.FromJson<Storyboard>(interactableList.text);
        }

        // 로딩후 초기화 - Link 재설
        public void Prepare()
        {
            // Links must be wired first. ResetAll ends in StoryTakeShot.LinkCondition, which needs
            // each shot's LinkUpward, set by ResetLink, to route conditions naming other take
            // shots.
            ResetLink();
            Debug.Log("Prepare Storyboard " + Name + " - " + Title);

            // 모든 시나리오를 초기화
            foreach (Scenario scenario in Scenarios)
            {
                scenario.ResetAll();
            }
        }

        private void LinkConditionFrom(StoryCondition c)
        {
            if (c == null)
            {
                return;
            }
        }

        private void ResetLink()
        {
            foreach (Scenario scenario in Scenarios)
            {
                scenario.LinkUpward = LinkConditionFrom;
                scenario.ResetLink();
            }
        }
    }
}
