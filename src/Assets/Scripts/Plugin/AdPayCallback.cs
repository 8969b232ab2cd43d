/*
 * Receives payment results from the native pay plugin as a comma-separated string and passes the
 * parsed pay id to a one-shot callback set through SetCallback. Awake stores the singleton and
 * keeps it across scene loads.
 */
using UnityEngine;
using System;

public class AdPayCallback : MonoBehaviour
{
    private Action<int> callback;

    private static AdPayCallback mInstance;

    public static AdPayCallback Instance
    {
        get
        {    
            return mInstance;
        }
    }

    private void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        GameObject.DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {        
        Debug.Log("+++AdPayCallback handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            string[] strs = result.Split(',');
            // Only a first field of "1" reaches the callback; for example "1,5,x" calls it with 5,
            // and then it is cleared so it runs once.
            if (strs[0].Equals("1"))
            {                                
                Debug.Log("+++AdPayCallback payid : " + strs[1]);
                Debug.Log("+++AdPayCallback payStr : " + strs[2]);
                if (callback != null)
                {
                    callback(int.Parse(strs[1]));
                    callback = null;
                }
            }
        }
    }

    public void SetCallback(Action<int> action)
    {
        this.callback = action;
        // In debug mode the callback runs at once with debugPayStr, which Pay(int, string) stores,
        // and it is not cleared here.
        if (Adunion4Unity.Instance.isDebug)
        {
            callback(int.Parse(Adunion4Unity.Instance.debugPayStr));
        }
    }
}
