/*
 * Runs the tool components under the test host and checks their GUI labels, files on disk and
 * object state. The tools covered are the frame-time label, the screenshot timer, language
 * switching, text collection, Android manifest and project-settings rewriting, and timed hide and
 * destroy. File-writing tests run inside InFolder, so relative paths the tools use land in a fresh
 * directory that is removed afterwards.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolsTests : GameTest
{
    /// <summary>Runs act in a working folder of its own, inside a temporary root removed afterwards.</summary>
    static void InFolder(Action<string> act)
    {
        // A Guid in "N" format has 32 hex digits and no dashes, so repeated runs get distinct
        // roots.
        string cwd = Environment.CurrentDirectory, root = Path.Combine(Path.GetTempPath(), "tools-" + Guid.NewGuid().ToString("N"));
        string dir = Directory.CreateDirectory(Path.Combine(root, "work")).FullName;
        // The old directory is restored before deleting, so the root is no longer the process's
        // working directory when it is removed.
        try { Environment.CurrentDirectory = dir; act(dir); }
        finally { Environment.CurrentDirectory = cwd; Directory.Delete(root, true); }
    }

    [Fact]
    public void FpsLabelShowsSmoothedFrameTime()
    {
        new GameObject("Fps").AddComponent<FPSDisplay>();
        Host.Frame();
        // The first frame's label shows 1.7 ms, since 1000 / 600 ≈ 1.667.
        Assert.Equal(new[] { "1.7 ms (600 fps)" }, GUI.labels);
        Host.Run(3f, 0.02f);
        // After three seconds of 0.02 s frames, the smoothed value settles at 20.0 ms, which is
        // 1000 / 20 = 50 fps.
        Assert.Equal(new[] { "20.0 ms (50 fps)" }, GUI.labels);
    }

    [Fact]
    public void ScreenshotsEveryHalfSecondWhileSnapIsOn()
    {
        InFolder(dir =>
        {
            var cmh = new GameObject("Cmh").AddComponent<Cmh>();
            cmh.snap = true;
            // Eight 0.125 s frames with snap on give shots at frames 4 and 8, one every 0.5 s. No
            // shots follow once snap is off. Names are zero-padded to four digits.
            Host.Run(1f, 0.125f);
            cmh.snap = false;
            Host.Run(1f, 0.125f);
            Assert.Equal(new[] { "0004 shot.png", "0008 shot.png" }, Directory.GetFiles(cmh.folder).Select(Path.GetFileName).OrderBy(f => f));
        });
    }

    [Fact]
    public void ShownAndTranslatedBySavedLanguage()
    {
        var font = new Font();
        Sprite zh = Scenes.Blank(), tr = Scenes.Blank();
        // Covers all four pairs of saved language (0 or 1) and isChinese.
        foreach (int language in new[] { 0, 1 })
            foreach (bool isChinese in new[] { true, false })
            {
                PlayerPrefs.SetInt(KeySave.KeyLanguage, language);
                var manager = new GameObject("Language").AddComponent<LanguageManager>();
                manager.isChinese = isChinese;
                manager.font = font;
                GameObject[] shows = new[] { Chinese_show.showType.chinese_show, Chinese_show.showType.english_show }.Select(type =>
                {
                    GameObject go = Scenes.Ui("Show", null, 0, 0);
                    // The object is inactive while Chinese_show is added and given its type, then
                    // re-activated. This way the component's enable-time code already sees
                    // chinaShow.
                    go.SetActive(false);
                    go.AddComponent<Chinese_show>().chinaShow = type;
                    go.SetActive(true);
                    return go;
                }).ToArray();
                Text text = Scenes.Label("Title", null, 0, 0, "标题");
                Image image = Scenes.Ui("Image", null, 0, 0, typeof(Image)).GetComponent<Image>();
                RawImage raw = Scenes.Ui("Raw", null, 0, 0, typeof(RawImage)).GetComponent<RawImage>();
                image.sprite = zh;
                raw.texture = zh.texture;
                foreach (Graphic g in new Graphic[] { text, image, raw })
                {
                    var item = g.gameObject.AddComponent<ItemTransalte>();
                    item.transstr = "Başlık";
                    item.trancsprite = tr;
                }
                Host.Frame();
                // The chinese_show object is active only for language 0, and english_show only for
                // language 1.
                Assert.Equal(new[] { language == 0, language == 1 }, shows.Select(s => s.activeSelf));
                // Translation applies when the saved language and isChinese disagree. For example,
                // language 0 with isChinese false swaps in "Başlık", the manager's font and the tr
                // sprite. Otherwise the originals stay, with no font set.
                bool swap = (language == 0) != isChinese;
                Assert.Equal(swap ? "Başlık" : "标题", text.text);
                Assert.Same(swap ? font : null, text.font);
                Assert.Same(swap ? tr : zh, image.sprite);
                Assert.Same(swap ? tr.texture : zh.texture, raw.texture);
            }
    }

    [Fact]
    public void TreeTextsCollectedIntoLanguageConfig()
    {
        InFolder(dir =>
        {
            Directory.CreateDirectory("E:");
            new GameObject("Language").AddComponent<LanguageManager>().printTextArrr = true;
            GameObject root = Scenes.Ui("Root", null, 0, 0);
            foreach (string s in new[] { "Tools A", "Tools B", "Tools A", "12.5" })
                Scenes.Label("T", root.transform, 0, 0, s);
            Scenes.Label("Hidden", root.transform, 0, 0, "Tools C").gameObject.SetActive(false);
            // Calling partText twice over the same tree writes "Tools A" only once. "12.5" is
            // never written, while the inactive "Tools C" is.
            FileManager.partText(root);
            FileManager.partText(root);
            LanguageManager._instance.printTextArrr = false;
            // With printTextArrr off, later text such as "Tools D" is not written.
            Scenes.Label("T", root.transform, 0, 0, "Tools D");
            FileManager.partText(root);
            // Each collected text becomes one line in the form {"1.0","","text"}, read from the E:
            // folder inside the working directory.
            Assert.Equal(new[] { "Tools A", "Tools B", "Tools C" }.Select(s => "{\"1.0\",\"\",\"" + s + "\"},"),
                File.ReadAllLines(Path.Combine(dir, "E:", "languageconfig.txt")));
            FileManager.addRootText(root);
            // addRootText must not leave a languageconfig.txt at E:/ relative to the working
            // directory.
            Assert.False(File.Exists("E:/languageconfig.txt"));
        });
    }

    [Fact]
    public void ManifestAndProjectSettingsRewritten()
    {
        InFolder(dir =>
        {
            // Both paths are built with backslashes under the working directory.
            string manifest = dir + "\\Assets\\Plugins\\Android\\AndroidManifest.xml", settings = dir + "\\ProjectSettings\\ProjectSettings.asset";
            File.WriteAllLines(manifest, new[] {
                "<activity android:name=\"Main\" android:screenOrientation=\"landscape\">",
                "<meta-data android:name=\"Package_Name\" android:value=\"com.old\"/>",
                "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"oldkey\"/>" });
            File.WriteAllLines(settings, new[] { "  companyName: Old Co", "  productName: Old", "  bundleVersion: 0.9",
                "  applicationIdentifier:", "    Android: com.old", "  AndroidBundleVersionCode: 7",
                "  scriptingBackend:", "    Android: 1" });
            AndroidMainfestScript tool = AndroidMainfestScript.getInstance();
            // Replaces the package name and UMENG_APPKEY values, and switches the activity's
            // orientation from landscape to portrait.
            tool.init_pkg_value("com.new", "newkey");
            // Rewrites company, product and Android identifier, and sets bundleVersion to 1.0 and
            // the version code to 1. The scriptingBackend lines stay untouched.
            tool.init_pkg_value1("New", "New Co", "com.new");
            Assert.Equal(new[] {
                "<activity android:name=\"Main\" android:screenOrientation=\"portrait\">",
                "<meta-data android:name=\"Package_Name\" android:value=\"com.new\"/>",
                "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"newkey\"/>" }, File.ReadAllLines(manifest));
            Assert.Equal(new[] { "  companyName: New Co", "  productName: New", "  bundleVersion: 1.0",
                "  applicationIdentifier:", "    Android: com.new", "  AndroidBundleVersionCode: 1",
                "  scriptingBackend:", "    Android: 1" }, File.ReadAllLines(settings));
        });
    }

    [Fact]
    public void LoadingHiddenAndObjectDestroyedInTime()
    {
        GameObject loading = new GameObject("Loading", typeof(loadingEnable));
        GameObject effect = new GameObject("Effect", typeof(AutoDestroy));
        effect.GetComponent<AutoDestroy>().time = 0.5f;
        // With time 0.5, the effect still exists at 0.45 s and is destroyed by 0.55 s.
        Host.Run(0.45f);
        Assert.True(effect);
        Host.Run(0.1f);
        Assert.False(effect);
        // The loading object is still shown at 1.95 s in total and hidden by 2.05 s.
        Host.Run(1.4f);
        Assert.True(loading.activeSelf);
        Host.Run(0.1f);
        Assert.False(loading.activeSelf);
    }
}
