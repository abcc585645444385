/*
 * Shows or hides its GameObject by language: chinese_show objects stay active only when
 * LanguageManager.getLanguageType() returns 1, and english_show objects only when it doesn't. The
 * check runs in Start and on every OnEnable.
 */
using UnityEngine;

public class Chinese_show : MonoBehaviour
{
    /// <summary>
    /// 中文显示类型
    /// </summary>
    public enum showType
    {
        chinese_show,
        english_show

    }
    public showType chinaShow;
    void Start()
    {
        showorhide();
    }
    private void OnEnable()
    {
        showorhide();
    }

    public void showorhide()
    {
        if (chinaShow == showType.chinese_show)
        {
            if (LanguageManager.getLanguageType() == 1)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        if (chinaShow == showType.english_show)
        {
            if (LanguageManager.getLanguageType() == 1)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }

    }

}
