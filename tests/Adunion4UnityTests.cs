/*
 * Drives the plugin singleton through its public calls, moves the clock with the player's Frame,
 * then checks the console text that was printed or the changes to DataManager and the owned-gun
 * list. The console output goes into a StringWriter. xUnit builds a new instance for each test, so
 * the constructor resets the shared static state before every test. Parallel runs are turned off
 * for the assembly because all the tests share the same singletons, message queue, clock and
 * Console.Out.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static com.unity3d.player.UnityPlayer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the plugin does for the game, through the plugin as the game joins it;
// what the game and the SDK stand-ins print is what each test reads.
public class Adunion4UnityTests
{
    private readonly StringWriter output = new StringWriter();

    private readonly Adunion4Unity ad = Adunion4Unity.Instance;

    /// <summary>
    /// The singleton lives across tests, so tests read cash and gold before acting and compare
    /// against those values, not against zero.
    /// </summary>
    private readonly DataManager data = SingletonMono<DataManager>.instance;

    public Adunion4UnityTests()
    {
        // The console is redirected first, so that any output from the reset steps below is caught
        // and then thrown away by the last line.
        Console.SetOut(output);
        AdVedioCallBack.Instance.stopPauseTimer();
        ad.HiddenVideoIcon();
        // This frame delivers answers still queued from an earlier test and lets pending waits
        // expire; 31 s also outlasts the 30 s freeze on home pops that a later test expects after
        // a touch outside one.
        Frame(31f);
        PlayerPrefs.DeleteAll();
        // Owned guns come from a static list, so without this a gun won in one test would hide
        // icons in the next.
        ConfigManager.configGunCraf.records.Clear();
        output.GetStringBuilder().Clear();
    }

    private string Printed()
    {
        // The buffer is cleared after reading, so each call returns only what was printed since
        // the previous call.
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    // A touch at (x, y), then the frame that delivers the SDK's answer
    private static void TouchAndWatch(float x, float y)
    {
        Frame(0.1f, new Vector2(x, y));
        // An answer that the SDK queues during the first frame's Update waits for this frame,
        // because Frame counts the queued messages before Update runs.
        Frame(0.1f);
    }

    [Fact]
    public void StartUpRegistersBothCallbackObjectsWithTheSdks()
    {
        Assert.Equal("AdVedioCallBack", AdVedioCallBack.Instance.name);
        Assert.Equal("PayCallback", AdPayCallback.Instance.name);
        ad.ShowVideoAd("18");
        ad.Pay(7);
        Frame(0.1f);
        string printed = Printed();
        Assert.Contains("+++AdVedioCallBack handleResult: 1", printed);
        Assert.Contains("+++AdPayCallback handleResult: 0,7,", printed);
    }

    [Fact]
    public void WatchedVideoRunsTheActionOnceAndOtherAnswersNothing()
    {
        int runs = 0;
        ad.ShowVideoAd("18");
        // The action is set after the video call but before the frame that delivers its answer,
        // and it still runs.
        AdVedioCallBack.Instance.SetCallback(() => runs++);
        Assert.Equal(0, runs);
        Frame(0.1f);
        Assert.Equal(1, runs);
        // A second success answer is expected to find no action left to run.
        UnitySendMessage("AdVedioCallBack", "handleResult", "1");
        Frame(0.1f);
        Assert.Equal(1, runs);
        AdVedioCallBack.Instance.SetCallback(() => runs++);
        // Answers of 0 or an empty string are expected not to run a pending action.
        UnitySendMessage("AdVedioCallBack", "handleResult", "0");
        UnitySendMessage("AdVedioCallBack", "handleResult", "");
        Frame(0.1f);
        Assert.Equal(1, runs);
    }

    [Fact]
    public void FullScreenAdsShowAfterTheirDelayAndNoneWhenAdFree()
    {
        ad.ShowFullScreenAd("10");
        AdVedioCallBack.Instance.showDelayOver();
        // After 0.1 s the full-screen ad's delay has not yet passed, so nothing must show.
        Frame(0.1f);
        Assert.DoesNotContain("full-screen ad", Printed());
        // The clock is now at 0.25 s, past the 0.2 s delay.
        Frame(0.15f);
        ad.AndroidFullAd("13");
        string printed = Printed();
        Assert.Contains("[ad SDK] full-screen ad 10 shown", printed);
        Assert.Contains("[ad SDK] full-screen ad 12 shown", printed);
        Assert.Contains("[ad SDK] full-screen ad 13 shown", printed);
        // Once ad-free, neither full-screen call prints anything, yet a rewarded video still runs
        // its action once.
        ad.SetAdFree();
        ad.ShowFullScreenAd("10");
        ad.AndroidFullAd("13");
        int runs = 0;
        ad.ShowVideoAd("18");
        AdVedioCallBack.Instance.SetCallback(() => runs++);
        Frame(1f);
        Assert.DoesNotContain("full-screen ad", Printed());
        Assert.Equal(1, runs);
    }

    [Fact]
    public void PauseAdShowsOnceFiveSecondsPassWithNoTouch()
    {
        AdVedioCallBack.Instance.stratPauseTimer();
        // The touch comes at 3 s, so at 6 s only 3 s have passed with no touch and no ad is
        // expected.
        Frame(3f, new Vector2(1, 1));
        Frame(3f);
        Assert.DoesNotContain("full-screen ad", Printed());
        Frame(2.5f);
        Frame(10f);
        // The split giving two parts means that the ad printed exactly once, although 15.5 s pass
        // without a touch.
        Assert.Equal(2, Printed().Split("[ad SDK] full-screen ad 11 shown").Length);
        AdVedioCallBack.Instance.stratPauseTimer();
        // Stopping right after starting is expected to cancel the pending pause ad.
        AdVedioCallBack.Instance.stopPauseTimer();
        Frame(6f);
        Assert.DoesNotContain("full-screen ad", Printed());
    }

    [Fact]
    public void PaymentGrantsOnlyWhenTheSdkAnswersPaid()
    {
        int granted = 0;
        AdPayCallback.Instance.SetCallback(payid => granted += payid);
        ad.Pay(3, "gems");
        Frame(0.1f);
        Assert.Equal(0, granted);
        // The same paid answer is delivered twice in one frame; the expected total of 3 means that
        // only the first grants.
        UnitySendMessage("PayCallback", "handleResult", "1,3,gems");
        UnitySendMessage("PayCallback", "handleResult", "1,3,gems");
        Frame(0.1f);
        Assert.Equal(3, granted);
    }

    [Fact]
    public void AddCashIconPaysOnlyForATouchInsideItWhileShown()
    {
        int cash = data.cash;
        ad.showAddCashIcon();
        // A touch outside the icon plays nothing; the check below covers this touch and the one
        // after hideIconTemp.
        TouchAndWatch(10, 10);
        ad.hideIconTemp();
        TouchAndWatch(100, 50);
        Assert.DoesNotContain("played", Printed());
        ad.showGiftIconAfterHidden();
        TouchAndWatch(100, 50);
        Assert.Equal(cash + 1000, data.cash);
        string printed = Printed();
        Assert.Contains("+++ Dialog MsgDialog: You got 1000 cash from video.", printed);
        Assert.Contains("+++ Profile cash: " + data.cash, printed);
    }

    [Fact]
    public void VictoryIconPaysFourTimesAndATouchOutsideHidesIt()
    {
        int cash = data.cash;
        // A reward of 100 is expected to pay 400 cash after the video.
        AdVedioCallBack.Instance.victoryCash = 100;
        ad.showX4RewardIcon();
        TouchAndWatch(60, 60);
        Assert.Equal(cash + 400, data.cash);
        ad.showX4RewardIcon();
        // A touch outside hides the icon, so the later touch inside plays nothing; the printed
        // text is discarded first.
        TouchAndWatch(5, 5);
        Printed();
        TouchAndWatch(60, 60);
        Assert.DoesNotContain("played", Printed());
    }

    [Fact]
    public void TouchOutsideAHomePopHidesItAndFreezesPopsFor30Seconds()
    {
        ad.ShowHomeGetGunIcon();
        Assert.Contains("freeMachineIcon1_pop", Printed());
        TouchAndWatch(800, 500);
        Assert.Contains("[ad SDK] video icon hidden", Printed());
        ad.ShowHomeGetGunIcon();
        // During the freeze no icon call is expected to be printed.
        Assert.DoesNotContain("ShowVideoIcon", Printed());
        Frame(31f);
        ad.ShowHomeGetGunIcon();
        // After the freeze a pop shows again, and its icon differs from the first one.
        Assert.Contains("freeSniperIcon3_pop", Printed());
    }

    [Fact]
    public void GiftVideosCountUpToTheGunAndAnOwnedGunShowsNoIcon()
    {
        // A ShopView in the scene makes the gun list print when the gun is unlocked.
        new GameObject("Shop").AddComponent<ShopView>();
        ad.showGiftAssultIcon();
        TouchAndWatch(100, 100);
        Assert.Contains("Watch 2 more video to unlock the Black Snake", Printed());
        TouchAndWatch(100, 100);
        Assert.Contains("Watch 1 more video to unlock the Black Snake", Printed());
        TouchAndWatch(100, 100);
        string printed = Printed();
        // The third watched video adds gun 2 to the owned list.
        Assert.Contains("+++ ShopView guns owned: 2", printed);
        Assert.Contains("Black Snake Unlocked!", printed);
        ad.showGiftAssultIcon();
        // Once gun 2 is owned, the gift icon is expected not to show.
        Assert.DoesNotContain("ShowVideoIcon", Printed());
    }

    [Fact]
    public void LackDialogsOkStartsAVideoThatPays()
    {
        int cash = data.cash;
        int gold = data.gold;
        ad.showlackCashDialog();
        Assert.Contains("+++ Dialog LACK_GOLD_CASH_DIALOG: Watch a video to get 1000 cash", Printed());
        // OK closes the dialog and starts a video; the next frame delivers the video's answer,
        // which pays.
        DialogManager.OnOK();
        Frame(0.1f);
        ad.showlackGoldDialog();
        DialogManager.OnOK();
        Frame(0.1f);
        Assert.Equal(cash + 1000, data.cash);
        // The cash dialog pays 1000 cash and the gold dialog pays 10 gold.
        Assert.Equal(gold + 10, data.gold);
        Assert.Contains("+++ Profile cash: " + data.cash + " gold: " + data.gold, Printed());
    }

    [Fact]
    public void ShareExitAndToastsReachTheAdSdk()
    {
        // These calls print straight away, so no frame is needed before reading the output.
        ad.FbShare();
        ad.ExitGame();
        ad.ShowToast("saved");
        ad.ShowVideoRewardDlg(5);
        string printed = Printed();
        Assert.Contains("[ad SDK] share to Facebook", printed);
        Assert.Contains("[ad SDK] exit dialog: Are you sure exit game?", printed);
        Assert.Contains("[ad SDK] toast: saved", printed);
        Assert.Contains("[ad SDK] alert: Congratulations! Get a double rewards, Gold: 5", printed);
    }

    [Fact]
    public void HideChildeByNameDeactivatesOnlyTheNamedChildren()
    {
        GameObject root = new GameObject("Root");
        GameObject arm = new GameObject("Arm");
        GameObject hand = new GameObject("Hand");
        GameObject leg = new GameObject("Leg");
        arm.transform.parent = root.transform;
        hand.transform.parent = arm.transform;
        leg.transform.parent = root.transform;
        // Hand is a grandchild of Root, so the search reaches beyond direct children.
        ad.HideChildeByName(root, new string[] { "Hand", "Leg" });
        Assert.True(root.activeSelf && arm.activeSelf);
        Assert.False(hand.activeSelf || leg.activeSelf);
    }
}
