/*
 * Keeps one instance of component type T in a static field, found or created on first request.
 * GetInstance reuses any T already in the scene; otherwise it builds a persistent GameObject, adds
 * T to it and parents it under an object named MonoSingletonRoot if one exists. ClearInstance and
 * DestroyInstance both destroy the instance and any object this class created, then reset both
 * fields.
 */
using UnityEngine;

/// <summary>
/// MonoSingleObject를 안전하게 소멸될 수 있게 하도록 처리했다.
/// </summary>
public class LMMonoSingleton<T> : MonoBehaviour where T : Component
{
    /// <summary>
    /// Static fields are separate for each closed generic type, so every T keeps its own instance.
    /// </summary>
    static private T _instance = null;

    static public bool IsCreated()
    {
        return null != _instance;
    }

    static public void ClearInstance()
    {
        if( null != _instance) 
            GameObject.Destroy(_instance.gameObject);
        _instance = null;

        if( null != _attachGameObject)
            GameObject.Destroy(_attachGameObject);

        _attachGameObject = null;
    }

    static private GameObject _attachGameObject = null ;
    static public T GetInstance()
    {
        if (_instance == null)
        {
            _instance = GameObject.FindObjectOfType( typeof( T ) ) as T;
            if (_instance == null)
            {
                GameObject obj = new GameObject(typeof(T).Name );
                GameObject.DontDestroyOnLoad(obj);

                _instance = obj.AddComponent<T>();

                GameObject root = GameObject.Find("MonoSingletonRoot");
                if( null != root )
                {
                    obj.transform.parent = root.transform;
                }

                // Only a GameObject built here is remembered, so teardown can also remove it.
                _attachGameObject = obj;
            }
        }

        return _instance;
    }

    /// <summary>
    /// Searches the scene but never creates, so this can return null when no T exists.
    /// </summary>
    static public T GetInstanceWithoutCreate()
    {
        if (_instance == null)
        {
            _instance = GameObject.FindObjectOfType( typeof( T ) ) as T;
        }

        return _instance;
    }

    static public bool HasInstance()
    {
        return _instance != null;
    }

    static public void DestroyInstance()
    {
        if( null != _instance) 
            GameObject.Destroy(_instance.gameObject);

        _instance = null;

        if( null != _attachGameObject)
            GameObject.Destroy(_attachGameObject);

        _attachGameObject = null;
    }
}
