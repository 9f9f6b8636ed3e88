/*
 * Returns the first scene object of type T, finding it on first access and caching it; the result
 * is null when the scene has none.
 */
using UnityEngine;

public class MakedObjectSingleton<T> : MonoBehaviour where T : MakedObjectSingleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                System.Type t = typeof(T);
                _instance = (T)FindObjectOfType (t);
            }

            return _instance;
        }
    }
}
