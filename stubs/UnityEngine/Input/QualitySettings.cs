// Stand-in for UnityEngine.QualitySettings: the quality levels of a default project and the current one.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static readonly string[] s_Names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        private static int s_Level = s_Names.Length - 1;

        internal static void Reset() { s_Level = s_Names.Length - 1; }

        public static string[] names { get { return (string[])s_Names.Clone(); } }

        public static int GetQualityLevel() { return s_Level; }

        /// <summary>
        /// applyExpensiveChanges is ignored; in Unity it decides whether costly changes such as
        /// anti-aliasing apply at once.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            s_Level = Mathf.Clamp(index, 0, s_Names.Length - 1);
        }

        public static void IncreaseLevel(bool applyExpensiveChanges = false) { SetQualityLevel(s_Level + 1); }

        public static void DecreaseLevel(bool applyExpensiveChanges = false) { SetQualityLevel(s_Level - 1); }
    }
}
