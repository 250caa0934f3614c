/*
 * Plain serializable data for the story hierarchy (content story to main stories; storyline to
 * stories to outline entries), plus static JSON loaders that read TextAssets from Resources. A
 * storyline flattens its stories into one ordered list, with each Story's Content followed by its
 * SubStories. StoryIndex, StoryAt, StoryOutlineCount, FindNextStory and FindPreviousStory all walk
 * that same order, so an index from one matches a position in the others. The save methods only
 * log a warning and report success, and missing assets make the loaders return null.
 */
using UnityEngine;

namespace StoryMaker
{
    [System.Serializable]
    public class MainStory
    {
        public string Name;
        public string Title;
        public string CourseSprite;
        [TextArea(2, 10)]
        public string Synopsis;
        public string NarrationTitle;
        public string NarrationSynopsis;
    }

    [System.Serializable]
    public class ContentStory
    {
        [ReadOnly] public string Name;
        public string Title;
        public string CourseSummaryTitle;
        public MainStory[] MainStories;

        public ContentStory(string n, string t)
        {
            Name = n;
            Title = t;
        }

        public static bool SaveStory(ContentStory story)
        {
            Debug.LogWarning("SaveStory support only unity editor");
            return true;
        }

        public static ContentStory LoadStory(string storyName)
        {
            string dir = "Story";
            string path = dir + "/" + storyName;
            // Resources paths carry no extension, so the path is Story/storyName; a missing asset
            // gives null rather than an exception.
            TextAsset loadJson = Resources.Load<TextAsset>(path);
            if (loadJson == null)
            {
                return null;
            }

            Debug.Log("Content Story 읽음 - /" + dir + "/" + storyName + ".json");
            return JsonUtility.FromJson<ContentStory>(loadJson.text);
        }
    }

    /// <summary>
    /// 분광분석 스토리는 11개가 존재하며 순서는 고정됩니다.
    /// </summary>
    [System.Serializable]
    public class SpectroscopicAnalysisContent
    {
        /// <summary>
        /// One slot per StoryType value, indexed by (int)storyType in PelraRixManager's cache.
        /// </summary>
        public ContentStory[] spectroscopicAnalysisStories = new ContentStory[11];
    }

    [System.Serializable]
    public class StoryOutline
    {
        public string Name;
        public string Title;
        public string ShortTitle;
        [TextArea(2, 10)]
        public string ScriptText;

        public string StoryboardName;
    }

    [System.Serializable]
    public class Story
    {
        public string Name;

        /// <summary>
        /// The story's own outline entry, which comes before its SubStories in flattened order.
        /// </summary>
        public StoryOutline Content;

        public StoryOutline[] SubStories;

        /// <summary>
        /// Creates an empty Content when none exists and fills a blank Content.Name with the
        /// Story's Name. Returns false when such a repair happened and true otherwise.
        /// </summary>
        public bool StoryValidate()
        {
            if (Content == null)
            {
                Content = new StoryOutline();
            }

            if (string.IsNullOrEmpty(Content.Name))
            {
                /* Content Validation */
                Content.Name = Name;
                return false;
            }

            return true;
        }
    }

    [System.Serializable]
    public class Storyline
    {
        [ReadOnly]
        public string Name;
        [ReadOnly]
        public string Title;

        public Story[] Stories;

        /// <summary>
        /// Sets only Name and Title. Stories stays null, which every lookup here treats as empty.
        /// </summary>
        public Storyline(string n, string t)
        {
            Name = n;
            Title = t;
        }

        public bool StorylineValidate()
        {
            // Starts true and ANDs each story's result, so one repaired story makes the whole
            // result false; a null Stories array counts as valid. Every story is visited, since &=
            // does not short-circuit.
            bool didUpdated = true;
            if (Stories == null)
            {
                return didUpdated;
            }

            foreach (Story each in Stories)
            {
                didUpdated &= each.StoryValidate();
            }

            return didUpdated;
        }

        /// <summary>
        /// Counts flattened positions in StoryAt order. For example, Stories [A(subs a1,a2), B]
        /// gives A=0, a1=1, a2=2, B=3. Unknown or empty names give -1, and Content must be non-null
        /// for every story reached.
        /// </summary>
        public int StoryIndex(string storyOutlineName)
        {
            if (string.IsNullOrEmpty(storyOutlineName))
            {
                return -1;
            }

            if (Stories == null)
            {
                return -1;
            }

            int storyIndex = 0;
            foreach (Story s in Stories)
            {
                if (s.Content.Name == storyOutlineName)
                {
                    return storyIndex;
                }

                storyIndex++;
                if (s.SubStories != null)
                {
                    foreach (StoryOutline ss in s.SubStories)
                    {
                        if (ss.Name == storyOutlineName)
                        {
                            return storyIndex;
                        }

                        storyIndex++;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Walks the same flattened order, decrementing index once per entry and returning the
        /// entry at which it goes negative. For [A(a1,a2), B], index 2 returns a2 and index 4
        /// returns null.
        /// </summary>
        public StoryOutline StoryAt(int index)
        {
            if (index < 0)
            {
                return null;
            }

            if (Stories == null)
            {
                return null;
            }

            foreach (Story s in Stories)
            {
                index--;
                if (index < 0)
                {
                    return s.Content;
                }

                if (s.SubStories != null)
                {
                    foreach (StoryOutline ss in s.SubStories)
                    {
                        index--;
                        if (index < 0)
                        {
                            return ss;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Total flattened entries, one per Story plus all SubStories. For [A(a1,a2), B] that is 4,
        /// one past the last valid StoryAt index.
        /// </summary>
        public int StoryOutlineCount()
        {
            if (Stories == null)
            {
                return 0;
            }

            int count = Stories.Length;
            foreach (Story s in Stories)
            {
                if (s.SubStories != null)
                {
                    count += s.SubStories.Length;
                }
            }

            return count;
        }

        /// <summary>
        /// Returns the first match in flattened order, so a duplicated name resolves to its
        /// earliest entry.
        /// </summary>
        public StoryOutline FindStory(string storyOutlineName)
        {
            if (string.IsNullOrEmpty(storyOutlineName))
            {
                return null;
            }

            if (Stories == null)
            {
                return null;
            }

            foreach (Story s in Stories)
            {
                if (s.Content.Name == storyOutlineName)
                {
                    return s.Content;
                }

                if (s.SubStories != null)
                {
                    foreach (StoryOutline ss in s.SubStories)
                    {
                        if (ss.Name == storyOutlineName)
                        {
                            return ss;
                        }
                    }
                }
            }

            /* Not Found */
            return null;
        }

        /// <summary>
        /// Returns the flattened entry after the match: the matched entry's first or next
        /// sub-story, or the next Story's Content once the current Story's subs run out. The last
        /// entry gives null.
        /// </summary>
        public StoryOutline FindNextStory(string storyOutlineName)
        {
            if (string.IsNullOrEmpty(storyOutlineName))
            {
                return null;
            }

            if (Stories == null)
            {
                return null;
            }

            bool found = false;
            foreach (Story s in Stories)
            {
                if (found)
                {
                    /* found = true 가 구문구조상 다음 루프로 적용되기 때문에
                    * 이 시점에서 루프를 한번더 실행했다면 found = true 인 상태가 되며
                    * 다음 Story 를 참조할 수 있는 상태입니다. 따라서 바로 리턴합니다.
                    */
                    return s.Content;
                }

                /* found = true 가 됐다면 다음 Story 또는 SubStory 를 참조하려는 상태 */
                if (s.Content.Name == storyOutlineName)
                {
                    found = true;
                }

                if (s.SubStories != null)
                {
                    foreach (StoryOutline ss in s.SubStories)
                    {
                        if (found)
                        {
                            return ss;
                        }

                        if (ss.Name == storyOutlineName)
                        {
                            found = true;
                        }
                    }
                }
            }

            return null;
        }

        public StoryOutline FindPreviousStory(string storyOutlineName)
        {
            if (string.IsNullOrEmpty(storyOutlineName))
            {
                return null;
            }

            if (Stories == null)
            {
                return null;
            }

            // before holds the last entry visited, so a match on the very first Content returns
            // null. For [A(a1), B], B returns a1.
            StoryOutline before = null;
            foreach (Story s in Stories)
            {
                if (s.Content.Name == storyOutlineName)
                {
                    /* 찾는 스토리가 이전(before)에 Parse 됐었던 스토리라면
                      * 해당 스토리는 이전스토리로 볼 수 있다.
                      */
                    return before;
                }

                before = s.Content;

                if (s.SubStories != null)
                {
                    foreach (StoryOutline ss in s.SubStories)
                    {
                        if (ss.Name == storyOutlineName)
                        {
                            /* 찾는 스토리가 이전(before)에 Parse 됐었던 스토리라면
                              * 해당 스토리는 이전스토리로 볼 수 있다.
                              */
                            return before;
                        }

                        before = ss;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Both checks delegate to the find methods, so an unknown name counts as having neither
        /// neighbor.
        /// </summary>
        public bool HasNextStory(string storyOutlineName)
        {
            return (FindNextStory(storyOutlineName) != null);
        }

        public bool HasPreviousStory(string storyOutlineName)
        {
            return (FindPreviousStory(storyOutlineName) != null);
        }

        /// <summary>
        /// Delegates to SaveStory with this storyline and the given type folder name.
        /// </summary>
        public bool Save(string storyType)
        {
            return SaveStory(this, storyType);
        }

        public static bool SaveStory(Storyline story, string storyType)
        {
            Debug.LogWarning("SaveStory support only unity editor");
            return true;
        }

        /// <summary>
        /// Reads Story/storyTypeStoryLine/storyName from Resources and gives null when the asset is
        /// missing.
        /// </summary>
        public static Storyline LoadStory(string storyName, string storyType)
        {
            string dir = "Story/" + storyType + "StoryLine";
            string path = dir + "/" + storyName;
            TextAsset loadJson = Resources.Load<TextAsset>(path);
            if (loadJson == null)
            {
                return null;
            }

            Debug.Log("스토리라인 읽음 - /" + dir + "/" + storyName + ".json");
            return JsonUtility.FromJson<Storyline>(loadJson.text);
        }
    }
}
