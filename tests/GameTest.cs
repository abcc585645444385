using System.Linq;
using UnityEngine;
using Xunit;

// The engine, PlayerPrefs and the scripts' static instances are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does (its scenes built on a cleared engine) and drives it with its commands.
public abstract class GameTest
{
    protected GameTest()
    {
        ADManager._instance = null;
        LanguageManager._instance = null;
    }

    protected static ADManager Start(string localeArea, int ggtype)
    {
        Example.Build(localeArea, ggtype);
        return ADManager._instance;
    }

    // How often the game asked the Android side's ad bridge for this call.
    protected static int Calls(string call)
    {
        return AndroidJavaObject.calls.Count(c => c == "com.game.common.UnityMainActivity." + call);
    }
}
