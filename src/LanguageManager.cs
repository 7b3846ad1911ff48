/*
 * Holds the scene's language settings: whether the scene's own texts are Chinese, the font for
 * translated texts, and whether FileManager prints texts. getLanguageType follows the language
 * saved by the menu: 1 for the first, Chinese, language and 2 for any other.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public static LanguageManager _instance;
    public bool printTextArrr;
    public bool isChinese = true;
    public Font font;

    void Awake()
    {
        _instance = this;
    }

    public static int getLanguageType()
    {
        return PlayerPrefs.GetInt(KeySave.KeyLanguage, 0) == 0 ? 1 : 2;
    }
}
