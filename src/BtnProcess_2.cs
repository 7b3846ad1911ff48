/*
 * Checks typed text against a set answer after a short delay and reports right or wrong through
 * the shared check effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnProcess_2 : MonoBehaviour
{
    [Header("Answer")]
    public string _strAnswer;

	[Header("Group button 2")]

	public InputField _editText;
	private string _strTextInput;

    public float _timeShowEffectCheck = 0.2f;

	void Btn_OkProcess()
	{
		_strTextInput = _editText.text;
		// Input passes if it equals the answer exactly or its lowercase form, so answer "Paris"
		// accepts "Paris" and "paris" but not "PARIS".
		if (_strTextInput.Equals(_strAnswer.ToLower()) || _strTextInput.Equals(_strAnswer))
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
        Invoke("Btn_OkProcess",_timeShowEffectCheck);
	}

}
