/*
 * Feeds objects into a box: on each release with nothing being absorbed, an active child of
 * _listAnswer or the question text within 1 unit of the box is picked, then spun and shrunk until
 * hidden. The level ends through EffectCheck once more objects have vanished than _listAnswer has
 * children, which takes every child plus the question text.
 */
using UnityEngine;

public class LevelScript_37 : RandomAnswers
{
    public GameObject _theBox;
    GameObject _objectSelected;
    int _count;
    void Start()
    {
        UiControllers.Instance.CanDrag_TxtQuestion(true);
        _count = 0;
    }

    void Update()
    {
        if(!GameControllers.Instance._checkComplete)
        {
            if(Input.GetMouseButtonUp(0))
            {
                if(_objectSelected == null || !_objectSelected.activeSelf)
                {
                    for (int i = 0; i < _listAnswer.transform.childCount; i++)
                    {
                        if(_listAnswer.transform.GetChild(i).gameObject.activeSelf 
                        && Vector2.Distance( _theBox.transform.position, _listAnswer.transform.GetChild(i).transform.position) < 1f)
                        {
                            _objectSelected = _listAnswer.transform.GetChild(i).gameObject;
                        }
                    }
                    // Checked after the children, so the question text wins over any child near
                    // the box; among children, the last one in order wins.
                    if( UiControllers.Instance.txt_Question.gameObject.activeSelf && Vector2.Distance( _theBox.transform.position,
                                Camera.main.ScreenToWorldPoint(UiControllers.Instance.txt_Question.transform.position)) < 1f)
                    {
                        _objectSelected = UiControllers.Instance.txt_Question.gameObject;
                    }
                }
            }
            ObjectToBox(_objectSelected);
        }
    }

    void ObjectToBox(GameObject _object)
    {
        if(_object != null && _object.activeSelf)
        {
            // Rotation is 10 degrees per frame, while shrinking is 1 scale unit per second, so an
            // object at scale 1 disappears after about 0.8 s.
            _object.transform.localEulerAngles += Vector3.forward * 10;
            if(_object.transform.localScale.x > 0.2f)
            {
                _object.transform.localScale = new Vector2(_object.transform.localScale.x - Time.deltaTime,
                    _object.transform.localScale.y - Time.deltaTime);
            }
            else
            {
                _object.SetActive(false);
                _count++;
                if(_count > _listAnswer.transform.childCount)
                {
                    GameControllers.Instance.EffectCheck(true, Vector2.zero, true);
                }
            }
        }
    }
}
