/*
 * Gives each type T one scene instance through static G and Exist, found by a search on first use
 * and cached. The statics are separate for each T. Each new instance resets the search flag, so
 * the next access searches again. OnDestroy clears the cache, and the block counter drives
 * activation.
 */
using UnityEngine;

public class SingleSceneObject<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _g;
    static bool _destroyed;
    static int _blockCount;
    static bool _checked = false;

    public SingleSceneObject()
    {
        _destroyed = false;
        _checked = false;
        _blockCount = 0;
    }

    
    public static bool Exist { 
        get
        {
            if(!_checked)
            {
                FindSceneObject();
            }

            return _g != null;
        }
    }

    static void FindSceneObject()
    {
        // Set before searching, so a failed search is not repeated until a reset; G and Exist then
        // return null or false.
        _checked = true;
        _g = (T)FindObjectOfType(typeof(T));

        if (FindObjectsOfType(typeof(T)).Length > 1)
        {
            Debug.LogError("Scene내에 같은 SingleSceneObject으로 두개 이상의 Object 가 존재합니다.");
        }
    }

    public static T G
    {
        get
        {
            if (_g != null)
            {
                return _g;
            }

            if (!_checked)
            {
                FindSceneObject();
            }

            if (_g == null)
            {
                // After OnDestroy a missing instance is expected, so no warning is logged.
                if (!_destroyed)
                {
                    Debug.LogWarning("SingleSceneObject 를 찾을 수 없습니다. " + typeof(T).Name);
                }
            }

            return _g;
        }
    }

    public void OnDestroy()
    {
        _g = null;
        _destroyed = true;
    }

    public void OnEnable()
    {
        _destroyed = false;
    }

    public void ShouldDeactivate()
    {
        // Active only at zero, so two ShouldDeactivate calls need two ShouldActivate calls before
        // the object shows again.
        _blockCount++;
        gameObject.SetActive(_blockCount == 0);
    }

    public void ShouldActivate()
    {
        _blockCount--;
        gameObject.SetActive(_blockCount == 0);
    }
}
