/*
 * Tracks which item detail views have been closed. Start sizes the status array from m_TotalCount.
 * OnCloseClick marks the slot that matches this component's own object name, hides the object
 * passed in, and adds the number of checked slots to m_count.
 */
using UnityEngine;

public class DetailControl : SingleSceneObject<DetailControl> {

    public GameObject m_Image;
    public ViewStatus[] m_status;
    public int m_TotalCount;
    private int m_count;

    // Use this for initialization
    void Start () {
        // m_TotalCount must be at least 6 for every name in OnCloseClick to have a slot, since a
        // smaller array makes the matching index throw.
        m_status = new ViewStatus[m_TotalCount];
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void OnCloseClick(GameObject m_object)
    {
        switch (this.gameObject.name)
        {
            case "Potassium Phosphate, Monobasic":
                m_status [0] = ViewStatus.Check;
                break;
            case "Molybdate":
                m_status [1] = ViewStatus.Check;
                break;
            case "MetaVanadate":
                m_status [2] = ViewStatus.Check;
                break;
            case "NitricAcid":
                m_status [3] = ViewStatus.Check;
                break;
            case "HydrochoricAcid":
                m_status [4] = ViewStatus.Check;
                    break;
            case "Acetone":
                m_status [5] = ViewStatus.Check;
                break;
        }

        m_object.SetActive (false);
        for (int i = 0; i < m_TotalCount; i++) {
            if(m_status[i]==ViewStatus.Check)
                m_count++;
        }
    }
}
