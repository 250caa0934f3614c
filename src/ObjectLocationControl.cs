using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 객체 위치 관련
/// </summary>
public partial class ObjectLocationControl : SingleSceneObject<ObjectLocationControl> {
    public List<Vector3> posList;

    /// <summary>
    /// 위치 리스트
    /// </summary>
    public List<GameObject> m_ObjectList;

    /// <summary>
    /// 시험관 병 위치 체크
    /// </summary>
    public string[] objects; //시험관 병 위치 체크

    //위치에 배치 되었는지 여부
    public bool[] checkpoints;

    private  List<ObjectPositionInfo> m_ObjectPosInofList;

    void Start () {
        Pos_Init();
    }

    /// <summary>
    /// 위치 초기화
    /// </summary>
    void Pos_Init()
    {
        // posList is a snapshot of each spot object's position at Start; spots moved later are not
        // tracked.
        posList = new List<Vector3>();

        objects = new string[m_ObjectList.Count];
        checkpoints = new bool[m_ObjectList.Count];

        for (int i = 0; i < m_ObjectList.Count; i++)
        {
            posList.Add(m_ObjectList[i].transform.position);
            // Spot objects whose names contain these markers start empty; any other entry is
            // treated as occupied by an object with that same name.
            if (m_ObjectList[i].name.Contains("Dummy") || m_ObjectList[i].name.Contains("Table Position") || m_ObjectList[i].name.Contains("Target Pos") ||
                m_ObjectList[i].name.Contains("Hood1 Position") || m_ObjectList[i].name.Contains("Hood2 Position") || m_ObjectList[i].name.Contains("UVVIS Position"))
            {
                objects[i] = string.Empty;
            }
            else
            {
                objects[i] = m_ObjectList[i].name;
            }
        }

        // This replaces the checkpoints array created a few lines earlier with a new array of the
        // same length.
        checkpoints = Enumerable.Repeat<bool>(false, m_ObjectList.Count).ToArray();
    }

    /// <summary>
    /// 위치 설정 및 중복 제거
    /// </summary>
    /// <param name="index"></param>
    /// <param name="m_name"></param>
    public void SetPositionIndex(int index, string m_name)
    {
        //1. 동일한 이름이 있는지 확인
        if (GetPositionIndex(m_name) > -1)
        {
            //중복 제거
            objects[GetPositionIndex(m_name)] = string.Empty;
            
            //새로운 포지션에 할달
            objects[index] = m_name;
        }
        else
        {
            //교체
            objects[index] = m_name;
        }
    }


    /// <summary>
    /// 해당 위치에 존재하는 이름을 반환
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string GetPositionName(int index)
    {
        string result = string.Empty; ;

        // Only indexes past the end are caught; a negative index, such as the -1 returned when no
        // free spot exists, throws when the array is read.
        if (index >= posList.Count)
        {
            Debug.LogError("인덱스 범위를 벗어났습니다. index= " + index);
        }
        else
        {
            // A null entry is reported as an empty string, so callers can test free spots against
            // string.Empty.
            if (objects[index] == null || objects[index] == string.Empty)
            {
                result = string.Empty;
            }
            else
            {
                result = objects[index];
            }
        }

        return result;
    }


    /// <summary>
    /// 오브젝트가 배치된 위치를 반환
    /// </summary>
    /// <param name="m_name"></param>
    /// <returns></returns>
    public int GetPositionIndex(string m_name)
    {
        for (int i = 0; i < posList.Count; i++)
        {
            // An empty name matches the first free spot, so a lookup with an empty string returns
            // that spot instead of -1.
            if (m_name == objects[i])
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 오브젝트 리스트에서 이름렬 인덱스를 반환
    /// </summary>
    /// <param name="m_name"></param>
    /// <returns></returns>
    public int GetObjectListPositionIndex(string m_name)
    {
        for (int i = 0; i < m_ObjectList.Count; i++)
        {
            if (m_name == m_ObjectList[i].name)
            {
                return i;
            }
        }

        return -1;
    }

    
    /// <summary>
    /// 객체 배치를 초기화
    /// </summary>
    public void ReinitializeObjets()
    {
        for (int i = 0; i < m_ObjectList.Count; i++)
        {
            if (m_ObjectList[i].name.Contains("Dummy") || m_ObjectList[i].name.Contains("Table Position") || m_ObjectList[i].name.Contains("Target Pos") ||
                m_ObjectList[i].name.Contains("Hood1 Position") || m_ObjectList[i].name.Contains("Hood2 Position") || m_ObjectList[i].name.Contains("UVVIS Position"))
            {
                objects[i] = string.Empty;
            }
            else
            {
                objects[i] = m_ObjectList[i].name;
            }
        }
        // Unlike Pos_Init, posList is not rebuilt here; only who occupies each spot and the placed
        // flags are reset.
        checkpoints = Enumerable.Repeat<bool>(false, m_ObjectList.Count).ToArray();
    }
    
    /// <summary>
    /// 위치 정보 설정자 클래스
    /// </summary>
    private partial class ObjectPositionInfo
    {
        private Vector3 m_Position;
        /// <summary>
        /// 위치 정보 객체
        /// </summary>
        private GameObject m_GameObject;

        /// <summary>
        /// 게임 오브젝트
        /// </summary>
        public GameObject GameObject
        {
            get { return m_GameObject; }
            set { m_GameObject = value; }
        }

        /// <summary>
        /// 객체의 위치
        /// </summary>
        public Vector3 Position
        {
            get
            {
                return m_Position;
            }
            set
            {
                m_Position = value;
            }
        }

        /// <summary>
        /// 이름
        /// </summary>
        private string m_Name;

        /// <summary>
        /// 이름
        /// </summary>
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }
    }
}
