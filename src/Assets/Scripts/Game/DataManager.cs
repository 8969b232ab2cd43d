/*
 * Keeps the player's cash and gold on one DataManager component per scene, reached through
 * SingletonMono, and logs each change.
 */
using UnityEngine;

public class DataManager : SingletonMono<DataManager>
{
    public int cash = 0;

    public int gold = 0;

    /// <summary>
    /// Adds the amounts rather than setting them, so a negative amount subtracts; int sums wrap on
    /// overflow by default.
    /// </summary>
    public void AddMoney(int cash, int gold)
    {
        this.cash += cash;
        this.gold += gold;
        Debug.Log("+++ DataManager cash: " + this.cash + " gold: " + this.gold);
    }

    /// <summary>
    /// Nothing checks for duplicates: adding an id that is already owned adds a second record.
    /// </summary>
    public void AddNewGun(int gunId)
    {
        ConfigManager.configGunCraf.records.Add(new GunCrafRecord { detail_id = gunId });
        Debug.Log("+++ DataManager new gun: " + gunId);
    }
}
