/*
 * Logs the detail_id of each owned gun in list order; with no guns, nothing follows the colon.
 */
using UnityEngine;

public class ShopView : MonoBehaviour
{
    public void Refresh()
    {
        string guns = "";
        foreach (GunCrafRecord record in ConfigManager.configGunCraf.records)
        {
            guns += " " + record.detail_id;
        }
        Debug.Log("+++ ShopView guns owned:" + guns);
    }
}
