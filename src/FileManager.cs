/*
 * Collects UI strings for translation: partText walks every Text under a GameObject, inactive ones
 * included, and appends each new non-numeric string to a fixed text file as a {"1.0","","text"},
 * entry. addRootText deletes that file so a fresh collection can start, and WriteFile appends only
 * when LanguageManager's printTextArrr flag is on.
 */
using UnityEngine;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;
public class FileManager : MonoBehaviour
{


    public static void addRootText(GameObject gopart)
    {
        string filepath = "E:/languageconfig.txt";
        if (File.Exists(filepath))
        {
            File.Delete(filepath);
        }

    }
    /// <summary>
    /// Static, so duplicates are skipped across all partText calls; a string is recorded even when
    /// WriteFile skips the write, so it is never written later.
    /// </summary>
    public static Dictionary<string, string> addht = new Dictionary<string, string>();
    public static void partText(GameObject gopart)
    {
        Transform[] pathtran = gopart.transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform tt in pathtran)
        {
            Text t1 = tt.GetComponent<Text>();
            if (t1)
            {
                string t1text = t1.text;

                if (!addht.ContainsKey(t1text))
                {
                    if (!IsNumeric(t1text))
                    {
                        addht.Add(t1text, "");
                        string addstr = "{\"1.0\",\"\",\"" + t1text + "\"},";
                        FileManager.WriteFile("E:/languageconfig.txt", addstr);
                    }
                }


            }
        }
    }
    public static void WriteFile(string Path, string Strings)
    {
        if (LanguageManager._instance&& LanguageManager._instance.printTextArrr)
        {
            if (!File.Exists(Path))
            {
                FileStream f1 = File.Create(Path);
                f1.Close();
                f1.Dispose();
            }
            StreamWriter f2 = new StreamWriter(Path, true, Encoding.UTF8);
            f2.WriteLine(Strings);
            f2.Close();
            f2.Dispose();
        }
    }
    public static bool IsNumeric(string value)
    {
        // Accepts an optional sign, digits, an optional dot and digits, so "12.5" and "-3" match,
        // as do the empty string and a lone dot, which are therefore never collected.
        return Regex.IsMatch(value, @"^[+-]?\d*[.]?\d*$");
    }
}
