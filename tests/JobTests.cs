/*
 * Runs Adunion4Unity and its two callback singletons against the SDK classes in stubs/ and checks
 * what they print. The static constructor sends all Console output, Debug.Log included, to one
 * shared StringWriter. Each test instance records the writer's length when it is created, so Log
 * holds only the text written since that test began. The SDK classes keep static state (handle
 * names, the paid flag, the icon flag, Input.touches), so tests that change it restore it before
 * returning.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using pay.unity;
using UnityEngine;
using Xunit;

public class JobTests
{
    static readonly StringWriter log = new StringWriter();
    static JobTests() { Console.SetOut(log); }

    /// <summary>
    /// xUnit builds a new instance for each test, so this initializer runs once per test and marks
    /// where that test's output begins.
    /// </summary>
    readonly int start = log.GetStringBuilder().Length;
    readonly Adunion4Unity ads = Adunion4Unity.Instance;

    string Log => log.ToString().Substring(start);
    /// <summary>
    /// Trim also removes the '\r' that a Windows line ending leaves after the split. Only exact
    /// lines are counted, so a "showFullAd 110" line would not count as "showFullAd 11".
    /// </summary>
    int Count(string line) => Log.Split('\n').Count(l => l.Trim() == line);

    [Fact]
    public void StartInitsBothSdksAndCreatesTheCallbackObjectsThatKeepCallbacksSetBeforeIt()
    {
        // Setting the private static mInstance of all three classes to null makes the next
        // Instance access build fresh objects. The callbacks below are therefore set before
        // startup runs, and the test expects them to survive it.
        foreach (Type type in new[] { typeof(Adunion4Unity), typeof(AdVedioCallBack), typeof(AdPayCallback) })
            type.GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        int rewards = 0;
        string bought = null;
        AdVedioCallBack.Instance.SetCallback(() => rewards++);
        AdPayCallback.Instance.SetCallback(item => bought = item);
        // The handle names given to the SDKs must match the GameObject names checked next, because
        // UnitySendMessage finds its receiver with GameObject.Find.
        foreach (string line in new[] { "[UnityApiAbsent] init", "[UnityPayAbsent] onCreate", "[UnityPlayerActivity] getWindow",
            "[UnityApiAbsent] setHandleName AdVedioCallBack", "[UnityPayAbsent] setHandleName PayCallback" })
            Assert.Contains(line, Log);
        Assert.Same(GameObject.Find("AdVedioCallBack"), AdVedioCallBack.Instance.gameObject);
        Assert.Same(GameObject.Find("PayCallback"), AdPayCallback.Instance.gameObject);
        Adunion4Unity.Instance.ShowVideoAd("3");
        // With paid set, doCharge answers "1,id,name". It is reset in finally because the flag is
        // static and the other tests expect unpaid answers.
        UnityPayAbsent.paid = true;
        try { Adunion4Unity.Instance.Pay("gold2"); }
        finally { UnityPayAbsent.paid = false; }
        Assert.Equal(1, rewards);
        Assert.Equal("gold2", bought);
    }

    [Fact]
    public void FullScreenAdReachesTheSdkWithItsType()
    {
        ads.ShowFullScreenAd("7");
        Assert.Equal(1, Count("[UnityApiAbsent] showFullAd 7"));
    }

    [Fact]
    public void WatchedVideoRunsTheRewardOnceAndOtherResultsNothing()
    {
        int rewards = 0;
        AdVedioCallBack.Instance.SetCallback(() => rewards++);
        // The test expects neither an empty result nor "0,1" to reward.
        AdVedioCallBack.Instance.handleResult("");
        AdVedioCallBack.Instance.handleResult("0,1");
        Assert.Equal(0, rewards);
        // The stub's showVideo sends "1" on each call, yet the test expects only one reward from
        // the single SetCallback above.
        ads.ShowVideoAd("3");
        ads.ShowVideoAd("3");
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void DelayedAdShowsAfterThreeTenthsOfASecondUnlessAdFree()
    {
        // With AdFree set to 1, the test expects request "8" never to show.
        PlayerPrefs.SetInt("AdFree", 1);
        AdVedioCallBack.Instance.DoDelay("8");
        PlayerPrefs.SetInt("AdFree", 0);
        AdVedioCallBack.Instance.DoDelay("9");
        // This frame runs at once, before the delay can have passed.
        GameObject.RunFrame();
        Assert.DoesNotContain("showFullAd 9", Log);
        Stopwatch watch = Stopwatch.StartNew();
        while (!Log.Contains("showFullAd 9") && watch.Elapsed.TotalSeconds < 2)
        {
            Thread.Sleep(20);
            GameObject.RunFrame();
        }
        // The lower bound is 0.25 rather than 0.3 because the watch starts after DoDelay, so part
        // of the delay has already elapsed.
        Assert.InRange(watch.Elapsed.TotalSeconds, 0.25, 2);
        Assert.DoesNotContain("showFullAd 8", Log);
    }

    [Fact]
    public void PauseShowsAdElevenOnceAfterFiveSeconds()
    {
        ads.SetPause();
        GameObject.RunFrame();
        Assert.Equal(0, Count("[UnityApiAbsent] showFullAd 11"));
        // Moving the public static pauseTime back five seconds stands in for waiting. The second
        // frame then checks that the ad is not shown a second time.
        AdVedioCallBack.pauseTime -= 5;
        GameObject.RunFrame();
        GameObject.RunFrame();
        Assert.Equal(1, Count("[UnityApiAbsent] showFullAd 11"));
    }

    [Fact]
    public void ExitGameAsksForTheExitDialog()
    {
        ads.ExitGame();
        Assert.Contains("[UnityApiAbsent] showExitDialog Are you sure to exit game?", Log);
    }

    [Fact]
    public void ShareFbSharesOncePerNewDay()
    {
        // No day of the month is 0, so the first SetTime is expected to count as a new day and
        // store today's day number.
        PlayerPrefs.SetInt("last_time", 0);
        ads.SetTime();
        ads.ShareFB();
        ads.ShareFB();
        ads.SetTime();
        ads.ShareFB();
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("last_time", 0));
        Assert.Equal(1, Count("[UnityApiAbsent] shareFb"));
        Assert.Equal(2, Count("[UnityApiAbsent] showAlertDialog Had shared today"));
    }

    [Fact]
    public void PayChargesByNameOrIdAndRunsTheCallbackOnlyWhenPaid()
    {
        string bought = null;
        AdPayCallback.Instance.SetCallback(item => bought = item);
        // The expected charges show "gold7" producing no doCharge at all, and Pay(4) using the
        // id-only overload.
        ads.Pay("gold3");
        ads.Pay("gold7");
        ads.Pay(4);
        Assert.Null(bought);
        UnityPayAbsent.paid = true;
        try
        {
            ads.Pay("cash2");
            Assert.Equal("cash2", bought);
            bought = null;
            ads.Pay("cash2");
            Assert.Null(bought);
        }
        finally { UnityPayAbsent.paid = false; }
        // The trailing space after 4 comes from doCharge(id) passing an empty name. Only '\r' is
        // trimmed, so that space stays in the comparison.
        Assert.Equal(new[] { "[UnityPayAbsent] doCharge 8 gold3", "[UnityPayAbsent] doCharge 4 ", "[UnityPayAbsent] doCharge 1 cash2",
            "[UnityPayAbsent] doCharge 1 cash2" }, Log.Split('\n').Where(l => l.Contains("doCharge")).Select(l => l.TrimEnd('\r')));
    }

    [Fact]
    public void ToastAndRewardDialogShowAlerts()
    {
        ads.Toast("hi");
        ads.ShowVideoRewardDlg(30);
        Assert.Contains("[UnityApiAbsent] showAlertDialog hi", Log);
        Assert.Contains("[UnityApiAbsent] showAlertDialog Congratulations! Get a reward, Coin: 30", Log);
    }

    [Fact]
    public void VideoIconShowsInEachFormAndIsClickedOnlyByANewTouchWhileShown()
    {
        ads.ShowVideoIcon();
        ads.ShowVideoIcon("cush_icon");
        ads.ShowVideoIcon("gold_icon");
        ads.ShowVideoIcon("other_icon");
        // Each icon name is expected with its own x,y. The call with no argument is expected to
        // use doublereward_icon.
        foreach (string line in new[] { "doublereward_icon 14 90,100", "cush_icon 14 70,75", "gold_icon 14 75,-5", "other_icon 14 50,105" })
            Assert.Contains("[UnityApiAbsent] showVideoIcon " + line + " 0x0 True", Log);
        // A Moved touch is not a new touch. The single checkVideoIconClick line asserted below
        // shows the SDK is asked only for the Began touch while the icon is shown.
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved } };
        Assert.False(ads.CheckInVideoIconArea());
        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        Assert.True(ads.CheckInVideoIconArea());
        ads.HiddenVideoIcon();
        Assert.False(ads.CheckInVideoIconArea());
        Assert.Single(Log.Split('\n'), l => l.Contains("checkVideoIconClick"));
        // Input.touches is static, so it is emptied for the tests that follow.
        Input.touches = new Touch[0];
    }

    [Fact]
    public void HelpersLogAndAnswer()
    {
        ads.CloseBanner();
        GameObject parent = new GameObject { name = "Hello" };
        GameObject child = new GameObject { name = "Coin" };
        child.transform.SetParent(parent.transform);
        // PrintChild is expected to log each child with the "+++ Child:" prefix.
        ads.PrintChild(parent.transform);
        Assert.False(ads.OnBtnClick(parent));
        Assert.True(ads.OnBtnClick(child));
        Assert.True(Adunion4Unity.SetWord("One Time Offer"));
        Assert.False(Adunion4Unity.SetWord("Offer"));
        Assert.Contains("+++ CloseBanner:", Log);
        Assert.Contains("+++ Child:Coin", Log);
    }
}
