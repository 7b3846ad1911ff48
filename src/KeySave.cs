/*
 * Holds the player-prefs key names used for saved progress, help and language settings.
 */
using UnityEngine;

public class KeySave
{
    public static readonly string levelWin = "levelWin";
    public static readonly string levelPlay = "levelPlay";
    public static readonly string KeyHelp = "KeyHelp";
    public static readonly string KeyLanguage = "KeyLanguage";
    
}
