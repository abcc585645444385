/*
 * Rewrites the Android manifest and ProjectSettings.asset in place, line by line, under the
 * process current directory, to set the package name, key, screen orientation, product and company
 * names and version numbers. A lazily created singleton takes its defaults from
 * AndroidMainfestConfig. Both rewrite methods do nothing when the file is missing; otherwise they
 * write every line back.
 */
using UnityEngine;
using System.IO;
using System.Text.RegularExpressions;

public class AndroidMainfestScript
{
    public  bool islandscape = AndroidMainfestConfig.islandscape;
    public  string companeName = AndroidMainfestConfig.companeName;
    public  string productName = AndroidMainfestConfig.productName;
    public  string packageName = AndroidMainfestConfig.packageName;
    public  string umentKey = AndroidMainfestConfig.umentKey;
    public string chinese_productName = AndroidMainfestConfig.chinese_productName;
    public string chinese_packageName = AndroidMainfestConfig.chinese_packageName;
    public string chinese_umentKey = AndroidMainfestConfig.chinese_umentKey;
    private static AndroidMainfestScript _instance;
    private string manifestPath = Path.Combine(System.Environment.CurrentDirectory, "Assets", "Plugins", "Android", "AndroidManifest.xml");
    private string settingsPath = Path.Combine(System.Environment.CurrentDirectory, "ProjectSettings", "ProjectSettings.asset");
    public static AndroidMainfestScript getInstance()
    {
        if (_instance == null)
        {
            _instance = new AndroidMainfestScript();
        }
        return _instance;
    }
    public void Start()
    {

    }
    ///读取文档操作
    public void init_pkg_value(string packageName, string umentKey)
    {
        // Every line containing the marker has the text between the next android:value=" and the
        // following quote replaced, e.g. android:name="Package_Name" android:value="old" becomes
        // android:value="newpkg".
        ReplaceValue(manifestPath, "Package_Name", "android:value=\"", "\"", packageName);
        ReplaceValue(manifestPath, "UMENG_APPKEY", "android:value=\"", "\"", umentKey);
        if (islandscape)
        {
            // Here the opening delimiter is a bare quote, so screenOrientation="portrait" becomes
            // screenOrientation="landscape".
            ReplaceValue(manifestPath, "android:screenOrientation", "\"", "\"", "landscape");
        }else
        {
            ReplaceValue(manifestPath, "android:screenOrientation", "\"", "\"", "portrait");
        }
        
    }

    public void init_pkg_value1(string gamename, string company, string pacakagename)
    {
        // On each line containing the key, everything after ": " is replaced, e.g. "  companyName:
        // Old" becomes "  companyName: New".
        ReplaceValue1(settingsPath, "companyName", ": ",  company);
        ReplaceValue1(settingsPath, "productName", ": ", gamename);
        // The four-space "    Android:" line is changed only when the line before it contains
        // applicationIdentifier, because other settings blocks have Android: lines with the same
        // indent.
        ReplaceValue1(settingsPath, "    Android:", ": ", pacakagename);
        ReplaceValue1(settingsPath, "bundleVersion", ": ", "1.0");
        ReplaceValue1(settingsPath, "AndroidBundleVersionCode", ": ", "1");
    }

    public void ReplaceValue(string fpath, string bjStr, string bfStr, string afStr, string rpconent)
    {
        Debug.Log(rpconent);
        if (File.Exists(fpath))//判断文件是否存在
        {
            //以行的形式读取文本
            string[] sArry = File.ReadAllLines(fpath);
            for (int i = 0; i < sArry.Length; i++)
            {
                if(sArry[i].Contains(bjStr))
                 sArry[i] = replace(sArry[i], bjStr,bfStr,afStr,rpconent);
            }
            File.WriteAllLines(fpath, sArry);
        }
    }

    public void ReplaceValue1(string fpath, string bjStr,  string fgf, string rpconent)
    {
        Debug.Log(rpconent);
        string previousLine = "";
        if (File.Exists(fpath))//判断文件是否存在
        {
            //以行的形式读取文本
            string[] sArry = File.ReadAllLines(fpath);
            for (int i = 0; i < sArry.Length; i++)
            {
                if(sArry[i].Contains(bjStr))
                {
                    // fgf is used as a regex pattern; ": " has no special characters, so the line
                    // is split at each literal ": ".
                    string[] ss = Regex.Split(sArry[i], fgf, RegexOptions.IgnoreCase);
                    if (ss.Length > 1)
                    {
                        if (ss[0].Equals("    Android")&& previousLine.Contains("applicationIdentifier"))
                        {
                            sArry[i] = sArry[i].Replace(ss[1], rpconent);
                        }
                        else if (!ss[0].Equals("    Android"))
                        {
                            sArry[i] = sArry[i].Replace(ss[1], rpconent);
                        }
                    }
                }
                // This records the line after any replacement, for the applicationIdentifier check
                // on the next line.
                previousLine = sArry[i];
            }
            File.WriteAllLines(fpath, sArry);
        }
    }

    public string replace(string totalStr, string bjStr,string bfStr,string afStr, string rpconent)
    {
        // Keeps everything up to and including the first bfStr after bjStr, then everything from
        // the next afStr on, dropping only the old value between them; this assumes each delimiter
        // appears in that order.
        int index = totalStr.IndexOf(bjStr);
        string s1 = totalStr.Substring(0, index);
        string s2 = totalStr.Substring(index, totalStr.Length - index);
        int index2 = s2.IndexOf(bfStr);
        string s3 = s2.Substring(0, index2+bfStr.Length);
        string s4 = s2.Substring(index2 + bfStr.Length, s2.Length - (index2 + bfStr.Length));
        int index3 = s4.IndexOf(afStr);
        string s6 = s4.Substring(index3, s4.Length - index3);

        return s1+s3+rpconent+s6;
    }
}
