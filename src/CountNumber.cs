/*
 * Runs a tap-to-count level in one of two modes. In the first, listed objects must be tapped in a
 * set order. In the second, each target is tapped a set number of times and then an OK object is
 * pressed. On every mouse release during play, GameControllers.Instance._curentObject is matched
 * by name against the children of _listAnswer. Each counted tap shows the next UiControllers
 * counter text at that object. A failure restarts the level half a second later.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CountNumber : RandomAnswers {

    /// <summary>
    /// Caps the counted taps per attempt; each tap's count indexes the counter texts and, in
    /// ordered mode, _arrObjectDone.
    /// </summary>
    public int _maxCount = 6;
    public bool _isClickInTheOrder;
    [Header("Don't Click In The Order")]
    public int[] _arrValueObjectDone;
    public GameObject[] _arrObjectDone;
    public GameObject Btn_Ok;

    private int _count;
    bool _checkDone;
    /// <summary>
    /// Copy of the starting counts, used to restore _arrValueObjectDone on restart.
    /// </summary>
    private int[] _arrTemp;

    void Start()
    {
        // _arrTemp is still null here, so this first restart skips restoring counts.
        RestartLevel();
        _count = 0;
        _checkDone = true;
        if (!_isClickInTheOrder)
        {
            _arrTemp = new int[_arrValueObjectDone.Length];
            for (int i = 0; i < _arrTemp.Length; i++)
            {
                _arrTemp[i] = _arrValueObjectDone[i];
            }
        }
    }
    void Update()
    {
        // Taps are ignored once the level is marked complete.
        if (!GameControllers.Instance._checkComplete)
        {
            if (_isClickInTheOrder)
            {
                Process_ClickIntheOder();
            }
            else
            {
                Process_ClickTovalue();
            }
        }
      
    }

    void Process_ClickIntheOder()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (GameControllers.Instance._curentObject != null)
            {
                if (_count < _maxCount)
                {
                    for (int i = 0; i < _listAnswer.transform.childCount; i++)
                    {
                        // If two children share the tapped name, a single tap is counted twice.
                        if (_listAnswer.transform.GetChild(i).name.Equals(GameControllers.Instance._curentObject.name))
                        {
                            UiControllers.Instance._arrTextShowCountNum[_count].gameObject.SetActive(true);
                            UiControllers.Instance._arrTextShowCountNum[_count].transform.position = Camera.main.WorldToScreenPoint(GameControllers.Instance._curentObject.transform.position);
                            // One tap out of order spoils the attempt, but counting goes on up to
                            // the limit.
                            if (!_arrObjectDone[_count].name.Equals(GameControllers.Instance._curentObject.name))
                            {
                                    _checkDone = false;
                                
                            }
                            _count++;
                        }

                    }
                }
                // With no mistakes, success fires at _maxCount - 1 taps; with _maxCount 6 the
                // fifth correct tap wins. A spoiled attempt fails only at exactly 6.
                if (_count >= _maxCount - 1)
                {
                    if (_checkDone)
                    {
                        // Clearing the flag stops the success branch from firing again on later
                        // releases.
                        _checkDone = false;
                        GameControllers.Instance.EffectCheck(true,Vector2.zero,true);
                    }
                    else if (_count == _maxCount)
                    {
                        GameControllers.Instance.EffectCheck(false,Vector2.zero,true);
                        CancelInvoke("RestartLevel");
                        Invoke("RestartLevel", 0.5f);
                    }
                }
            }
        }
    }

    void Process_ClickTovalue()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (GameControllers.Instance._curentObject != null)
            {
                if (_count < _maxCount)
                {
                    for (int i = 0; i < _listAnswer.transform.childCount; i++)
                    {
                        if (_listAnswer.transform.GetChild(i).name.Equals(GameControllers.Instance._curentObject.name))
                        {
                            UiControllers.Instance._arrTextShowCountNum[_count].gameObject.SetActive(true);
                            UiControllers.Instance._arrTextShowCountNum[_count].transform.position = Camera.main.WorldToScreenPoint(GameControllers.Instance._curentObject.transform.position);
                            for (int j = 0; j < _arrObjectDone.Length; j++)
                            {
                                if (_arrObjectDone[j].name.Equals(GameControllers.Instance._curentObject.name))
                                {
                                    // Counts may go below zero from extra taps, and ClickOk treats
                                    // those as done.
                                    _arrValueObjectDone[j] -= 1;
                                }
                            }
                            _count++;
                        }

                    }
                }
                // The OK object is recognised only by name, so it must share its name with Btn_Ok.
                if(GameControllers.Instance._curentObject.name.Equals(Btn_Ok.name))
                {
                    ClickOk();
                }
            }
        }
    }

    public void ClickOk()
    {
        // Any target with taps still left fails the attempt. For example, counts {2,0} become
        // {1,0} after one tap on the first target, and that fails.
        for (int i = 0; i < _arrValueObjectDone.Length; i++)
        {
            if (_arrValueObjectDone[i] > 0)
            {
                _checkDone = false;
            }
        }
        if (_checkDone)
        {
            GameControllers.Instance.EffectCheck(true,Vector2.zero,true);
        }
        else
        {
            GameControllers.Instance.EffectCheck(false,Vector2.zero,true);
            // Cancelling first keeps repeated failures from queuing several restarts.
            CancelInvoke("RestartLevel");
            Invoke("RestartLevel", 0.5f);
        }
    }
    void RestartLevel()
    {
        InIt();
        UiControllers.Instance.HideTextShowCountNum();
        _count = 0;
        _checkDone = true;
        if (!_isClickInTheOrder && _arrTemp != null)
        {
            // Puts back the required counts copied in Start, undoing the decrements from the
            // failed attempt.
            for (int i = 0; i < _arrValueObjectDone.Length; i++)
            {
                _arrValueObjectDone[i] = _arrTemp[i];
            }
        }
    }
}
