/*
 * Checks ADManager against the Android bridge stub: each test builds the example's scenes with a
 * locale and ggtype through GameTest.Start, calls ADManager or sends the Android side's answers as
 * example commands, and counts the recorded bridge calls with Calls. Time only moves through
 * Example.Run, each command adding one 0.02 s frame on top of its waits, so cooldowns and timers
 * are checked against frame counts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ADManagerTests : GameTest
{
    /// <summary>
    /// Keeps each answer as its name and index, in arrival order, so a test sees which callback
    /// received which index.
    /// </summary>
    class Recorder : ADCallback
    {
        public readonly List<string> answers = new List<string>();
        public void onVideoComplete(int index) { answers.Add("complete " + index); }
        public void onVideoFailed(int index) { answers.Add("failed " + index); }
        public void onVideoClose(int index) { answers.Add("close " + index); }
        public void onVideoShow(int index) { answers.Add("show " + index); }
    }

    [Fact]
    public void StartUpKeepsOneInstanceSetsTheCooldownAndShowsTheLogo()
    {
        ADManager ad = Start("CN", 2);
        Assert.Same(Example.Get("ADManager").GetComponent<ADManager>(), ad);
        Assert.True(ad.isGuoNei);
        Assert.Equal(50, Example.Get("bannerTest").transform.position.y);
        Assert.True(Example.Get("Image").activeSelf);
        // A second ADManager on a new active object wakes at once; the test expects that object
        // destroyed, so it compares equal to null through the engine's ==, while _instance stays
        // the first.
        GameObject second = new GameObject("ADManager");
        second.AddComponent<ADManager>();
        Assert.True(second == null);
        Assert.Same(ad, ADManager._instance);

        ad.showInsert();
        // The first interstitial is asked at 0.02 s; 995 frames plus the command's own bring time
        // to 19.94 s, where the next request must be refused, and after 11 more frames, at 20.16
        // s, one must get through.
        Example.Run("wait 19.9");
        Assert.False(Example.Get("Image").activeSelf);
        ad.showInsert();
        Assert.Equal(1, Calls("showInsert()"));
        Example.Run("wait 0.2");
        ad.showInsert();
        Assert.Equal(2, Calls("showInsert()"));

        // Overseas the test expects ggtype 3 although the Android side answers getGGtype with 1,
        // and no logo.
        Assert.Equal(3, Start("EN", 1).ggtype);
        Assert.False(ADManager._instance.isGuoNei);
        Assert.False(Example.Get("Image").activeSelf);
    }

    [Fact]
    public void CleanDataClearsSavedDataAtStart()
    {
        foreach (bool cleanData in new[] { true, false })
        {
            Engine.Clear();
            // _instance is reset so the hand-built ADManager is not taken for a duplicate; it is
            // added while the object is inactive so cleanData is set before Awake runs on
            // activation.
            ADManager._instance = null;
            PlayerPrefs.SetInt("unlockedLevelIndex", 4);
            GameObject go = new GameObject("ADManager");
            go.SetActive(false);
            go.AddComponent<ADManager>().cleanData = cleanData;
            go.SetActive(true);
            Assert.Equal(cleanData ? 0 : 4, PlayerPrefs.GetInt("unlockedLevelIndex"));
        }
    }

    [Fact]
    public void ShowInsertAsksTheAndroidSide()
    {
        Start("CN", 1).showInsert();
        Assert.Equal(1, Calls("showInsert()"));
    }

    [Fact]
    public void OverseasShowsAnInterstitialEveryIntervalSet()
    {
        // The interval is set after the start; with 12.04 s of game time in all, two interstitials
        // are expected.
        Start("EN", 1).hasInsert_Seconds_time = 5;
        Example.Run("wait 12");
        Assert.Equal(2, Calls("showInsert()"));
    }

    [Fact]
    public void ShowBannerAsksTheAndroidSide()
    {
        Start("CN", 1).showBanner();
        Assert.Equal(1, Calls("showBanner()"));
    }

    [Fact]
    public void AdsAreRefusedWithGgtypeZeroNoAdsOrDuringTheCooldown()
    {
        ADManager ad = Start("CN", 0);
        ad.showInsert();
        ad.showBanner();
        Assert.Equal(0, Calls("showInsert()") + Calls("showBanner()"));

        ad = Start("CN", 1);
        // A saved pay_noad of 1 refuses both kinds of ad; once cleared, the second interstitial
        // falls in the cooldown of the first, so one of each is expected.
        PlayerPrefs.SetInt("pay_noad", 1);
        ad.showInsert();
        ad.showBanner();
        PlayerPrefs.SetInt("pay_noad", 0);
        ad.showInsert();
        ad.showInsert();
        ad.showBanner();
        Assert.Equal(1, Calls("showInsert()"));
        Assert.Equal(1, Calls("showBanner()"));
    }

    [Fact]
    public void VideoRewardsWhenTheAndroidSideCompletesIt()
    {
        bool rewarded = false, failed = false;
        Start("CN", 1).showVideo(() => rewarded = true, () => failed = true);
        Assert.Equal(1, Calls("showVideo()"));
        // The Android side's answers come as SendMessage on ADManager, each followed by one frame.
        Example.Run("ADManager onVideoShow");
        Example.Run("ADManager onVideoComplete");
        Assert.True(rewarded);
        Assert.False(failed);
        Assert.Equal(1, Calls("androidToast(观看完整视频可获得奖励)"));
        Assert.Equal(1, Calls("androidToast(成功获得奖励)"));
    }

    [Theory]
    [InlineData("CN", "暂时无广告", "未观看完整视频无法获得奖励")]
    [InlineData("EN", "No advertising for the time being", "No reward for not watching full video")]
    public void FailedOrClosedVideoRunsTheFailedCallbackOnly(string localeArea, string failedToast, string closeToast)
    {
        int rewards = 0, failures = 0;
        Start(localeArea, 1).showVideo(() => rewards++, () => failures++);
        Example.Run("ADManager onVideoFailed");
        Example.Run("ADManager onVideoClose");
        Assert.Equal(0, rewards);
        // Both a failure and a close run the failed callback, each with its own toast in the
        // locale's language.
        Assert.Equal(2, failures);
        Assert.Equal(1, Calls("androidToast(" + failedToast + ")"));
        Assert.Equal(1, Calls("androidToast(" + closeToast + ")"));
    }

    [Fact]
    public void VideoRewardIsGivenAtOnceWithGgtypeZeroOrNoAds()
    {
        int rewards = 0;
        // With ggtype 0, or pay_noad set, the reward is expected at once and the Android side is
        // never asked for a video.
        Start("CN", 0).showVideo(() => rewards++);
        ADManager ad = Start("CN", 1);
        PlayerPrefs.SetInt("pay_noad", 1);
        ad.showVideo(() => rewards++);
        Assert.Equal(2, rewards);
        Assert.Equal(0, Calls("showVideo()"));
    }

    [Fact]
    public void VideoByIndexAnswersTheCallersCallback()
    {
        Recorder recorder = new Recorder();
        Start("CN", 1).showVideo(recorder, 7);
        foreach (string answer in new[] { "onVideoShow", "onVideoComplete", "onVideoFailed", "onVideoClose" })
        {
            Example.Run("ADManager " + answer);
        }
        // Every answer is expected to reach the recorder with the index 7 it was shown with.
        Assert.Equal(new[] { "show 7", "complete 7", "failed 7", "close 7" }, recorder.answers);
    }

    [Fact]
    public void SetTimeOutRunsOnceAfterUnscaledSeconds()
    {
        int runs = 0;
        ADManager ad = Start("CN", 1);
        // With timeScale 0 Time.time stands still, so an Invoke would never come due; the run
        // expected after 0.92 s and 2.94 s of unscaled frames means setTimeOut counts unscaled
        // time.
        Time.timeScale = 0;
        ad.setTimeOut(() => runs++, 1);
        Example.Run("wait 0.9");
        Assert.Equal(0, runs);
        Example.Run("wait 2");
        Assert.Equal(1, runs);
    }

    [Fact]
    public void GameCenterAnswerRunsTheCallback()
    {
        bool entered = false;
        Start("CN", 1).enterVivoGameCenter(() => entered = true);
        Assert.Equal(1, Calls("enterVivoGameCenter()"));
        // The Android side's success answer, under this exact method name, is what runs the
        // callback.
        Example.Run("ADManager enterVivoGameCenterSucccess");
        Assert.True(entered);
    }

    [Fact]
    public void PrivacyPolicyAndMoreGamesAskTheAndroidSide()
    {
        ADManager ad = Start("CN", 1);
        ad.yizc();
        ad.more();
        // yizc is expected to reach the Android method yszc.
        Assert.Equal(1, Calls("yszc()"));
        Assert.Equal(1, Calls("more()"));
    }

    [Fact]
    public void ExitShowsAnInterstitialAndRunsTheExitCallback()
    {
        bool exited = false;
        ADManager ad = Start("CN", 1);
        ad.reigstExitCb(() => exited = true);
        ad.exitGame();
        Assert.Equal(1, Calls("showInsert()"));
        // exitGame asks for an interstitial and the Android exit; the registered callback waits
        // for the unityExitGame answer.
        Assert.Equal(1, Calls("exitGame()"));
        Example.Run("ADManager unityExitGame");
        Assert.True(exited);
    }

    [Fact]
    public void ToastAsksTheAndroidSide()
    {
        Start("CN", 1).androidToast("hi");
        Assert.Equal(1, Calls("androidToast(hi)"));
    }
}
