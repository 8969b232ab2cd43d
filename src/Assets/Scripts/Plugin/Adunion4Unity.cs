/*
 * Wraps the native ad and payment plugins behind a lazily built singleton. The first Instance
 * access loads both Java classes, takes the current Unity activity, initialises the plugins and
 * creates the GameObjects that receive their callbacks. Later calls forward ads, payments, dialogs
 * and toasts to static methods on those classes, passing the activity where the method needs it. A
 * video icon overlay is tracked through isShowVideoIcon, curIconName and isShowPop, which the
 * show, hide and touch-check methods read and write together. Gift icons pick one image per gun
 * from a PlayerPrefs counter and show nothing for guns the player already owns.
 */
using System;
using UnityEngine;

public class Adunion4Unity
{
    internal bool isDebug = false;

    internal string debugPayStr = "";

    private readonly string AndroidAdClassName = "com.sdkcallaside.UnityCallAsideOnline";

    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";

    private readonly string AndroidPayClassName = "paycom.payaside.PayCallAsideOnline";

    private AndroidJavaClass mAndroidAdClass;

    private AndroidJavaClass mAndroidPayClass;

    private AndroidJavaObject mActivity;

    private AndroidJavaObject mWindow;

    private static Adunion4Unity mInstance;

    public static Adunion4Unity Instance
    {
        get
        {
            // Init runs only on the first access. It creates GameObjects and Java objects, so that
            // first access belongs on Unity's main thread.
            if (mInstance == null)
            {
                mInstance = new Adunion4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    void Init()
    {

        // Each null check keeps an object that already exists. The activity must be fetched before
        // the init and onCreate calls below, which are skipped without it.
        if (null == this.mAndroidAdClass)
        {

            this.mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);

        }

        if (null == this.mAndroidPayClass)
        {

            this.mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);

        }

        if (null == mActivity)
        {

            using (AndroidJavaClass ajc = new AndroidJavaClass(UnityPlayerName))

                this.mActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity");

        }

        if (null != this.mAndroidAdClass && null != this.mActivity)

            this.mAndroidAdClass.CallStatic("init", this.mActivity);

        if (null != this.mAndroidPayClass && null != this.mActivity)

            this.mAndroidPayClass.CallStatic("onCreate", this.mActivity);

		if (null == this.mWindow && null != this.mActivity) {

			this.mWindow = mActivity.Call<AndroidJavaObject> ("getWindow");

		}

        // AddComponent runs Awake at once on the new active object, so AdPayCallback.Instance is
        // set before Init returns. Each name is set before it goes to the native side, so the
        // string sent matches the object.
        GameObject callback = new GameObject();
        callback.name = "AdVedioCallBack";
        SetHandleName(callback.name);
        callback.AddComponent<AdVedioCallBack>();

        GameObject paycallback = new GameObject();
        paycallback.name = "PayCallback";
        if (null != mAndroidPayClass)
        {
            mAndroidPayClass.CallStatic("setHandleName", paycallback.name);      
        }
        paycallback.AddComponent<AdPayCallback>();
    }

    void SetHandleName(string name)
    {
        // Unlike the pay class, the ad class takes the activity along with the receiver name.
        this.mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    public void ShowBanner(string position)
    {
    }

    public void CloseBanner()
    {
        Debug.Log("+++ Close banner For init");
    }


    //分享
    public void FbShare()
    {
        Debug.Log("+++ Share To Fb");
        this.mAndroidAdClass.CallStatic("shareFb", new object[]
        {
            this.mActivity
        });
    }

    //关闭全屏广告
    public void SetAdFree()
    {
        Debug.Log("+++ Ads is free now");
        // The flag persists across sessions. AndroidFullAd checks it, but ShowVideoAd does not.
        PlayerPrefs.SetInt("IS_ADS_FREE", 1);
    }

    public void AndroidFullAd(string type)
    {
        if (PlayerPrefs.GetInt("IS_ADS_FREE", 0) == 1)
        {
            Debug.Log("+++ FullAd: " + type + " is Free");
            return;
        }        
        Debug.Log("+++ ShowFullScreenAd: " + type);
        this.mAndroidAdClass.CallStatic("showFullAd", new object[]
        {
            this.mActivity,
            type
        });
    }

    public void ShowFullScreenAd(string type)
    {
        // Routes through AdVedioCallBack.showDelayFull, unlike AndroidFullAd, which calls the
        // plugin directly.
        AdVedioCallBack.Instance.showDelayFull(type);
    }


    public void ShowVideoAd(string type)
    {
        // Debug mode returns before any native call is made.
        if (isDebug)
        {
            Debug.Log("+++ [Debug]ShowVideoAd");            
            return;
        }
        Debug.Log("+++ ShowVideoAd: " + type);
        this.mAndroidAdClass.CallStatic("showVideo", new object[]
        {
            this.mActivity,
            type
        });
    }

    public void ExitGame()
    {
        if (null != this.mAndroidAdClass)
        {
            Debug.Log("+++ ExitGame: ");
            this.mAndroidAdClass.CallStatic("showExitDialog", new object[] { this.mActivity, "Are you sure exit game?" });
        }
    }

    public void Pay(int payid)
    {
        if (null != this.mAndroidPayClass)
        {
            Debug.Log("+++ pay id: " + payid);
            this.mAndroidPayClass.CallStatic("doCharge", new object[] { payid });
        }
    }

    public void Pay(int payid, string payStr)
    {
        if (null != this.mAndroidPayClass)
        {
            Debug.Log("+++ pay id: " + payid);
            // The pay string is kept as debugPayStr. AdPayCallback.SetCallback parses it with
            // int.Parse in debug mode, so it must hold a number there.
            debugPayStr = payStr;
            this.mAndroidPayClass.CallStatic("doCharge", new object[] { payid, payStr });
        }
    }

    public void ShowToast(string s)
    {
        Debug.Log("+++Show Tosat：" + s);
        this.mAndroidAdClass.CallStatic("toast", new object[] { s });
    }

    public long getFakeServerTime()
    {
        // Counts whole seconds since the Unix epoch from the local clock rather than a server.
        // Integer division drops the fraction, so 25,000,000 ticks give 2.
        DateTime dt1970 = new DateTime(1970, 1, 1);
        TimeSpan currentSpan = DateTime.Now - dt1970;
        return currentSpan.Ticks / TimeSpan.TicksPerSecond;
    }

    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        // Calls the native showAlertDialog method, not toast as ShowToast does; ShowVideoRewardDlg
        // goes through here.
        mAndroidAdClass.CallStatic("showAlertDialog", new object[] { msg });
    }

    public void ShowVideoRewardDlg(int gold)
    {
        string msg = string.Format("Congratulations! Get a double rewards, Gold: {0}", gold);
        Toast(msg);
    }

    public bool isShowPop = false;
    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        Debug.Log("+++ ShowVideoIcon : " + imgName);
        // isShowPop follows the image name, so the _pop gift images set it and the weapon images
        // clear it.
        if (imgName.Contains("pop"))
        {
            isShowPop = true;
        } else
        {
            isShowPop = false;
        }

        // These two fields are what the touch checks and showGiftIconAfterHidden read. Gift icons
        // overwrite curIconName with their base name right after this call.
        isShowVideoIcon = true;
        curIconName = imgName;
        this.mAndroidAdClass.CallStatic("showVideoIcon", new object[]
        {
            imgName, position, x, y, w, h, animation
        });
    }
    
    public void HiddenVideoIcon()
    {
        Debug.Log("+++ HiddenVideoIcon");
        isShowVideoIcon = false;
        curIconName = "";
        isShowPop = false;
        this.mAndroidAdClass.CallStatic("hiddenVideoIcon", new object[]
        {
            
        });
    }

    /// <summary>
    /// Each array is indexed by the PlayerPrefs counter in showGiftVideoIcon to pick one image. The
    /// assault gun has no _pop set.
    /// </summary>
    string[] iconNamesSpecial = {"freeDeadShotIcon5", "freeDeadShotIcon4", "freeDeadShotIcon3", "freeDeadShotIcon2" , "freeDeadShotIcon1" };
    string[] iconNameAssault = { "freeAssultIcon3", "freeAssultIcon2", "freeAssultIcon1" };
    string[] iconNameMachine = { "freeMachineIcon1" };
    string[] iconNameSniper = { "freeSniperIcon3", "freeSniperIcon2", "freeSniperIcon1" };
    string[] iconNameGhostSniper = { "freeGSIcon3", "freeGSIcon2", "freeGSIcon1" };

    string[] iconNamesSpecial_pop = { "freeDeadShotIcon5_pop", "freeDeadShotIcon4_pop", "freeDeadShotIcon3_pop", "freeDeadShotIcon2_pop", "freeDeadShotIcon1_pop" };
    string[] iconNameMachine_pop = { "freeMachineIcon1_pop" };
    string[] iconNameSniper_pop = { "freeSniperIcon3_pop", "freeSniperIcon2_pop", "freeSniperIcon1_pop" };
    string[] iconNameGhostSniper_pop = { "freeGSIcon3_pop", "freeGSIcon2_pop", "freeGSIcon1_pop" };

    /// <summary>
    /// Shared placement for the non-pop gift icons. The _pop variants pass their own fixed size
    /// with no animation.
    /// </summary>
    int WeaponX = 65;
    int WeaponY = 73;
    int WeaponW = 280;
    int WeaponH = 156;
    bool WeaponIsAni = true;

    public void ShowVideoIcon()
    {
        ShowVideoIcon("doublereward_icon", "14", 70, 30, 226, 165, true);
    }

    bool isShowVideoIcon = false;
    public string curIconName = "";
    public bool CheckInVideoIconArea()
    {
        // Only a touch in its Began phase is tested, and the plugin decides the hit, so a held or
        // moving finger returns false.
        if (!isShowVideoIcon)
            return false;
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {

                float x = Input.GetTouch(0).position.x;
                float y = Input.GetTouch(0).position.y;
                bool isIconClicked = this.mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", new object[]
                {x, y});
                Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + isIconClicked);
                return isIconClicked;
            }
        }
        return false;
    }

    public bool CheckInNotVideoIconArea()
    {
        // With no icon recorded, every touch counts as outside. hideIconTemp keeps curIconName, so
        // a temporarily hidden icon is still queried here, unlike in CheckInVideoIconArea.
        if (curIconName == "")
            return true;
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {

                float x = Input.GetTouch(0).position.x;
                float y = Input.GetTouch(0).position.y;
                bool isIconClicked = this.mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", new object[]
                {x, y});
                Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + isIconClicked);

                if (isIconClicked == false)
                {
                    Debug.Log("+++ No click!!! : " + curIconName + " | " + isShowPop);
                }
                return !isIconClicked;
            }
        }
        // When there is no new touch the result is false, so a lack of input is not counted as a
        // touch outside the icon.
        return false;
    }

    public string dealText(string stringIn)
    {
        // Returns the input unchanged and only logs it.
        string retStr = stringIn;
        Debug.Log("+++ StringIn== " + stringIn + " ---StringOut== " + retStr);
        return retStr;
    }

    //输出所有子节点名称
    public void LogGOsChildsName(GameObject go)
    {
        Transform[] ts = go.GetComponentsInChildren<Transform>();
        string str = "+++ GameObject " + go.name + " has childs as follow: ";
        foreach (var t in ts)
        {
            str += '\n' + t.name;
        }
        Debug.Log(str);

    }
    //把名字与给定名称相同的子节点隐藏
    public void HideChildeByName(GameObject go, string[] names)
    {
        // GetComponentsInChildren includes go itself and, by default, only active children. So the
        // root can be deactivated too, and children already hidden are not listed.
        Transform[] ts = go.GetComponentsInChildren<Transform>();
        string str = "+++ GameObject " + go.name + " has childs as follow: ";
        foreach (var t in ts)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == t.name)
                {
                    t.gameObject.SetActive(false);
                    Debug.Log("+++ child [" + t.name + "] has been deactivated");
                }
            }

            str += '\n' + t.name;
        }
        Debug.Log(str);

    }
    //输出所有组件名称
    public void LogComponetsName(GameObject go)
    {
        Component[] ts = go.GetComponents<Component>();
        string str = "+++ GameObject " + go.name + " has components as follow: ";
        foreach (var t in ts)
        {
            str += '\n' + t.GetType().ToString();
        }
        Debug.Log(str);

    }

    public void plusLog(object obj)
    {
        Debug.Log("+++ " + obj);
    }

    public void showGiftVideoIcon(string baseName, string[] iconNames, bool isGiftOwned,int x, int y,int w,int h,bool isAni)
    {
        // The stored counter per base name selects the image. With iconNameSniper and a stored
        // count of 1, i == 1 shows freeSniperIcon2. Owning the gun stores the array length (3),
        // which no index matches, so nothing is shown.
        string pos = "19";
        if (isGiftOwned)
        {
            PlayerPrefs.SetInt("ADS_COUNT_" + baseName, iconNames.Length);
        }
        int index = PlayerPrefs.GetInt("ADS_COUNT_" + baseName, 0);
        for (int i = 0; i < iconNames.Length; i++)
        {

            if (index == i)
            {
                ShowVideoIcon(iconNames[i], pos, x, y, w, h, isAni);
                // The base name replaces the image name so showGiftIconAfterHidden can switch on
                // it. Regular and _pop variants share one base name and one counter key.
                curIconName = baseName;
            }
        }
    }

    bool CheckGunOwned(int gunId)
    {
        // Scans the craft config records by detail_id in order. It returns true on the first match
        // and false on an empty list.
        for (int i = 0; i < ConfigManager.configGunCraf.records.Count; i++)
        {
            if (ConfigManager.configGunCraf.records[i].detail_id == gunId)
            {
                return true;
            }
        }
        return false;
    }

    public void showAddCashIcon()
    {
        ShowVideoIcon("Add1000CashIcon", "18", 80, 28, 258, 106, true);
    }

    public void showX4RewardIcon()
    {
        ShowVideoIcon("VictoryX5Icon", "14", 50, 50, 896, 521, false);
    }
    public void showGiftSpecialIcon()
    {
        showGiftVideoIcon("GiftSpecialIcon", iconNamesSpecial, CheckGunOwned(28), WeaponX, WeaponY, WeaponW, WeaponH, WeaponIsAni);
    }

    public void showGiftSpecialIcon2()
    {
        showGiftVideoIcon("GiftSpecialIcon", iconNamesSpecial_pop, CheckGunOwned(28), 50, 50,663,327,false);
    }
    public void showGiftAssultIcon()
    {
        showGiftVideoIcon("GiftAssultIcon", iconNameAssault, CheckGunOwned(2), WeaponX, WeaponY, WeaponW, WeaponH, WeaponIsAni);
    }
    public void showGiftGhostSniperIcon()
    {
        showGiftVideoIcon("GiftGhostSniperIcon", iconNameGhostSniper, CheckGunOwned(21), WeaponX, WeaponY, WeaponW, WeaponH, WeaponIsAni);
    }
    public void showGiftGhostSniperIcon2()
    {
        showGiftVideoIcon("GiftGhostSniperIcon", iconNameGhostSniper_pop, CheckGunOwned(21), 50, 50, 663, 327, false);
    }
    public void showGiftMachineIcon()
    {
        showGiftVideoIcon("GiftMachineIcon", iconNameMachine, CheckGunOwned(9), WeaponX, WeaponY, WeaponW, WeaponH, WeaponIsAni);
    }
    public void showGiftMachineIcon2()
    {
        showGiftVideoIcon("GiftMachineIcon", iconNameMachine_pop, CheckGunOwned(9), 50, 50, 663, 327, false);
    }

    public void showGiftSniperIcon()
    {
        showGiftVideoIcon("GiftSniperIcon", iconNameSniper, CheckGunOwned(13), WeaponX, WeaponY, WeaponW, WeaponH, WeaponIsAni);
    }
    public void showGiftSniperIcon2()
    {
        showGiftVideoIcon("GiftSniperIcon", iconNameSniper_pop, CheckGunOwned(13), 50, 50, 663, 327, false);
    }

    public bool isHomePage = false;
    public void ShowHomeGetGunIcon()
    {
        if (!AdVedioCallBack.Instance.isCanShowPop)
        {
            return;
        }

        // Every unowned gun calls ShowVideoIcon in turn, so curIconName ends as the last one
        // shown, with the machine gun checked last.
        if (CheckGunOwned(13) == false)
        {
            showGiftSniperIcon2();
        }
        if (CheckGunOwned(28) == false)
        {
            showGiftSpecialIcon2();
        }
        if (CheckGunOwned(21) == false)
        {
            showGiftGhostSniperIcon2();
        }
        if (CheckGunOwned(9) == false)
        {
            showGiftMachineIcon2();
        }
    }
    


    public void hideIconTemp()
    {
        // Unlike HiddenVideoIcon, this keeps curIconName and isShowPop, which
        // showGiftIconAfterHidden needs to restore the icon.
        isShowVideoIcon = false;
        this.mAndroidAdClass.CallStatic("hiddenVideoIcon", new object[]
        {

        });
    }

    public void showGiftIconAfterHidden()
    {
        Debug.Log("+++ showGiftIconAfterHidden");
        // Restores the icon by its base name, so a gift first shown from a _pop image comes back
        // as its regular image. Any other value, such as the double reward or victory icon or an
        // empty name, hides the icon and clears its state.
        switch (curIconName)
        {
            case "GiftSpecialIcon":
                showGiftSpecialIcon();
                break;
            case "GiftAssultIcon":
                showGiftAssultIcon();
                break;
            case "GiftMachineIcon":
                showGiftMachineIcon();
                break;
            case "GiftSniperIcon":
                showGiftSniperIcon();
                break;
            case "GiftGhostSniperIcon":
                showGiftGhostSniperIcon();
                break;
            case "Add1000CashIcon":
                showAddCashIcon();
                break;
            default:
                HiddenVideoIcon();
                break;
        }
    }

    public void showlackCashDialog()
    {
        MsgDialogParam param = new MsgDialogParam();
        param.msg = "Watch a video to get 1000 cash";
        // The video starts before the reward callback is registered. The reward passes addCash as
        // the first AddMoney argument and then reloads the profile panel.
        param.cb = delegate ()
        {
            Instance.ShowVideoAd("18");
            AdVedioCallBack.Instance.SetCallback(delegate ()
            {
                SingletonMono<DataManager>.instance.AddMoney(AdVedioCallBack.Instance.addCash, 0);
                SingletonMono<MainUIControl>.instance.playerProfileUI.LoadData();
            });
        };

        DialogManager.Show(DialogIndex.LACK_GOLD_CASH_DIALOG, param);
    }

    public void showlackGoldDialog()
    {
        MsgDialogParam param = new MsgDialogParam();
        param.msg = "Watch a video to get 10 golds";
        // Same flow as the cash dialog, with addGold passed as the second argument; both dialogs
        // use the same dialog index.
        param.cb = delegate ()
        {
            Instance.ShowVideoAd("18");
            AdVedioCallBack.Instance.SetCallback(delegate ()
            {
                SingletonMono<DataManager>.instance.AddMoney(0, AdVedioCallBack.Instance.addGold);
                SingletonMono<MainUIControl>.instance.playerProfileUI.LoadData();
            });
        };

        DialogManager.Show(DialogIndex.LACK_GOLD_CASH_DIALOG, param);
    }


}
