/*
 * Gives each subclass a single shared component: the first read takes an active one from the
 * scene, or else creates a GameObject named after the type and adds one to it. The static field is
 * separate for each T and keeps the result for later reads.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance;

    public static T instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = UnityEngine.Object.FindObjectOfType<T>();
            }
            if (mInstance == null)
            {
                mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return mInstance;
        }
    }
}
