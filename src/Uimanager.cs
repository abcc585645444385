/*
 * Runs the pause, game-over and level-complete panels of a level scene, pausing with
 * Time.timeScale 0 and requesting an interstitial on every panel or navigation button. Start
 * resets timeScale to 1 because the previous scene may have left it at 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Uimanager : MonoBehaviour
{
    public static Uimanager Instance { get; set; }

    public GameObject GameOverPanal;

    public GameObject LevelCompletePanal;

    public GameObject PausePanal;

    int CompleteIndex;
    int SceneIndex;

    void Start()
    {
        Time.timeScale = 1;
        Instance = this;
        GameOverPanal.SetActive(false);
        LevelCompletePanal.SetActive(false);
        PausePanal.SetActive(false);
    }
    public void PauseBtn()
    {
       
        Time.timeScale = 0;
        PausePanal.SetActive(true);
        ADManager._instance.showInsert();
    }

    public void GameOver()
    {
        
        Time.timeScale = 0;
        GameOverPanal.SetActive(true);
        ADManager._instance.showInsert();
    }
    public void LevelComplete()
    {
        Time.timeScale = 0;
        LevelCompletePanal.SetActive(true);

        // The level number is the build index minus 2 (build index 5 is level 3). The unlock only
        // advances when the highest unlocked level is finished, so replaying earlier levels
        // unlocks nothing.
        SceneIndex = SceneManager.GetActiveScene().buildIndex-2;
        Debug.Log("scen"+ SceneIndex);
        Debug.Log(PlayerPrefs.GetInt("unlockedLevelIndex"));
        if (SceneIndex== PlayerPrefs.GetInt("unlockedLevelIndex"))
        {
            CompleteIndex = PlayerPrefs.GetInt("unlockedLevelIndex") + 1;
            Debug.Log("com:" + CompleteIndex);
            PlayerPrefs.SetInt("unlockedLevelIndex", CompleteIndex);
        }
        ADManager._instance.showInsert();
    }
    public void RestartBtn()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        ADManager._instance.showInsert();
    }

    public void NextBtn()
    {
        // From build index 30 upward, this wraps to scene 1 instead of the next index.
        if (SceneManager.GetActiveScene().buildIndex >= 30)
        {
            SceneManager.LoadScene(1);
        }
        else SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        ADManager._instance.showInsert();
    }
   public void HomeBtn()
    {
        SceneManager.LoadScene(0);
        ADManager._instance.showInsert();
    }

    public void ResumeBtn()
    {
        Time.timeScale = 1;
        PausePanal.SetActive(false);
        ADManager._instance.showInsert();
    }
}
