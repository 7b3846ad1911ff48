/*
 * Switches between the gameplay, tips and level-complete panels, fills their texts from the
 * current GameControllers level through FileControl, and controls whether the question text
 * accepts input. Each panel method activates one panel and deactivates the other two; _panelBuzu
 * is not touched here.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiControllers : MonoBehaviour
{
    public GameObject _panelGamePlay;
    public GameObject _panelTips;
    public GameObject _panelCompleteLv;
    public GameObject _panelBuzu;

    public Text txt_Level;
    public Text txt_Question;
    public Text txt_Tips;

    public Text[] _arrTextShowCountNum;

    public static UiControllers Instance
    {
        set; get;
    }

    private void Awake()
    {
        // The first instance registers itself; later ones stay alive but cannot be reached through
        // Instance.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void UI_OnGamePlay()
    {
        _panelGamePlay.SetActive(true);
        _panelTips.SetActive(false);
        _panelCompleteLv.SetActive(false);
        // _level is zero-based, so level 0 shows Lv:1 and its question is looked up with 1.
        txt_Level.text = "Lv:" + (GameControllers.Instance._level + 1);


        txt_Question.text = FileControl.Instance.GetQuestion(GameControllers.Instance._level + 1);

        HideTextShowCountNum();
    }

    // 显示提示
    public void UI_OnShowTips()
    {
        _panelTips.SetActive(true);
        _panelGamePlay.SetActive(false);
        _panelCompleteLv.SetActive(false);
        txt_Tips.text = FileControl.Instance.GetTips(GameControllers.Instance._level + 1);
    }

    // 通关
    public void UI_OnCompleteLv()
    {
        _panelCompleteLv.SetActive(true);
        _panelGamePlay.SetActive(false);
        _panelTips.SetActive(false);
        CanDrag_TxtQuestion(false);
        // Requests an interstitial 0.3 real seconds later, subject to ADManager's gating and
        // cooldown.
        ADManager._instance.ShowInsertDelay(0.3f);
    }

    /// <summary>
    /// Disabling also restores the question text to unit scale, zero rotation and active, undoing
    /// any scale, rotation or hiding applied to it.
    /// </summary>
    public void CanDrag_TxtQuestion(bool can)
    {
        if (can) { txt_Question.raycastTarget = true; }
        else
        {
            txt_Question.raycastTarget = false;
            txt_Question.rectTransform.localScale = Vector3.one;
            txt_Question.rectTransform.localEulerAngles = Vector3.zero;
            txt_Question.gameObject.SetActive(true);
        }

    }


    /// <summary>
    /// Needs a QuestionManagers component on txt_Question; its flag and the raycast target are
    /// always set together.
    /// </summary>
    public void CheckClickUiRight(bool bo)
    {
        if (bo)
        {
            txt_Question.raycastTarget = true;
            txt_Question.GetComponent<QuestionManagers>()._isRight = true;
        }
        else
        {
            txt_Question.raycastTarget = false;
            txt_Question.GetComponent<QuestionManagers>()._isRight = false;
        }

    }

    /// <summary>
    /// Deactivates every count label; each array entry must be assigned.
    /// </summary>
    public void HideTextShowCountNum()
    {
        for(int i =0;i< _arrTextShowCountNum.Length; i++)
        {
            if (_arrTextShowCountNum[i].gameObject.activeSelf)
            {
                _arrTextShowCountNum[i].gameObject.SetActive(false);
            }
            
        }
    }
}
