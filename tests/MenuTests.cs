/*
 * Loads the Menu scene and checks its level list, settings panel, language choice and video
 * reward. Results are read from scene objects, PlayerPrefs, the sound sources and the recorded
 * AndroidJavaObject calls. Some tests call Host.Reset partway through and load the menu again,
 * then check which choices appear on the fresh load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// One frame is run after loading so the scene's start-up code has filled in its labels before
    /// anything is asserted.
    /// </summary>
    static void Menu()
    {
        Host.Load("Menu");
        Host.Frame();
    }

    static void Click(string button) { Player.Click(Player.Find<Button>(button)); }
    static string Label(string name) { return Player.Find<Text>(name).text; }
    /// <summary>
    /// The four localized settings labels, in the order ADS, sound, music, language.
    /// </summary>
    static string[] Texts()
    {
        MenuControl m = MenuControl.Instance;
        return new[] { m.txtADS, m.txtSound, m.txtMusic, m.txtLanguage }.Select(t => t.text).ToArray();
    }

    [Fact]
    public void LevelListShowsProgress()
    {
        Menu();
        // A fresh menu shows 3 hint keys, with the scrollbar at 1.
        Assert.Equal("3", Label("Key"));
        Assert.Equal(1f, Player.Find<Scrollbar>("Scrollbar").value);
        PlayerPrefs.SetInt(KeySave.levelWin, 8);
        // Ten copies of the first level make the list long enough to check locking and scrolling.
        Scenes.Levels = Enumerable.Repeat(Scenes.Levels[0], 10).ToArray();
        Menu();
        Transform levels = GameObject.Find("Levels").transform;
        // Children are named Level0 to Level9, but their labels count from 1 to 10.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => "Level" + i), Enumerable.Range(0, 10).Select(i => levels.GetChild(i).name));
        Assert.Equal(Enumerable.Range(1, 10).Select(i => "" + i), Enumerable.Range(0, 10).Select(i => levels.GetChild(i).GetComponent<btLevel>().txtnumLevel.text));
        // With levelWin at 8, index 8 is the last unlocked level and index 9 is locked.
        Assert.True(levels.GetChild(8).Find("Unlock").gameObject.activeSelf);
        Assert.True(levels.GetChild(9).Find("Lock").gameObject.activeSelf);
        Assert.False(levels.GetChild(9).GetComponent<btLevel>().isUnlock);
        // With levelWin 8 among ten levels, the scrollbar must sit at 0.8, compared to 4 decimal
        // places.
        Assert.Equal(0.8f, Player.Find<Scrollbar>("Scrollbar").value, 4);
    }

    [Fact]
    public void UnlockedLevelOpensGamePlay()
    {
        Scenes.Levels = new[] { Scenes.Levels[0], Scenes.Levels[0] };
        Menu();
        // Level1 is still locked here. The click only plays the click sound: the menu stays
        // loaded, levelPlay is not written, and no TipText appears.
        Click("Level1");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt(KeySave.levelPlay, 0));
        Assert.False(GameObject.Find("TipText"));
        Assert.Single(SoundManager.Instance._soundSource.played, c => c.name == "click");
        PlayerPrefs.SetInt(KeySave.levelWin, 1);
        Menu();
        AndroidJavaObject.calls.Clear();
        // Once levelWin is 1, the same click stores levelPlay 1, loads GamePlay and requests an
        // interstitial ("showInsert").
        Click("Level1");
        Assert.Equal(1, PlayerPrefs.GetInt(KeySave.levelPlay));
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.Contains("showInsert", AndroidJavaObject.calls);
        Host.Frame();
        // The level label is one-based, so index 1 shows "Lv:2".
        Assert.Equal("Lv:2", Label("Level"));
    }

    [Fact]
    public void MusicAndSoundChoicesAreKept()
    {
        Menu();
        Click("ShowSetting");
        Click("OffMusic");
        Click("OffSound");
        var sound = Player.Find<SoundManager>("SoundManager");
        Assert.True(sound._musicSource.mute);
        // The ChoiceMusic marker moves onto whichever music button was picked.
        Assert.Equal(GameObject.Find("OffMusic").transform.position, GameObject.Find("ChoiceMusic").transform.position);
        int clicks = sound._soundSource.played.Count;
        Click("OnMusic");
        Assert.False(sound._musicSource.mute);
        // Turning music back on must not add a click sound to the sound source.
        Assert.Equal(clicks, sound._soundSource.played.Count);
        Click("OffMusic");
        Click("Level0");
        Host.Frame();
        Assert.Equal("GamePlay", Application.loadedLevelName);
        // Both mutes must still hold after moving into GamePlay.
        Assert.True(SoundManager.Instance._musicSource.mute && SoundManager.Instance._soundSource.mute);

        Host.Reset();
        Menu();
        sound = Player.Find<SoundManager>("SoundManager");
        // After the reset, the fresh menu starts unmuted with both markers on the On buttons.
        Assert.False(sound._musicSource.mute || sound._soundSource.mute);
        Click("ShowSetting");
        Assert.Equal(GameObject.Find("OnMusic").transform.position, GameObject.Find("ChoiceMusic").transform.position);
        Assert.Equal(GameObject.Find("OnSound").transform.position, GameObject.Find("ChoiceSound").transform.position);
    }

    [Fact]
    public void LanguageChoiceDrivesTexts()
    {
        Menu();
        Assert.True(GameObject.Find("ChineseLogo"));
        Click("ShowSetting");
        // Picking Language2 relabels the four settings texts and moves the ChoiceLanguage marker
        // onto that button.
        Click("Language2");
        Assert.Equal(new[] { "1 Anahtar almak için videoları izleyin", "Ses", "Müzik", "Dil" },
            Texts());
        Assert.Equal(GameObject.Find("Language2").transform.position, GameObject.Find("ChoiceLanguage").transform.position);

        Host.Reset();
        Menu();
        // After the reset the choice survives the reload. The music label, the title and its Latin
        // font stay in the chosen language, the ChineseLogo is gone, and the GamePlay question is
        // translated.
        Assert.Equal("Müzik", Texts()[2]);
        Assert.Equal("Beyin Yakan", Label("Title"));
        Assert.Equal("Latin", Player.Find<Text>("Title").font.name);
        Assert.False(GameObject.Find("ChineseLogo"));
        Click("Level0");
        Host.Frame();
        Assert.Equal("1 + 2 kaç eder?", Label("Question"));

        Menu();
        Click("ShowSetting");
        Click("Language1");
        // Language1 stores 0 under KeyLanguage.
        Assert.Equal(0, PlayerPrefs.GetInt(KeySave.KeyLanguage));
        Assert.Equal(new[] { "观看视频以获得1把提示钥匙", "音效", "音乐", "Language" },
            Texts());
    }

    [Fact]
    public void VideoGivesHintKey()
    {
        Menu();
        Click("ShowADS");
        Assert.True(GameObject.Find("PanelVideos"));
        Click("WatchVideos");
        // Each watched video adds one key: 3 to 4 to 5.
        Assert.Equal("4", Label("Key"));
        Click("WatchVideos");
        Assert.Equal("5", Label("Key"));
        Click("CloseADS");
        Assert.False(GameObject.Find("PanelVideos"));

        AndroidJavaObject.calls.Clear();
        Click("ShowSetting");
        Assert.True(GameObject.Find("PanelSettings"));
        // Opening settings requests one interstitial. Closing it a second later requests another,
        // for two in total.
        Assert.Equal(new[] { "showInsert" }, AndroidJavaObject.calls);
        Host.Run(1f);
        Click("CloseSetting");
        Assert.False(GameObject.Find("PanelSettings"));
        Assert.Equal(2, AndroidJavaObject.calls.Count(c => c == "showInsert"));
    }
}
