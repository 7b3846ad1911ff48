/*
 * Drives the level menu. On start it creates one button per level, scrolls the list toward the
 * highest level won so far, shows the stored hint-key count and connects every menu button.
 * Language and hint keys persist through PlayerPrefs under KeySave keys, music and sound go
 * through SoundManager, and a rewarded video from ADManager adds one key. Each setting choice also
 * moves a highlight image onto the chosen button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by whichever instance wakes last; nothing clears it.
    /// </summary>
    public static MenuControl Instance;
    public int MaxLevel;
    /// <summary>
    /// Highest level won, read from PlayerPrefs with 0 as default; it goes to every level button
    /// and sets the scroll position.
    /// </summary>
    int MaxLevelWin;
    public GameObject prefabLevel;
    public GameObject parentLevel;
    public Scrollbar scrollVertical;
    public Text txtKey;
    [Header("ADS")]
    public GameObject panelVideos;
    public Button btShowPanelADS;
    public Button btWatchVideos;
    public Button btClosePanelADS;
    [Header("Seting")]
    public Button btShowSetting;
    public GameObject panelSettings;
    public Button btOnMusic;
    public Button btOffMusic;
    public GameObject imChoiceMusic;
    public Button btOnSound;
    public Button btOffSound;
    public GameObject imChoiceSound;
    public Button btLanguage1;
    public Button btLanguage2;
    public GameObject imChoiceLanguage;
    public Button btCloseSetting;
    int idLanguage;
    public Text txtADS;
    public Text txtSound;
    public Text txtMusic;
    public Text txtLanguage;
    public GameObject tiptext;
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {

        AutoAddbtLevel();
        GetKeyHelp();
        panelVideos.SetActive(false);
        btShowPanelADS.onClick.AddListener(ShowPanelADS);
        btWatchVideos.onClick.AddListener(ShowADS);
        btClosePanelADS.onClick.AddListener(ClosePanelADS);

        btShowSetting.onClick.AddListener(ShowSetting);
        btCloseSetting.onClick.AddListener(CloseSetting);
        btOnMusic.onClick.AddListener(OnMusic);
        btOffMusic.onClick.AddListener(OffMusic);
        btOnSound.onClick.AddListener(OnSound);
        btOffSound.onClick.AddListener(OffSound);
        btLanguage1.onClick.AddListener(SelectLanguage1);
        btLanguage2.onClick.AddListener(SelectLanguage2);
        CheckLanguage();
    }
    void CheckLanguage()
    {
        // 0, which is also the default when nothing is saved, selects the first language, and any
        // other stored value selects the second; only these four labels and the highlight change
        // here.
        idLanguage = PlayerPrefs.GetInt(KeySave.KeyLanguage, 0);
        if (idLanguage == 0)
        {
            imChoiceLanguage.transform.position = btLanguage1.transform.position;
            txtADS.text = "观看视频以获得1把提示钥匙";
            txtSound.text = "音效";
            txtMusic.text = "音乐";
            txtLanguage.text = "Language";
        }
        else
        {
            imChoiceLanguage.transform.position = btLanguage2.transform.position;
            txtADS.text = "1 Anahtar almak için videoları izleyin";
            txtSound.text = "Ses";
            txtMusic.text = "Müzik";
            txtLanguage.text = "Dil";
        }
    }
    void ShowPanelADS()
    {

        panelVideos.SetActive(true);
        SoundManager.Instance.PlayClick();

    }
    void ClosePanelADS()
    {

        panelVideos.SetActive(false);
        SoundManager.Instance.PlayClick();
    }
    void ShowADS()
    {
        ADManager._instance.showVideo(() =>
        {
            // Runs only when the video callback fires. The count starts at 3 when nothing is
            // saved, so the first reward stores 4, and the label is read back with the same
            // default so that it matches.
            PlayerPrefs.SetInt(KeySave.KeyHelp, PlayerPrefs.GetInt(KeySave.KeyHelp, 3) + 1);
            txtKey.text = "" + PlayerPrefs.GetInt(KeySave.KeyHelp, 3);
        }, null);
        SoundManager.Instance.PlayClick();
    }
    void ShowSetting()
    {
        panelSettings.SetActive(true);
        SoundManager.Instance.PlayClick();
        ADManager._instance.ShowInsertDelay(0.3f);

    }
    void CloseSetting()
    {
        panelSettings.SetActive(false);
        SoundManager.Instance.PlayClick();
        ADManager._instance.ShowInsertDelay(0.3f);
    }
    void OnMusic()
    {
        SoundManager.Instance.ChangeIsMusic(true);
        imChoiceMusic.transform.position = btOnMusic.transform.position;
        SoundManager.Instance.PlayClick();
    }
    void OffMusic()
    {
        SoundManager.Instance.ChangeIsMusic(false);
        imChoiceMusic.transform.position = btOffMusic.transform.position;
        SoundManager.Instance.PlayClick();
    }
    void OnSound()
    {
        SoundManager.Instance.ChangeIsSound(true);
        imChoiceSound.transform.position = btOnSound.transform.position;
        SoundManager.Instance.PlayClick();
    }
    void OffSound()
    {
        SoundManager.Instance.ChangeIsSound(false);
        imChoiceSound.transform.position = btOffSound.transform.position;
        SoundManager.Instance.PlayClick();
    }
    void SelectLanguage1()
    {
        PlayerPrefs.SetInt(KeySave.KeyLanguage, 0);
        // Saved at once so the choice survives a restart, then the labels are rebuilt from the
        // stored value.
        PlayerPrefs.Save();
        SoundManager.Instance.PlayClick();
        CheckLanguage();
    }
    void SelectLanguage2()
    {
        PlayerPrefs.SetInt(KeySave.KeyLanguage, 1);
        PlayerPrefs.Save();
        SoundManager.Instance.PlayClick();
        CheckLanguage();
    }
    void AutoAddbtLevel()
    {
        MaxLevelWin = PlayerPrefs.GetInt(KeySave.levelWin, 0);
        for (int i = 0; i < MaxLevel; i++)
        {
            AddLevel(i);

            // scroll bar
            if (i == MaxLevel - 1)
            {
                // Aims the list about six levels before the highest one won, on the last pass once
                // every button exists. The cast makes the division floating point: MaxLevel 60 and
                // MaxLevelWin 18 give temp 0.2 and value 0.8. Under six wins temp is negative and
                // forced to 0, which gives value 1, the top of the list with the first levels.
                float temp = (float)(MaxLevelWin - 6) / MaxLevel;
                if (temp < 0 || temp > 1)
                {
                    temp = temp < 0 ? 0f : 1f;
                }
                float VL = 1 - temp;
                scrollVertical.value = VL;
                Debug.Log("LevelWin:" + MaxLevelWin + "maxlevel:" + MaxLevel + "temp:" + temp + " VL :" + VL);
            }
        }
    }
    void AddLevel(int _lv)
    {

        GameObject obj = Instantiate(prefabLevel, new Vector3(0, 0, 0), Quaternion.identity);
        // Assigning transform.parent keeps the world transform, so the local scale is set back to
        // 1 to undo any scaling from the parent.
        obj.transform.parent = parentLevel.transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        // Zero-based, so the first button is Level0.
        obj.name = "Level" + _lv;

        obj.GetComponent<btLevel>().SetInforbtLevel(_lv, MaxLevelWin);
    }
    public void GetKeyHelp()
    {
        // Same default of 3 as ShowADS, so a fresh install shows 3 keys.
        int temp = PlayerPrefs.GetInt(KeySave.KeyHelp, 3);
        txtKey.text = temp + "";
    }
}
