/*
 * Builds a number from digit buttons, clears it, and checks it against a set answer, showing an
 * answer object in place of the question on a match.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BtnProcess_3 : MonoBehaviour
{
    [Header("Answer")]
    public int _numAnswer;

    [Header("Group button 3")]
    public Text _txtShowNum; 
    private int _num;
    public GameObject _question;
    public GameObject _answer;
    void Btn_NumProcess()
	{
		// Reads the digit from the name of the button just clicked, so each digit button's name
		// must parse as an integer.
		_num = int.Parse(EventSystem.current.currentSelectedGameObject.name);
		string s = _txtShowNum.text + _num;
		// Appending and re-parsing drops a leading zero: "0" plus 7 gives "07", which is shown as
		// "7".
		if (int.TryParse(s, out int n)) _txtShowNum.text = n.ToString();
	}
	public void Btn_Number()
	{
        GameControllers.Instance.ButtonAnim();
		Invoke("Btn_NumProcess", 0.1f);
	}
	void Btn_ClearProcess()
	{
		_num = 0;
		_txtShowNum.text = "0";
	}
	public void Btn_Clear()
	{
        GameControllers.Instance.ButtonAnim();
		Invoke("Btn_ClearProcess", 0.2f);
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
            // A wrong entry resets the display to 0 right after the failure effect.
            Btn_ClearProcess();
		}
	}
	public void Btn_Ok()
	{
        GameControllers.Instance.ButtonAnim();
        // Parses the shown text at once, so the question and answer objects switch before the
        // delayed check runs.
        _num = int.Parse(_txtShowNum.text);
		if(_num == _numAnswer)
		{
			if(_question != null)
			{
				_question.SetActive(false);
			}
			if(_answer != null)
			{
				_answer.SetActive(true);
			}
		}
		Invoke("Btn_OkProcess", 0.2f);
	}

}
