using UnityEngine;

/// <summary>
/// Class : ClipboardHelper
/// <para> 클립보드 유틸 클래스 </para> 
/// </summary>
public class ClipboardHelper {
    /// <summary>
    /// static string : ClipBoard
    /// <para> 클립보드 string getset </para> 
    /// </summary>
    public static string ClipBoard
    {
        get {
            // Static wrapper over Unity's system clipboard buffer, so no instance is needed.
            return GUIUtility.systemCopyBuffer;
        }
        set {
            GUIUtility.systemCopyBuffer = value;
        }
    }
}
