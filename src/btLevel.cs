/*
 * Drives one level-select button: SetInforbtLevel labels it and chooses its locked or unlocked
 * look, and a click on an unlocked button saves the chosen level, loads the GamePlay scene and
 * queues an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class btLevel : MonoBehaviour
{

    public Button btChoiceLevel;
    public Text txtnumLevel;
    public int Status;
    public GameObject imLock;
    public GameObject imUnlock;
    int numberLevel;


    public bool isUnlock = true;

    // Start is called before the first frame update
    void Start()
    {
        btChoiceLevel.onClick.AddListener(ClickLevel);
        
    }


    public void SetInforbtLevel(int _numberLevel,int _maxLevelWin)
    {
        numberLevel = _numberLevel;
        txtnumLevel.text = "" + (_numberLevel + 1);

        // Zero-based levels up to _maxLevelWin are open, and level 0 always is; e.g. _maxLevelWin
        // 2 opens levels 0 to 2, while level 3 is locked and labelled 4.
        if (_numberLevel <= _maxLevelWin || _numberLevel <= 0)
        {
            imLock.active = false;
            imUnlock.active = true;

            isUnlock = true;
        }
        else
        {
            imLock.active = true;
            imUnlock.active = false;
            
            isUnlock = false;
        }
      
    }
    

    void ClickLevel()
    {
        if (isUnlock)
        {
            PlayerPrefs.SetInt(KeySave.levelPlay, numberLevel);
            PlayerPrefs.Save();
            Application.LoadLevel("GamePlay");
            // The delayed interstitial runs on ADManager's persistent object, so the scene change
            // does not stop it.
            ADManager._instance.ShowInsertDelay(0.3f);
        }
        // The click sound plays for locked buttons too.
        SoundManager.Instance.PlayClick();
       
    }
    private void Update()
    {
        
    }

    public void CloseTipText()
    {
        MenuControl.Instance.tiptext.SetActive(false);
    }


}
