/*
 * Shows answer options on text labels and checks the picked one against the correct string. The
 * feedback effect is placed at the picked label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnProcess_4 : MonoBehaviour
{
    [Header("Answer Done")]
    public string _strAnswer;

    [Header("Answer Random")]
    public string[] _answer;


    [Header("Group Text Show Answer")]
    public Text[] _txtShow;

	void Start()
	{
		// Label i shows _answer[i], so _answer needs at least as many entries as _txtShow.
		for (int i = 0; i < _txtShow.Length; i++)
		{
			_txtShow[i].text = _answer[i];
		}
	}

	IEnumerator Btn_Process(int _idButton)
	{
		yield return new WaitForSeconds(0.2f);
		// _idButton indexes both _answer and _txtShow, so each option and its label must share an
		// index.
		if (_answer[_idButton].Equals(_strAnswer))
		{
            GameControllers.Instance.EffectCheck(true, _txtShow[_idButton].transform.position, false);
		}
		else
		{
            GameControllers.Instance.EffectCheck(false, _txtShow[_idButton].transform.position, false);
		}
	}
	public void Btn_Ok(int _idButton)
	{
        GameControllers.Instance.ButtonAnim();
        StartCoroutine(Btn_Process(_idButton));
	}

}
