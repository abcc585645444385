/*
 * Collects UI Text strings into a fixed text file to build a translation table. addRootText
 * deletes the file to start over. partText walks every Text under a GameObject, inactive children
 * included, and appends each new non-numeric string once, as a line like {"1.0","","Play"},. The
 * static addht dictionary removes duplicates across calls, and WriteFile writes nothing unless
 * LanguageManager._instance exists with printTextArrr set.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class FileManager : MonoBehaviour
{
    public static Dictionary<string, string> addht = new Dictionary<string, string>();
    public static void addRootText(GameObject gopart)
    {
        string Path = "E:/languageconfig.txt";
        if (File.Exists(Path))
        {
            File.Delete(Path);
        }
    }

    public static void partText(GameObject gopart)
    {
        string Path = "E:/languageconfig.txt";
        foreach (Transform child in gopart.transform.GetComponentsInChildren<Transform>(true))
        {
            Text text = child.GetComponent<Text>();
            if (text)
            {
                string s = text.text;

                if (!addht.ContainsKey(s) && !IsNumeric(s))
                {
                    addht.Add(s, "");
                    string line = "{\"1.0\",\"\",\"" + s + "\"},";

                    WriteFile(Path, line);
                }

            }
        }
    }
    public static void WriteFile(string Path, string Strings)
    {
        if (!LanguageManager._instance ||!LanguageManager._instance.printTextArrr)
            return;
        if (!File.Exists(Path))
        {
            FileStream fs1 = File.Create(Path);
            fs1.Close();
            fs1.Dispose();
        }
        var file = new StreamWriter(Path, true, System.Text.Encoding.UTF8);
        file.WriteLine(Strings);
        file.Close();
        file.Dispose();
    }

    public static bool IsNumeric(string value)
    {
        // Every part is optional, so "", "." and "-" also match, which means empty labels are
        // skipped.
        return Regex.IsMatch(value, @"^[+-]?\d*[.]?\d*$");
    }


}
