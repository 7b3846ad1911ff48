/*
 * On every mouse release, compares the text in BtnProcess_2's _editText with its _strAnswer and,
 * on an exact match, swaps the question's sprite to _spriteDone.
 */
using UnityEngine;

public class LevelScript_25 : MonoBehaviour
{
    public Sprite _spriteDone;
    public GameObject _Question, GroupButton;
    BtnProcess_2 btnProcess_2;
    void Start()
    {
        btnProcess_2 = GroupButton.GetComponent<BtnProcess_2>();
    }

    void Update()
    {
        if(Input.GetMouseButtonUp(0))
        {
            if(btnProcess_2._editText.text.Equals(btnProcess_2._strAnswer))
            {
                _Question.GetComponent<SpriteRenderer>().sprite = _spriteDone;
            }
        }
    }
}
