/*
 * Drives the scene scripts the example builds through its commands and checks what they leave:
 * objects shown, timeScale, active scene, the unlocked level saved in PlayerPrefs and interstitial
 * calls.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests : GameTest
{
    [Fact]
    public void VideoButtonHidesItselfWithoutAds()
    {
        Start("CN", 0);
        // ggtype 0 is expected to hide the video button once its scripts have run.
        Assert.False(Example.Get("VideoButton").activeSelf);
        Start("CN", 1);
        Assert.True(Example.Get("VideoButton").activeSelf);
    }

    [Fact]
    public void EnablingAPopupAsksForAnInterstitial()
    {
        Start("EN", 1);
        // Showing the popup wakes it through OnEnable, which is expected to ask for one
        // interstitial.
        Example.Run("show Popup");
        Assert.Equal(1, Calls("showInsert()"));
    }

    [Fact]
    public void LoadingCoverHidesAfterTwoSeconds()
    {
        Start("CN", 1);
        // Game time is 1.94 s after this and 2.16 s after the next wait, so the cover must hide
        // between the two.
        Example.Run("wait 1.9");
        Assert.True(Example.Get("Loading").activeSelf);
        Example.Run("wait 0.2");
        Assert.False(Example.Get("Loading").activeSelf);
    }

    [Fact]
    public void WatchedVideoUnlocksOneMoreLevel()
    {
        Start("CN", 1);
        PlayerPrefs.SetInt("unlockedLevelIndex", 3);
        // The Level object's unLocked is sent first, so the video answer that follows is expected
        // to add one level.
        Example.Run("Level unLocked");
        Example.Run("ADManager onVideoComplete");
        Assert.Equal(4, PlayerPrefs.GetInt("unlockedLevelIndex"));
    }

    [Fact]
    public void LevelButtonsPauseCompleteAndMoveBetweenScenes()
    {
        Start("EN", 1);
        // Each button is pressed after 1.1 s of frames; the state taken is timeScale, scene, saved
        // unlocked level and the panels shown.
        string[] states = new[] { "PauseBtn", "ResumeBtn", "GameOver", "LevelComplete", "RestartBtn", "NextBtn", "HomeBtn" }.Select(button =>
        {
            Example.Run("wait 1.1");
            Example.Run("UI " + button);
            return Time.timeScale + " " + SceneManager.GetActiveScene().buildIndex + " " + PlayerPrefs.GetInt("unlockedLevelIndex") + " "
                + string.Join(",", new[] { "PausePanal", "GameOverPanal", "LevelCompletePanal" }.Where(panel => Example.Get(panel).activeSelf));
        }).ToArray();
        // Panels once shown stay shown through Restart, Next and Home; Next moves from scene 2 to
        // 3, Home to 0, and seven interstitials in all are expected.
        Assert.Equal(new[] { "0 2 0 PausePanal", "1 2 0 ", "0 2 0 GameOverPanal", "0 2 1 GameOverPanal,LevelCompletePanal",
            "0 2 1 GameOverPanal,LevelCompletePanal", "0 3 1 GameOverPanal,LevelCompletePanal", "0 0 1 GameOverPanal,LevelCompletePanal" }, states);
        Assert.Equal(7, Calls("showInsert()"));
    }

    [Fact]
    public void OlderLevelUnlocksNothingAndTheLastLevelLeadsToTheFirst()
    {
        Start("CN", 1);
        PlayerPrefs.SetInt("unlockedLevelIndex", 3);
        Example.Run("UI LevelComplete");
        Assert.Equal(3, PlayerPrefs.GetInt("unlockedLevelIndex"));
        SceneManager.LoadScene(30);
        Example.Run("UI NextBtn");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
