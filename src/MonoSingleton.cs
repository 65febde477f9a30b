using UnityEngine;

/// <summary>
/// Be aware this will not prevent a non singleton constructor
///   such as `T myT = new T();`
/// To prevent that, add `protected T () {}` to your singleton class.
/// 
/// As a note, this is made as MonoBehaviour because we need Coroutines.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    /// <summary>
    /// 获取T的实例
    /// </summary>
    public static T Instance
    {
        get
        {
            // This uses Unity's null check, so a destroyed instance is looked up or created again.
            if (_instance == null)
            {
                // An object already in the scene is preferred to creating a new one.
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    GameObject go = new GameObject();
                    // AddComponent runs Awake right away, so Awake sets _instance before this
                    // assignment.
                    _instance = go.AddComponent<T>();
                    go.name = "(singleton) " + typeof(T);

                    // DontDestroyOnLoad applies only in play mode. In edit mode the object stays
                    // bound to its scene.
                    if (Application.isPlaying)
                    {
                        DontDestroyOnLoad(go);
                    }
                }
                else
                {
                    if (Application.isPlaying)
                    {
                        DontDestroyOnLoad(_instance.gameObject);
                    }
                }
            }
            return _instance;
        }
    }


    public static void DestroyInstance()
    {
        // _instance is not cleared here. It compares equal to null only once Unity has destroyed
        // the object.
        if (_instance)
        {
            GameObject.Destroy(_instance.gameObject);
        }
    }

    /// <summary>
    /// 判断是否为MonoSingleton模式
    /// </summary>
    void Awake()
    {
        // A second copy, such as one loaded with a scene, destroys its whole GameObject and the
        // first instance stays.
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = GetComponent<T>();
    }
}
