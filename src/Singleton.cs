/*
 * Generic lazy accessor that caches the first scene object of type T found by a scene search.
 */
using UnityEngine;
//제네릭
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    public static T GetInstance
    {
        get
        {
            //싱글톤이 할당되지 않았다면
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T)) as T;
                // When no object exists, null is returned and the cache stays empty, so the next
                // call searches again.
                if (instance == null)
                {
                    Debug.Log("Nothing" + typeof(T).ToString());
                    return null;
                }
            }
            return instance;
        }
    }
}
