/*
 * Holds the owned-gun records that DataManager.AddNewGun appends to and ShopView.Refresh lists.
 */
using System.Collections.Generic;

//玩家拥有的枪
public class ConfigGunCraf
{
    public List<GunCrafRecord> records = new List<GunCrafRecord>();
}
