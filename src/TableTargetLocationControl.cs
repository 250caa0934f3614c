/*
 * Highlights free placement slots on a table and on hoods so the user can pick where an object
 * goes. A slot counts as free when ObjectLocationControl reports an empty position name for its
 * index, so m_LocationList must follow the same index order. Showing a slot enables its
 * Highlighter, usually adds a MovePositionClickControl once, and enables its MeshCollider if it
 * has one. HideAllMoveToTargetFocus turns the highlight and collider back off but leaves the click
 * component attached for reuse. Which slots appear depends on the story name and story type held
 * by PelraRixManager.
 */
using UnityEngine;

public class TableTargetLocationControl : SingleSceneObject<TableTargetLocationControl>
{

    /// <summary>
    /// Every entry needs a Highlighter component, because each show and hide call uses it without a
    /// null check. The fixed indices below, up to 116, need the array to be at least that long.
    /// </summary>
    public GameObject[] m_LocationList;
    /// <summary>
    /// Slots whose placed object is shown on the info panel; lifting such an object shows the free
    /// slots again.
    /// </summary>
    public System.Collections.Generic.List<int> m_InfoPanelPosIndexList = new System.Collections.Generic.List<int>();
    void Start()
    {

    }

    /// <summary>
    /// Walks every slot and picks a rule on each pass. Story names are tested before story types,
    /// so MicroScale, HotPlate and Weight take precedence even inside a practice story.
    /// </summary>
    public void ShowMoveToTargetFocus()
    {
        for (int i = 0; i < m_LocationList.Length; i++)
        {
            if (PelraRixManager.G.ActiveMainStoryName == "MicroScale")
            {
                // Only slot 48 is highlighted, and it is set again on every pass. No click
                // component or collider is touched here.
                m_LocationList[48].GetComponent<HighlightingSystem.Highlighter>().enabled = true;

            }
            //열판조작
            else if (PelraRixManager.G.ActiveMainStoryName == "HotPlate")
            {
                // Same pattern for slot 50 alone.
                m_LocationList[50].GetComponent<HighlightingSystem.Highlighter>().enabled = true;

            }
            //저울 조작
            else if (PelraRixManager.G.ActiveMainStoryName == "Weight")
            {
                // Slots 41 to 48 inclusive, eight in all, are highlighted whether they are
                // occupied or not.
                if ((i > 40) && (i <= 48))
                {
                    m_LocationList[i].GetComponent<HighlightingSystem.Highlighter>().enabled = true;
                }
            }
            else if (PelraRixManager.G.ActiveContentStoryType == StoryType.PRACTICE || PelraRixManager.G.ActiveContentStoryType == StoryType.FTIR_PRACTICE || PelraRixManager.G.ActiveContentStoryType == StoryType.AAS_PRACTICE)
            {
                //표준원소액 조제
                if (PelraRixManager.G.ActiveMainStoryName == "PreparationOfReferenceMaterials")
                {
                    // Slots 76 and 77 are left out for this story.
                    if ((i < 76) || (i > 77))
                    {
                        // An empty position name marks the slot as free; occupied slots stay dark.
                        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(i) == string.Empty)
                        {
                            m_LocationList[i].GetComponent<HighlightingSystem.Highlighter>().enabled = true;

                            // The click component is added only once, so repeated show calls do
                            // not stack handlers.
                            if (m_LocationList[i].GetComponent<MovePositionClickControl>() == null)
                            {
                                m_LocationList[i].AddComponent<MovePositionClickControl>();
                            }

                            // Enabling the collider lets mouse raycasts reach the slot; slots
                            // without a MeshCollider only get the highlight.
                            if (m_LocationList[i].GetComponent<MeshCollider>() != null)
                            {
                                m_LocationList[i].GetComponent<MeshCollider>().enabled = true;
                            }
                        }
                    }
                }
                else
                {
                    if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(i) == string.Empty)
                    {
                        m_LocationList[i].GetComponent<HighlightingSystem.Highlighter>().enabled = true;

                        if (m_LocationList[i].GetComponent<MovePositionClickControl>() == null)
                        {
                            m_LocationList[i].AddComponent<MovePositionClickControl>();
                        }

                        if (m_LocationList[i].GetComponent<MeshCollider>() != null)
                        {
                            m_LocationList[i].GetComponent<MeshCollider>().enabled = true;
                        }
                    }
                }
            }
            else
            {
                // No click component is added here, so only one attached by an earlier call
                // remains on the slot.
                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(i) == string.Empty)
                {
                    m_LocationList[i].GetComponent<HighlightingSystem.Highlighter>().enabled = true;

                    if (m_LocationList[i].GetComponent<MeshCollider>() != null)
                    {
                        m_LocationList[i].GetComponent<MeshCollider>().enabled = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Area-specific variant that acts only in PRACTICE stories. Any other story type, or a Type
    /// string not matched below, leaves every slot unchanged. Story names are consulted only in the
    /// UVVIS cases.
    /// </summary>
    public void ShowMoveToTargetFocus(string Type)
    {
        if (PelraRixManager.G.ActiveContentStoryType == StoryType.PRACTICE)
        {
            switch (Type)
            {
                case "Table":
                    // Table covers slots 0 to 72 inclusive plus the separate slot 110.
                    for (int i = 0; i <= 72; i++)
                    {
                        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(i) == string.Empty)
                        {
                            m_LocationList[i].GetComponent<HighlightingSystem.Highlighter>().enabled = true;

                            if (m_LocationList[i].GetComponent<MovePositionClickControl>() == null)
                            {
                                m_LocationList[i].AddComponent<MovePositionClickControl>();
                            }

                            if (m_LocationList[i].GetComponent<MeshCollider>() != null)
                            {
                                m_LocationList[i].GetComponent<MeshCollider>().enabled = true;
                            }
                        }
                    }
                    if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(110) == string.Empty)
                    {
                        m_LocationList[110].GetComponent<HighlightingSystem.Highlighter>().enabled = true;

                        if (m_LocationList[110].GetComponent<MovePositionClickControl>() == null)
                        {
                            m_LocationList[110].AddComponent<MovePositionClickControl>();
                        }

                        if (m_LocationList[110].GetComponent<MeshCollider>() != null)
                        {
                            m_LocationList[110].GetComponent<MeshCollider>().enabled = true;
                        }
                    }
                    break;
                case "Hood1":
                    // Hood1 is slots 73 to 84, twelve in all.
                    for (int i = 73; i <= 84; i++)
                    {
                        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(i) == string.Empty)
                        {
                            m_LocationList[i].GetComponent<HighlightingSystem.Highlighter>().enabled = true;

                            if (m_LocationList[i].GetComponent<MovePositionClickControl>() == null)
                            {
                                m_LocationList[i].AddComponent<MovePositionClickControl>();
                            }

                            if (m_LocationList[i].GetComponent<MeshCollider>() != null)
                            {
                                m_LocationList[i].GetComponent<MeshCollider>().enabled = true;
                            }
                        }
                    }
                    break;
                case "Hood2":
                    // Hood2 is slots 85 to 99, fifteen in all.
                    for (int i = 85; i <= 99; i++)
                    {
                        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(i) == string.Empty)
                        {
                            m_LocationList[i].GetComponent<HighlightingSystem.Highlighter>().enabled = true;

                            if (m_LocationList[i].GetComponent<MovePositionClickControl>() == null)
                            {
                                m_LocationList[i].AddComponent<MovePositionClickControl>();
                            }

                            if (m_LocationList[i].GetComponent<MeshCollider>() != null)
                            {
                                m_LocationList[i].GetComponent<MeshCollider>().enabled = true;
                            }
                        }
                    }
                    break;
                case "UVVIS":
                    // The UVVIS slots 105 to 109 are shown only in the SpectroscopyExperiment
                    // story; in any other story this case does nothing.
                    if (PelraRixManager.G.ActiveMainStoryName == "SpectroscopyExperiment")
                    {
                        for (int i = 105; i <= 109; i++)
                        {
                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(i) == string.Empty)
                            {
                                m_LocationList[i].GetComponent<HighlightingSystem.Highlighter>().enabled = true;

                                if (m_LocationList[i].GetComponent<MovePositionClickControl>() == null)
                                {
                                    m_LocationList[i].AddComponent<MovePositionClickControl>();
                                }

                                if (m_LocationList[i].GetComponent<MeshCollider>() != null)
                                {
                                    m_LocationList[i].GetComponent<MeshCollider>().enabled = true;
                                }
                            }
                        }
                    }
                    break;
                case "UVVIS-Spoid":
                    if (PelraRixManager.G.ActiveMainStoryName == "SpectroscopyExperiment")
                    {
                        // Slots 112 to 116, again only in SpectroscopyExperiment. Slots 100 to 104
                        // and 111 are not shown by any case of this method.
                        for (int i = 112; i <= 116; i++)
                        {
                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(i) == string.Empty)
                            {
                                m_LocationList[i].GetComponent<HighlightingSystem.Highlighter>().enabled = true;

                                if (m_LocationList[i].GetComponent<MovePositionClickControl>() == null)
                                {
                                    m_LocationList[i].AddComponent<MovePositionClickControl>();
                                }

                                if (m_LocationList[i].GetComponent<MeshCollider>() != null)
                                {
                                    m_LocationList[i].GetComponent<MeshCollider>().enabled = true;
                                }
                            }
                        }
                    }
                    break;

            }
        }
    }

    /// <summary>
    /// Turns off the highlight and collider on every slot, whichever show call lit it. The
    /// MovePositionClickControl stays attached, which is why the show methods check for it before
    /// adding one.
    /// </summary>
    public void HideAllMoveToTargetFocus()
    {
        for (int i = 0; i < m_LocationList.Length; i++)
        {
            m_LocationList[i].GetComponent<HighlightingSystem.Highlighter>().enabled = false;

            if (m_LocationList[i].GetComponent<MeshCollider>() != null)
            {
                m_LocationList[i].GetComponent<MeshCollider>().enabled = false;
            }
        }
    }

    /// <summary>
    /// The slot index that belongs to the named object in ObjectLocationControl's object list, or
    /// -1 when it has none.
    /// </summary>
    public int GetObjectPositionIndex(string m_name)
    {
        return SingleSceneObject<ObjectLocationControl>.G.GetObjectListPositionIndex(m_name);
    }

    /// <summary>
    /// Linear search by GameObject name. If names repeat, the first match wins, and -1 means no
    /// slot has that name.
    /// </summary>
    public int GetTargetListPositionIndex(string m_name)
    {
        for (int i = 0; i < m_LocationList.Length; i++)
        {
            if (m_name == m_LocationList[i].name)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same search, returning the slot's world position. With no match it returns Vector3.zero,
    /// which callers cannot tell apart from a slot at the origin.
    /// </summary>
    public Vector3 GetTargetPosition(string m_name)
    {
        for (int i = 0; i < m_LocationList.Length; i++)
        {
            if (m_name == m_LocationList[i].name)
            {
                return m_LocationList[i].transform.position;
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Slots 79 to 82; the upper bound is exclusive, so this covers four slots inside the Hood1
    /// range.
    /// </summary>
    public void ShowMoveToHumeHoodOneHotPlatTargetFocus()
    {
        for (int i = 79; i < 83; i++)
        {
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(i) == string.Empty)
            {
                m_LocationList[i].GetComponent<HighlightingSystem.Highlighter>().enabled = true;

                if (m_LocationList[i].GetComponent<MovePositionClickControl>() == null)
                {
                    m_LocationList[i].AddComponent<MovePositionClickControl>();
                }

                if (m_LocationList[i].GetComponent<MeshCollider>() != null)
                {
                    m_LocationList[i].GetComponent<MeshCollider>().enabled = true;
                }
            }
        }
    }

    public void ShowMoveToHumeHoodOneTargetFocus()
    {
        // Slots 83 to 86, four slots spanning both hood ranges: 83 and 84 from Hood1, 85 and 86
        // from Hood2.
        for (int i = 83; i < 87; i++)
        {
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(i) == string.Empty)
            {
                m_LocationList[i].GetComponent<HighlightingSystem.Highlighter>().enabled = true;

                if (m_LocationList[i].GetComponent<MovePositionClickControl>() == null)
                {
                    m_LocationList[i].AddComponent<MovePositionClickControl>();
                }

                if (m_LocationList[i].GetComponent<MeshCollider>() != null)
                {
                    m_LocationList[i].GetComponent<MeshCollider>().enabled = true;
                }
            }
        }
    }
}
