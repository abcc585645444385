/*
 * Holds the UI language settings and the last awakened instance; getLanguageType gives 1 while
 * ADManager._instance.isGuoNei holds, else 0, so ADManager must have awoken first.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public static LanguageManager _instance;
    [Tooltip("界面是否用中文制作")]
    public bool isChinese = true;
    [Tooltip("翻译后文字的字体")]
    public Font font;
    [Tooltip("勾选后导出界面文字到 E:/languageconfig.txt")]
    public bool printTextArrr;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 显示语言: 1 中文（国内版）, 0 英文
    /// </summary>
    public static int getLanguageType()
    {
        if (ADManager._instance.isGuoNei)
        {
            return 1;
        }
        return 0;
    }
}
