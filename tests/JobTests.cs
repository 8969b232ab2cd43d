using System;
using System.IO;
using com.unity3d.player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, through the plugin as the game joins it; what the game and the
// SDK stand-ins print is what each test reads.
public class JobTests
{
    private readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Console.SetOut(output);
        Adunion4Unity ad = Adunion4Unity.Instance;
        AdVedioCallBack.Instance.stopPauseTimer();
        ad.HiddenVideoIcon();
        UnityPlayer.Frame(31f);
        PlayerPrefs.DeleteAll();
        ConfigManager.configGunCraf.records.Clear();
        output.GetStringBuilder().Clear();
    }

    private string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    [Fact]
    public void StartUpRegistersBothCallbackObjectsWithTheSdks()
    {
        Assert.Equal("AdVedioCallBack", AdVedioCallBack.Instance.name);
        Assert.Equal("PayCallback", AdPayCallback.Instance.name);
        Adunion4Unity.Instance.ShowVideoAd("18");
        Adunion4Unity.Instance.Pay(7);
        UnityPlayer.Frame(0.1f);
        string printed = Printed();
        Assert.Contains("+++AdVedioCallBack handleResult: 1", printed);
        Assert.Contains("+++AdPayCallback handleResult: 0,7,", printed);
    }

    [Fact]
    public void WatchedVideoRunsTheActionOnceAndOtherAnswersNothing()
    {
        int runs = 0;
        Adunion4Unity.Instance.ShowVideoAd("18");
        AdVedioCallBack.Instance.SetCallback(() => runs++);
        Assert.Equal(0, runs);
        UnityPlayer.Frame(0.1f);
        Assert.Equal(1, runs);
        AdVedioCallBack.Instance.SetCallback(() => runs++);
        UnityPlayer.UnitySendMessage("AdVedioCallBack", "handleResult", "0");
        UnityPlayer.UnitySendMessage("AdVedioCallBack", "handleResult", "");
        UnityPlayer.Frame(0.1f);
        Assert.Equal(1, runs);
    }
}
