/*
 * Rewrites two project files in place as plain text: the Android manifest under
 * Assets/Plugins/Android and ProjectSettings.asset. init_pkg_value patches the manifest's
 * Package_Name and UMENG_APPKEY values and the screen orientation through ReplaceValue and
 * replace, which swap the text between two delimiters that follow a key. init_pkg_value1 patches
 * company, product name, Android identifier and version fields through ReplaceValue1, which swaps
 * the text after a separator. Each pass reads all lines, edits every matching line and writes the
 * whole file back, and does nothing if the file is absent.
 */
using System;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Xml.XPath;
/*
 * 修改文件AndroidMainfest的工具类
 */
public class AndroidMainfestScript
{
    private static AndroidMainfestScript _instance;
    /// <summary>
    /// Copied from AndroidMainfestConfig once, when the singleton is built, so an existing instance
    /// never sees later changes to those statics.
    /// </summary>
    public bool islandscape = AndroidMainfestConfig.islandscape;
    public string companeName = AndroidMainfestConfig.companeName;
    public string productName = AndroidMainfestConfig.productName;
    public string packageName = AndroidMainfestConfig.packageName;
    public string umentKey = AndroidMainfestConfig.umentKey;

    public string chinese_productName = AndroidMainfestConfig.chinese_productName;
    public string chinese_packageName = AndroidMainfestConfig.chinese_packageName;
    public string chinese_umentKey = AndroidMainfestConfig.chinese_umentKey;
    /// <summary>
    /// Built from the process working directory with Windows separators; in the Unity editor that
    /// directory is the project root.
    /// </summary>
    string fpath = Environment.CurrentDirectory + "\\Assets\\Plugins\\Android\\AndroidManifest.xml";
    string fpath1 = Environment.CurrentDirectory + "\\ProjectSettings\\ProjectSettings.asset";
    public static AndroidMainfestScript getInstance()
    {
        if (_instance == null)
        {
            _instance = new AndroidMainfestScript();
        }
        return _instance;
    }
    public void Start()
    {

    }
    /// <summary>
    /// 修改变包工具内的渠道配置
    /// </summary>
    /// <param name="packageName"></param>
    /// <param name="umentKey"></param>
    public void init_pkg_value(string packageName, string umentKey)
    {
        // The parameters shadow the same-named fields, so these calls use the arguments, not the
        // config copies.
        ReplaceValue(fpath, "Package_Name", "android:value=\"", "\"", packageName);
        ReplaceValue(fpath, "UMENG_APPKEY", "android:value=\"", "\"", umentKey);
        if (islandscape)
        {
            ReplaceValue(fpath, "android:screenOrientation", "\"", "\"", "landscape");

        }
        else
        {
            ReplaceValue(fpath, "android:screenOrientation", "\"", "\"", "portrait");
        }

    }
    /// <summary>
    /// 修改游戏名称，公司名称，产品的包名称
    /// </summary>
    /// <param name="gamename"></param>
    /// <param name="company"></param>
    /// <param name="pacakagename"></param>
    public void init_pkg_value1(string gamename, string company, string pacakagename)
    {
        ReplaceValue1(fpath1, "companyName", ": ", company);

        ReplaceValue1(fpath1, "productName", ": ", gamename);

        // The four leading spaces and the applicationIdentifier check in ReplaceValue1 limit this
        // to the Android entry of that map.
        ReplaceValue1(fpath1, "    Android:", ": ", pacakagename);

        // The version name and code are reset to 1.0 and 1 on every run.
        ReplaceValue1(fpath1, "bundleVersion", ": ", "1.0");

        ReplaceValue1(fpath1, "AndroidBundleVersionCode", ": ", "1");
    }



    public void ReplaceValue(string fpath, string bjStr, string bfStr, string afStr, string rpconent)
    {
        MonoBehaviour.print(rpconent);
        if (File.Exists(fpath))
        {
            string[] fline = File.ReadAllLines(fpath);
            for (int i = 0; i < fline.Length; i++)
            {
                if (fline[i].Contains(bjStr))
                {
                    fline[i] = replace(fline[i], bjStr, bfStr, afStr, rpconent);
                }
            }
            File.WriteAllLines(fpath, fline);
        }
    }

    public void ReplaceValue1(string fpath, string bjStr, string fgf, string rpconent)
    {
        MonoBehaviour.print(rpconent);
        string preline = "";
        if (File.Exists(fpath))
        {
            string[] fline = File.ReadAllLines(fpath);
            for (int i = 0; i < fline.Length; i++)
            {
                if (fline[i].Contains(bjStr))
                {
                    // Splits on fgf as a regex (": " has no special characters); sss[1] is the
                    // value, e.g. "  productName: Old" gives "Old", and Replace swaps every
                    // occurrence of it in the line.
                    string[] sss = Regex.Split(fline[i], fgf, RegexOptions.IgnoreCase);


                    if (sss.Length > 1)
                    {
                        // A key of exactly four spaces and Android changes only when the previous
                        // line holds applicationIdentifier; preline stores that previous line
                        // after its own edit.
                        if (sss[0].Equals("    Android") && preline.Contains("applicationIdentifier"))
                        {

                            fline[i] = fline[i].Replace(sss[1], rpconent);
                        }
                        else if (!sss[0].Equals("    Android"))
                        {

                            fline[i] = fline[i].Replace(sss[1], rpconent);
                        }
                    }
                }
                preline = fline[i];
            }
            File.WriteAllLines(fpath, fline);
        }
    }

    /// <summary>
    /// Keeps everything up to and including the first bfStr after bjStr, inserts rpconent, then
    /// keeps everything from the next afStr on. Example: key UMENG_APPKEY with bfStr
    /// android:value=" and afStr " turns android:value="old"/&gt; into android:value="new"/&gt;.
    /// The line must contain bfStr after bjStr and afStr after that, because the IndexOf results
    /// are used unchecked.
    /// </summary>
    public string replace(string totalStr, string bjStr, string bfStr, string afStr, string rpconent)
    {
        int bjStrIndex = totalStr.IndexOf(bjStr);
        string unrpStrOne = totalStr.Substring(0, bjStrIndex);
        string surplusStrOne = totalStr.Substring(bjStrIndex, totalStr.Length - bjStrIndex);

        int bfStrIndex = surplusStrOne.IndexOf(bfStr);
        string bfS = surplusStrOne.Substring(0, bfStrIndex + bfStr.Length);
        string surplusStrTwo = surplusStrOne.Substring(bfStrIndex + bfStr.Length, surplusStrOne.Length - (bfStrIndex + bfStr.Length));

        int afStrIndex = surplusStrTwo.IndexOf(afStr);
        string afS = surplusStrTwo.Substring(afStrIndex, surplusStrTwo.Length - afStrIndex);
        return unrpStrOne + bfS + rpconent + afS;
    }
}
