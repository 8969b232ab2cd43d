using System;
using com.unity3d.player;
using UnityEngine;

// The start: plays Unity's part and no more. It builds what a scene would hold, starts the plugin,
// and runs frames and touches through the engine stand-in while the game calls the plugin.
public class Program
{
    public static void Main()
    {
        // ShopView is created first so the later gun unlock has a ShopView to refresh.
        new GameObject("ShopView").AddComponent<ShopView>();
        Adunion4Unity ad = Adunion4Unity.Instance;

        Console.WriteLine("== Add-cash icon, touched inside");
        ad.showAddCashIcon();
        // The touch at (100, 50) falls inside the add-cash icon. The next frame delivers the ad
        // SDK's answer, which was queued during this frame's Update.
        UnityPlayer.Frame(0.1f, new Vector2(100, 50));
        UnityPlayer.Frame(0.1f);

        Console.WriteLine("== Lack of gold dialog, OK pressed");
        ad.showlackGoldDialog();
        // OK starts a video, and the next frame delivers its answer.
        DialogManager.OnOK();
        UnityPlayer.Frame(0.1f);

        Console.WriteLine("== Autobot gift icon, touched inside");
        ad.showGiftMachineIcon();
        UnityPlayer.Frame(0.1f, new Vector2(100, 100));
        UnityPlayer.Frame(0.1f);

        Console.WriteLine("== Pay 1 to remove ads");
        bool granted = false;
        AdPayCallback.Instance.SetCallback(delegate (int payid)
        {
            granted = true;
            ad.SetAdFree();
        });
        // The pay SDK answers unpaid, so the callback never runs and granted stays false.
        ad.Pay(1, "remove ads");
        UnityPlayer.Frame(0.1f);

        Console.WriteLine("== Full-screen ad 10, after its 0.2 s delay");
        ad.ShowFullScreenAd("10");
        UnityPlayer.Frame(0.1f);
        // Ad 10 waits 0.2 s, so it shows only once 0.3 s have passed.
        UnityPlayer.Frame(0.2f);

        DataManager data = SingletonMono<DataManager>.instance;
        Console.WriteLine("== Player: cash " + data.cash + ", gold " + data.gold + ", Autobot (gun 9) owned: "
            + (ConfigManager.configGunCraf.records.Exists(r => r.detail_id == 9)) + ", payment granted: " + granted);
    }
}
