/*
 * The start: registers the Menu and GamePlay scenes, loads the menu on a fresh install and plays
 * one short session through the game's own code, printing what the player would see.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        Scenes.Register();
        // Clearing the saved ints before Host.Reset reloads them gives a fresh install, so
        // levelWin, levelPlay and the language start at their defaults.
        PlayerPrefs.DeleteAll();
        Host.Reset();
        Host.Load("Menu");
        // Load sends only Awake and OnEnable; this frame runs every Start before any text is read.
        Host.Frame();

        Show("Menu", "Title", "Key");
        var levels = GameObject.Find("Levels").transform;
        // Each child of Levels is read as a level button: its number, with (locked) added when
        // isUnlock is off.
        Console.WriteLine("  levels: " + string.Join(" ", Enumerable.Range(0, levels.childCount).Select(i => levels.GetChild(i))
            .Select(b => b.GetComponent<btLevel>().txtnumLevel.text + (b.GetComponent<btLevel>().isUnlock ? "" : "(locked)"))));

        Player.Click(Player.Find<Button>("ShowSetting"));
        Player.Click(Player.Find<Button>("Language2"));
        Show("Settings, second language chosen", "TextMusic", "TextSound", "TextLanguage");
        Player.Click(Player.Find<Button>("OffMusic"));
        Console.WriteLine("  music muted: " + Player.Find<AudioSource>("SoundManager").mute);
        Player.Click(Player.Find<Button>("CloseSetting"));

        Player.Click(Player.Find<Button>("ShowADS"));
        Show("Video panel", "TextADS");
        Player.Click(Player.Find<Button>("WatchVideos"));
        Show("Video watched to the end", "Key");
        Player.Click(Player.Find<Button>("CloseADS"));

        Player.Click(Player.Find<Button>("Level0"));
        Console.WriteLine("\nScene loaded: " + Application.loadedLevelName);
        // A load asked for during the click's frames is built at the end of one of them; this
        // further frame makes sure GameControllers.Start has instantiated the level.
        Host.Frame();
        Show("Level", "Level", "Question");

        // Next is wired to Btn_NextAndPrev(1) and Level1's answer is 3, so three presses step the
        // shown 0 to 3.
        for (int i = 0; i < 3; i++) Player.Click(Player.Find<Button>("Next"));
        Show("After three presses of +", "ShowNum");
        Player.Click(Player.Find<Button>("Ok"));
        // A right answer invokes CompleteLevel 1 s later; this wait, on top of the click's 0.4 s,
        // lets it run.
        Host.Run(1.5f);
        Console.WriteLine("\nLevel complete panel shown: " + GameObject.Find("PanelCompleteLv").activeSelf);
        // For level index 0 a win stores _level + 1, so 1 here.
        Console.WriteLine("  saved progress, levelWin = " + PlayerPrefs.GetInt(KeySave.levelWin));
        Console.WriteLine("  calls to the phone's ad side: " + string.Join(", ", AndroidJavaObject.calls.Distinct()));
    }

    static void Show(string title, params string[] labels)
    {
        Console.WriteLine("\n" + title + ":");
        foreach (string label in labels) Console.WriteLine("  " + label + ": " + Player.Find<Text>(label).text);
    }
}
