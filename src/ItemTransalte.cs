/*
 * Swaps a UI element's text, font and sprite for translated versions in Start. It acts only when
 * the language type and LanguageManager's isChinese disagree: type 1 with isChinese false, or any
 * other type with isChinese true. Text gets transstr and the manager's font, and Image or RawImage
 * gets trancsprite when one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTransalte : MonoBehaviour
{
    public string transstr;
    public Sprite trancsprite;
    void Start()
    {
        if (LanguageManager.getLanguageType() == 1&&LanguageManager._instance.isChinese)
        {
            return;
        }
        if (LanguageManager.getLanguageType() != 1&& !LanguageManager._instance.isChinese)
        {
            return;
        }

        if (this.gameObject.GetComponent<Text>())
        {
            Text text = this.gameObject.GetComponent<Text>();
            if (text.font != LanguageManager._instance.font && LanguageManager._instance.font) text.font = LanguageManager._instance.font;
            this.gameObject.GetComponent<Text>().text = transstr;
        }

        if (this.gameObject.GetComponent<Image>()  )
        {
            if(trancsprite)this.gameObject.GetComponent<Image>().sprite = trancsprite;
        }
        if (this.gameObject.GetComponent<RawImage>() )
        {
            if (trancsprite) this.gameObject.GetComponent<RawImage>().texture = trancsprite.texture;
        }
    }
}
