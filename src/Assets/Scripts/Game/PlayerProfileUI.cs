/*
 * Logs the current cash and gold of the DataManager singleton, creating that singleton if none
 * exists yet.
 */
using UnityEngine;

public class PlayerProfileUI
{
    public void LoadData()
    {
        DataManager data = SingletonMono<DataManager>.instance;
        Debug.Log("+++ Profile cash: " + data.cash + " gold: " + data.gold);
    }
}
