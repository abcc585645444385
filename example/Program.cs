// The start: does the engine's part (stubs/UnityEngine) for the game's scripts. It builds what the game's scenes hold,
// then reads commands from standard input and runs one frame after each:
//   wait SECONDS     frames for that many seconds
//   show|hide NAME   SetActive on one of the objects built here
//   OBJECT METHOD    GameObject.Find(OBJECT).SendMessage(METHOD): a button press or an answer of the Android side
// Usage: dotnet run --project example -- CN|EN GGTYPE
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Length of every frame in seconds; "wait 1" becomes Math.Round(1 / 0.02) = 50 frames.
    /// </summary>
    public const float Frame = 0.02f;
    /// <summary>
    /// Every object Make created, in creation order; Get searches it by name whether the object is
    /// active or not, unlike GameObject.Find.
    /// </summary>
    public static readonly List<GameObject> built = new List<GameObject>();

    /// <summary>
    /// args[0] must name a member of ADManager.gnhw and args[1] must parse as an int, or Build
    /// throws; the loop ends when standard input closes.
    /// </summary>
    public static void Main(string[] args)
    {
        Build(args[0], int.Parse(args[1]));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    // Each object is built inactive, so that its fields are set before Awake, and activated in the scenes' order.
    public static void Build(string localeArea, int ggtype)
    {
        // Clearing first lets Build run again, as the tests do: objects of an earlier build are
        // destroyed, and time, PlayerPrefs and the recorded Android calls start over.
        Engine.Clear();
        built.Clear();
        // Set before any script exists, so every getGGtype asked of the Android side answers this
        // number.
        AndroidJavaObject.returns["getGGtype"] = ggtype;

        GameObject ad = Make("ADManager", null);
        // ad is still inactive here, so Locale_area is in place before ADManager's Awake runs on
        // activation below.
        ad.AddComponent<ADManager>().Locale_area = (ADManager.gnhw)Enum.Parse(typeof(ADManager.gnhw), localeArea);
        GameObject canvas = Make("Canvas", ad);
        Make("Image", canvas);
        GameObject adTest = Make("ADTest", canvas);
        Make("InsertTest", adTest);
        // Built directly because Make(string, ...) gives a plain Transform, and only a
        // RectTransform carries the 640 by 100 rect.
        GameObject banner = new GameObject("bannerTest", typeof(RectTransform));
        ((RectTransform)Make(banner, adTest).transform).rect = new Rect { width = 640, height = 100 };
        Make("videoTest", adTest);
        Make("gameCenterDialog", adTest);
        Make("LanguageManager", null).AddComponent<LanguageManager>().isChinese = false;
        built.ForEach(g => g.SetActive(true));

        // Only the active build index changes; the first scene's objects stay alive and listed.
        SceneManager.LoadScene(2);
        GameObject ui = Make("UI", null);
        Uimanager uimanager = ui.AddComponent<Uimanager>();
        uimanager.GameOverPanal = Make("GameOverPanal", ui);
        uimanager.LevelCompletePanal = Make("LevelCompletePanal", ui);
        uimanager.PausePanal = Make("PausePanal", ui);
        Make("Level", null).AddComponent<ShowVideo>();
        GameObject title = Make("Title", null);
        title.AddComponent<Text>().text = "Start Game";
        title.AddComponent<ItemTransalte>().transstr = "开始游戏";
        Make("ChineseOnly", null).AddComponent<Chinese_show>().chinaShow = Chinese_show.showType.chinese_show;
        Make("EnglishOnly", null).AddComponent<Chinese_show>().chinaShow = Chinese_show.showType.english_show;
        Make("VideoButton", null).AddComponent<ADGGType>();
        // Popup is left out of the activation list below, so it stays hidden until a "show Popup"
        // command.
        Make("Popup", null).AddComponent<InertEnable>().isdelay = true;
        Make("Loading", null).AddComponent<loadingEnable>();
        foreach (GameObject g in new[] { ui, title, Get("Level"), Get("ChineseOnly"), Get("EnglishOnly"), Get("VideoButton"), Get("Loading") })
        {
            g.SetActive(true);
        }
        // One frame so that every active script has had Start before the first state line.
        Engine.RunFrame(Frame);
        PrintState();
    }

    public static void Run(string line)
    {
        // Runs of spaces are dropped, so a command is any line of exactly two words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length != 2)
        {
            Console.WriteLine("not a command: " + line);
            return;
        }
        if (words[0] == "wait")
        {
            // Seconds are read with a dot whatever the system culture; 1.9 / 0.02 rounds to 95
            // frames, and "wait 0" runs none here.
            for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Frame); i > 0; i--)
            {
                Engine.RunFrame(Frame);
            }
        }
        else if (words[0] == "show" || words[0] == "hide")
        {
            // show and hide use Get, so they reach inactive objects; the method branch below uses
            // GameObject.Find, which only finds active ones.
            GameObject target = Get(words[1]);
            if (target == null) Console.WriteLine("no object " + words[1]);
            else target.SetActive(words[0] == "show");
        }
        else
        {
            GameObject target = GameObject.Find(words[0]);
            if (target == null) Console.WriteLine("no object " + words[0]);
            else target.SendMessage(words[1]);
        }
        // Every command, even a bad one, ends with one more frame, so "wait 1.9" advances 96
        // frames, 1.92 seconds.
        Engine.RunFrame(Frame);
        PrintState();
    }

    public static GameObject Get(string name)
    {
        return built.Find(g => g.name == name);
    }

    static GameObject Make(string name, GameObject parent)
    {
        return Make(new GameObject(name), parent);
    }

    static GameObject Make(GameObject go, GameObject parent)
    {
        // Deactivated before any component is added, so Awake and OnEnable wait for the activation
        // in Build.
        go.SetActive(false);
        if (parent) go.transform.SetParent(parent.transform);
        built.Add(go);
        return go;
    }

    static void PrintState()
    {
        // The shown names follow creation order and count activeSelf only.
        Console.WriteLine("[state] scene " + SceneManager.GetActiveScene().buildIndex + ", timeScale " + Time.timeScale
            + ", unlockedLevelIndex " + PlayerPrefs.GetInt("unlockedLevelIndex") + ", Title \"" + Get("Title").GetComponent<Text>().text
            + "\", shown: " + string.Join(" ", built.Where(g => g.activeSelf).Select(g => g.name)));
    }
}
