/*
 * Checks the language choice: getLanguageType and the Chinese- or English-only objects are
 * expected to follow the locale given to Start, ItemTransalte to swap text, font and images in the
 * domestic build, and FileManager to write the distinct texts under a root only when printTextArrr
 * is set.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests : GameTest
{
    [Fact]
    public void DomesticBuildDisplaysChinese()
    {
        Start("CN", 1);
        // CN counts as domestic and displays Chinese (1), EN English (0).
        Assert.Equal(1, LanguageManager.getLanguageType());
        Start("EN", 1);
        Assert.Equal(0, LanguageManager.getLanguageType());
    }

    [Fact]
    public void ChineseAndEnglishOnlyObjectsFollowTheLanguage()
    {
        Start("CN", 1);
        Assert.True(Example.Get("ChineseOnly").activeSelf);
        Assert.False(Example.Get("EnglishOnly").activeSelf);
        Start("EN", 1);
        Assert.False(Example.Get("ChineseOnly").activeSelf);
        Assert.True(Example.Get("EnglishOnly").activeSelf);
    }

    [Fact]
    public void ItemsAreTranslatedWhereTheDisplayLanguageDiffersFromTheUis()
    {
        Start("CN", 1);
        // Build made the UI in English (isChinese false) with a Chinese transstr on Title, so the
        // domestic build is expected to show the translation.
        Assert.Equal("开始游戏", Example.Get("Title").GetComponent<Text>().text);
        Font font = LanguageManager._instance.font = new Font();
        Sprite sprite = new Sprite { texture = new Texture2D() };
        // Icon is active from creation, so its components wake as they are added; the frame run by
        // "wait 0" then gives them Start.
        GameObject icon = new GameObject("Icon");
        icon.AddComponent<Text>();
        icon.AddComponent<Image>();
        icon.AddComponent<RawImage>();
        icon.AddComponent<ItemTransalte>().trancsprite = sprite;
        Example.Run("wait 0");
        // Expected: the manager's font on the Text, the sprite on the Image and its texture on the
        // RawImage.
        Assert.Same(font, icon.GetComponent<Text>().font);
        Assert.Same(sprite, icon.GetComponent<Image>().sprite);
        Assert.Same(sprite.texture, icon.GetComponent<RawImage>().texture);

        Start("EN", 1);
        Assert.Equal("Start Game", Example.Get("Title").GetComponent<Text>().text);
    }

    [Fact]
    public void FileManagerDumpsEachDistinctTextWhenAskedTo()
    {
        string dumped = "E:/languageconfig.txt", home = Environment.CurrentDirectory;
        Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
        try
        {
            Directory.CreateDirectory("E:");
            // A stale dump is written first, so the File.Exists check below shows it removed.
            File.WriteAllText(dumped, "old");
            Start("CN", 1);
            GameObject root = new GameObject("Root");
            foreach (string s in new[] { "Play", "12", "Play", "Quit" })
            {
                GameObject item = new GameObject(s);
                item.AddComponent<Text>().text = s;
                item.transform.SetParent(root.transform);
                item.SetActive(s != "Quit");
            }
            // addht is static and keeps its entries between calls, so it is emptied before each
            // run.
            FileManager.addht.Clear();
            FileManager.addRootText(root);
            FileManager.partText(root);
            Assert.False(File.Exists(dumped));

            LanguageManager._instance.printTextArrr = true;
            FileManager.addht.Clear();
            FileManager.partText(root);
            // Each text once, in tree order: the repeated Play only once, the number 12 not at
            // all, the inactive Quit included.
            Assert.Equal(new[] { "{\"1.0\",\"\",\"Play\"},", "{\"1.0\",\"\",\"Quit\"}," }, File.ReadAllLines(dumped));
        }
        finally
        {
            Environment.CurrentDirectory = home;
        }
    }
}
