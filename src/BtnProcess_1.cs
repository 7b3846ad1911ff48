/*
 * Lets the player step a number up or down, clear it, and submit it against a set answer. Each
 * public handler plays the shared button animation first. It then delays the real work by 0.2
 * seconds with a coroutine or Invoke, so the animation shows before the value changes or the check
 * runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnProcess_1 : MonoBehaviour
{
    [Header("Answer")]
    public int _numAnswer;

    [Header("Group button 1")]
    public Text _txtShowNum;
    private int _num;
    IEnumerator Btn_NextAndPrevProcess(int num)
    {
        yield return new WaitForSeconds(0.2f);
        _num += num;
        // Keeps the shown value at zero or above; stepping by -3 from 1 gives -2, which is clamped
        // to 0.
        if (_num<0)
        {
            _num = 0;
        }
        _txtShowNum.text = _num.ToString();
    }
    public void Btn_NextAndPrev(int num)
    {
        GameControllers.Instance.ButtonAnim();
        StartCoroutine(Btn_NextAndPrevProcess(num));
    }
    void Btn_ClearProcess()
    {
        _num = 0;
        _txtShowNum.text = _num.ToString();

    }
    public void Btn_Clear()
    {
        GameControllers.Instance.ButtonAnim();
        Invoke("Btn_ClearProcess",0.2f);
    }
    void Btn_OkProcess()
    {
        if (_num == _numAnswer)
        {
            GameControllers.Instance.EffectCheck(true,Vector2.zero,true);
        }
        else
        {
            GameControllers.Instance.EffectCheck(false,Vector2.zero,true);
        }
    }
    public void Btn_Ok()
    {
        GameControllers.Instance.ButtonAnim();
        Invoke("Btn_OkProcess",0.2f);
    }

}
