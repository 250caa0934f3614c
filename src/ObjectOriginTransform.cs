/*
 * Holds a snapshot of an object's transform taken before selection, so it can be put back when the
 * selection ends. It stores the object, an optional parent, a position, Euler angles and the local
 * scale, each exposed as a read-write property.
 */
using UnityEngine;

// 선택 이전 객체의 트랜스폼을 보관
// 선택해제시 원상복귀를 위해

public partial class ObjectOriginTransform {
    GameObject m_Object;
    GameObject m_ParentObject;
    Vector3 m_Position;
    Vector3 m_EulerAngle;
    Vector3 m_LocalScale;

    /// <summary>
    /// The position and angles are supplied by the caller. The scale is read from obj, so obj must
    /// not be null.
    /// </summary>
    public ObjectOriginTransform(GameObject obj, Vector3 position, Vector3 eulerAngle, GameObject parentObj = null) {
        m_Object = obj;
        Position = position;
        EulerAngle = eulerAngle;

        m_ParentObject = parentObj;

        LocalScale = obj.transform.localScale;
    }

    public GameObject Object {
        get { return m_Object; }
        set { m_Object = value; }
    }

    public Vector3 Position {
        get { return m_Position; }
        set { m_Position = value; }
    }

    public Vector3 EulerAngle {
        get { return m_EulerAngle; }
        set { m_EulerAngle = value; }
    }

    public GameObject ParentObject {
        get { return m_ParentObject; }
        set { m_ParentObject = value; }
    }

    public Vector3 LocalScale {
        get { return m_LocalScale; }
        set { m_LocalScale = value; }
    }
}
