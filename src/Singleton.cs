using UnityEngine;

/// <summary>
/// One persistent T for the whole run, reached through S. The first use of S takes the T already
/// loaded, or creates one on a new GameObject, and keeps it across scene loads. A T that a later
/// scene brings along while one is kept is removed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _s;

    public static T S
    {
        get
        {
            if (_s != null)
                return _s;

            _s = (T)FindObjectOfType(typeof(T));
            if (_s == null)
                _s = new GameObject(typeof(T).Name).AddComponent<T>();

            DontDestroyOnLoad(_s.gameObject);
            return _s;
        }
    }

    protected void Awake()
    {
        if (_s == null)
        {
            _s = this as T;
            DontDestroyOnLoad(gameObject);
        }
        else if (_s != this)
        {
            Destroy(this);
        }
    }
}
