/*
 * Bridges a native ad layer and the game: results from rewarded videos arrive as strings in
 * handleResult, and on a result of 1 the pending reward action stored by SetCallback runs once.
 * Each frame, Update watches the tapped ad icon, a pause timer and a popup flag on
 * Adunion4Unity.Instance. When an icon is hit, Update requests a video ad and registers the
 * matching reward method. Reward methods grant cash or count views in PlayerPrefs to unlock guns.
 * Delayed full-screen ads are scheduled through coroutines.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdVedioCallBack : MonoBehaviour
{
	/// <summary>
	/// Holds at most one pending reward; a later SetCallback replaces it, and handleResult clears
	/// it after one run.
	/// </summary>
	private Action callback;

	private static AdVedioCallBack mInstance;

	/// <summary>
	/// Stays null until an instance's Awake runs; if several instances awaken, the last one wins.
	/// </summary>
	public static AdVedioCallBack Instance
	{
		get
		{
			return AdVedioCallBack.mInstance;
		}
	}

	private void Awake()
	{
		UnityEngine.Debug.Log("+++AdVedioCallBack Awake: ");
		AdVedioCallBack.mInstance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	/// <summary>
	/// Only "1" fires the reward; empty or null input is ignored, and any other number leaves the
	/// callback pending. A non-numeric string makes int.Parse throw.
	/// </summary>
	public void handleResult(string result)
	{
		UnityEngine.Debug.Log("+++AdVedioCallBack handleResult: " + result);
		if (!string.IsNullOrEmpty(result))
		{
			if (int.Parse(result) == 1)
			{
				UnityEngine.Debug.Log("+++AdVedioCallBack");
				if (this.callback != null)
				{
					this.callback();
					this.callback = null;
				}
			}
		}
	}

	/// <summary>
	/// When Adunion4Unity.Instance.isDebug is set, the reward runs at once without waiting for
	/// handleResult, and the field stays set.
	/// </summary>
	public void SetCallback(Action action)
	{
		this.callback = action;
		if (Adunion4Unity.Instance.isDebug)
		{
			UnityEngine.Debug.Log("+++ [Debug]VideoAd callback");
			this.callback();
		}
	}

	private IEnumerator delayNomal(string index)
	{
		UnityEngine.Debug.Log("+++ Ready To Show Nomal Delay");
		// Waits normalDelay seconds of scaled time (0.2 by default) before asking for the
		// full-screen ad.
		yield return new WaitForSeconds(this.normalDelay);
		Adunion4Unity.Instance.AndroidFullAd(index);
	}

	private IEnumerator delayOver()
	{
		UnityEngine.Debug.Log("+++ Ready To Show Over Delay");
		yield return new WaitForSeconds(this.overDelay);
		Adunion4Unity.Instance.AndroidFullAd("12");
	}

	public void showDelayFull(string index)
	{
		// Started by name so that the private coroutine can be found; index is passed through as
		// its argument.
		base.StartCoroutine("delayNomal", index);
	}

	public void showDelayOver()
	{
		base.StartCoroutine("delayOver");
	}

	/// <summary>
	/// Arms the idle check in Update; stopPauseTimer disarms it without firing an ad.
	/// </summary>
	public void stratPauseTimer()
	{
		UnityEngine.Debug.Log("+++ PauseAd Timer Started!");
		this.timeAtPauseStart = Time.realtimeSinceStartup;
		this.isPause = true;
	}

	public void stopPauseTimer()
	{
		UnityEngine.Debug.Log("+++ PauseAd Timer Stoped!");
		this.isPause = false;
	}

	private void Update()
	{
		// Uses realtime, so a pause that sets Time.timeScale to 0 does not stop the count.
		// Example: armed at 100.0 s with no touches, the ad "11" fires on the first frame after
		// 105.0 s, then the timer disarms.
		if (this.isPause && Time.realtimeSinceStartup - this.timeAtPauseStart > 5f)
		{
			this.isPause = false;
			Adunion4Unity.Instance.AndroidFullAd("11");
		}
		// Any touch while armed restarts the 5-second window.
		if (this.isPause && Input.touchCount > 0)
		{
			UnityEngine.Debug.Log("+++ PauseAd Timer Restarted!");
			this.timeAtPauseStart = Time.realtimeSinceStartup;
		}
		// Runs every frame the check passes. ShowVideoAd is called before SetCallback, so in debug
		// mode the reward runs right after the ad request.
		if (Adunion4Unity.Instance.CheckInVideoIconArea())
		{
			if (Adunion4Unity.Instance.curIconName == "Add1000CashIcon")
			{
				Adunion4Unity.Instance.ShowVideoAd("18");
				this.SetCallback(this.addCashCallback);
			}
			if (Adunion4Unity.Instance.curIconName == "VictoryX5Icon")
			{
				Adunion4Unity.Instance.ShowVideoAd("15");
				this.SetCallback(this.victoryX4Callback);
			}
			if (Adunion4Unity.Instance.curIconName == "GiftSpecialIcon")
			{
				Adunion4Unity.Instance.ShowVideoAd("19");
				this.SetCallback(this.giftSpecialCallback);
			}
			if (Adunion4Unity.Instance.curIconName == "GiftAssultIcon")
			{
				Adunion4Unity.Instance.ShowVideoAd("19");
				this.SetCallback(this.giftAssultCallback);
			}
			if (Adunion4Unity.Instance.curIconName == "GiftGhostSniperIcon")
			{
				Adunion4Unity.Instance.ShowVideoAd("19");
				this.SetCallback(this.giftGhostSniperCallback);
			}
			if (Adunion4Unity.Instance.curIconName == "GiftMachineIcon")
			{
				Adunion4Unity.Instance.ShowVideoAd("19");
				this.SetCallback(this.giftMachineCallback);
			}
			if (Adunion4Unity.Instance.curIconName == "GiftSniperIcon")
			{
				Adunion4Unity.Instance.ShowVideoAd("19");
				this.SetCallback(this.giftSniperCallback);
			}
		}
		// Hides the icon when a non-video area is hit, but only for the victory icon or while a
		// popup is shown; the popup case also starts the 30-second freezer.
		if (Adunion4Unity.Instance.CheckInNotVideoIconArea() && (Adunion4Unity.Instance.curIconName == "VictoryX5Icon" || Adunion4Unity.Instance.isShowPop))
		{
			if (Adunion4Unity.Instance.isShowPop)
			{
				base.StartCoroutine("HomwViewPopFreezer");
			}
			Adunion4Unity.Instance.HiddenVideoIcon();
		}
	}

	public void extraVideoCallback()
	{
	}

	public void addCashCallback()
	{
		// Grants addCash (1000 by default), reports it in a dialog, then reloads the profile panel
		// so the new balance is shown.
		SingletonMono<DataManager>.instance.AddMoney(this.addCash, 0);
		DialogManager.Show(DialogIndex.MsgDialog, new MsgDialogParam
		{
			msg = "You got " + this.addCash + " cash from video."
		});
		SingletonMono<MainUIControl>.instance.playerProfileUI.LoadData();
	}

	public void victoryX4Callback()
	{
		Adunion4Unity.Instance.HiddenVideoIcon();
		SingletonMono<DataManager>.instance.AddMoney(this.victoryCash * 4, 0);
		DialogManager.Show(DialogIndex.MsgDialog, new MsgDialogParam
		{
			msg = "You got " + this.victoryCash * 5 + " Total."
		});
	}

	public void giftSpecialCallback()
	{
		Adunion4Unity.Instance.HiddenVideoIcon();
		// The stored count moves 0 to 5. Counts 0 to 3 show how many views remain (0 gives "Watch
		// 4 more"), count 4 unlocks gun 28, and count 5 only reshows the icon, with no write.
		int adsCount = PlayerPrefs.GetInt("ADS_COUNT_GiftSpecialIcon", 0);
		if (adsCount < 4)
		{
			Adunion4Unity.Instance.Toast("Watch " + (4 - adsCount) + " more video to unlock the Dead Shot");
		}
		else if (adsCount == 4)
		{
			SingletonMono<DataManager>.instance.AddNewGun(28);
			this.refreshGunUI();
			Adunion4Unity.Instance.Toast("Dead Shot Unlocked!");
		}
		if (adsCount < 5)
		{
			PlayerPrefs.SetInt("ADS_COUNT_GiftSpecialIcon", adsCount + 1);
		}
		// Picks the icon variant for the home page or for other screens.
		if (Adunion4Unity.Instance.isHomePage)
		{
			Adunion4Unity.Instance.showGiftSpecialIcon2();
		}
		else
		{
			Adunion4Unity.Instance.showGiftSpecialIcon();
		}
	}

	public void giftAssultCallback()
	{
		Adunion4Unity.Instance.HiddenVideoIcon();
		// Count 0 or 1 asks for more views, count 2 unlocks gun 2, and the value stops at 3. The
		// same scheme with 2 views applies to the ghost sniper and sniper gifts.
		int adsCount = PlayerPrefs.GetInt("ADS_COUNT_GiftAssultIcon", 0);
		if (adsCount < 2)
		{
			Adunion4Unity.Instance.Toast("Watch " + (2 - adsCount) + " more video to unlock the Black Snake");
		}
		else if (adsCount == 2)
		{
			SingletonMono<DataManager>.instance.AddNewGun(2);
			this.refreshGunUI();
			Adunion4Unity.Instance.Toast("Black Snake Unlocked!");
		}
		if (adsCount < 3)
		{
			PlayerPrefs.SetInt("ADS_COUNT_GiftAssultIcon", adsCount + 1);
		}
		Adunion4Unity.Instance.showGiftAssultIcon();
	}

	public void giftGhostSniperCallback()
	{
		Adunion4Unity.Instance.HiddenVideoIcon();
		int adsCount = PlayerPrefs.GetInt("ADS_COUNT_GiftGhostSniperIcon", 0);
		if (adsCount < 2)
		{
			Adunion4Unity.Instance.Toast("Watch " + (2 - adsCount) + " more video to unlock the Red Arrow");
		}
		else if (adsCount == 2)
		{
			SingletonMono<DataManager>.instance.AddNewGun(21);
			this.refreshGunUI();
			Adunion4Unity.Instance.Toast("Red Arrow Unlocked!");
		}
		if (adsCount < 3)
		{
			PlayerPrefs.SetInt("ADS_COUNT_GiftGhostSniperIcon", adsCount + 1);
		}
		if (Adunion4Unity.Instance.isHomePage)
		{
			Adunion4Unity.Instance.showGiftGhostSniperIcon2();
		}
		else
		{
			Adunion4Unity.Instance.showGiftGhostSniperIcon();
		}
	}

	public void giftMachineCallback()
	{
		Adunion4Unity.Instance.HiddenVideoIcon();
		int adsCount = PlayerPrefs.GetInt("ADS_COUNT_GiftMachineIcon", 0);
		// The count starts at 0, so the first reward unlocks gun 9 at once and stores 1. Later
		// calls only reshow the icon.
		if (adsCount < 0)
		{
			Adunion4Unity.Instance.Toast("Watch " + -adsCount + " more video to unlock the Autobot");
		}
		else if (adsCount == 0)
		{
			SingletonMono<DataManager>.instance.AddNewGun(9);
			this.refreshGunUI();
			Adunion4Unity.Instance.Toast("Autobot Unlocked!");
		}
		if (adsCount < 1)
		{
			PlayerPrefs.SetInt("ADS_COUNT_GiftMachineIcon", adsCount + 1);
		}
		Adunion4Unity.Instance.showGiftMachineIcon();
	}

	public void giftSniperCallback()
	{
		Adunion4Unity.Instance.HiddenVideoIcon();
		int adsCount = PlayerPrefs.GetInt("ADS_COUNT_GiftSniperIcon", 0);
		if (adsCount < 2)
		{
			Adunion4Unity.Instance.Toast("Watch " + (2 - adsCount) + " more video to unlock the Strong Sniper");
		}
		else if (adsCount == 2)
		{
			SingletonMono<DataManager>.instance.AddNewGun(13);
			this.refreshGunUI();
			Adunion4Unity.Instance.Toast("Strong Sniper Unlocked!");
		}
		if (adsCount < 3)
		{
			PlayerPrefs.SetInt("ADS_COUNT_GiftSniperIcon", adsCount + 1);
		}
		if (Adunion4Unity.Instance.isHomePage)
		{
			Adunion4Unity.Instance.showGiftSniperIcon2();
		}
		else
		{
			Adunion4Unity.Instance.showGiftSniperIcon();
		}
	}

	/// <summary>
	/// Refreshes only a ShopView already in the scene; without one, the unlock is logged and not
	/// redrawn.
	/// </summary>
	private void refreshGunUI()
	{
		if (UnityEngine.Object.FindObjectOfType<ShopView>())
		{
			UnityEngine.Object.FindObjectOfType<ShopView>().Refresh();
		}
		else
		{
			UnityEngine.Debug.Log("+++ ShopView Is Null!!!");
		}
	}

	/// <summary>
	/// Sets isCanShowPop false for 30 seconds of scaled time. Each run sets it back to true when it
	/// ends.
	/// </summary>
	private IEnumerator HomwViewPopFreezer()
	{
		this.isCanShowPop = false;
		yield return new WaitForSeconds(30f);
		this.isCanShowPop = true;
	}

	/// <summary>
	/// Both delays are in seconds for the coroutines above.
	/// </summary>
	private float normalDelay = 0.2f;

	private float overDelay = 0.2f;

	private bool isPause = false;

	private float timeAtPauseStart = 0f;

	/// <summary>
	/// Public fields are serialized by Unity, so scene values may override these defaults.
	/// </summary>
	public int addCash = 1000;

	public int addGold = 10;

	public int victoryCash = 0;

	public bool isCanShowPop = true;
}
