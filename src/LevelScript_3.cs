/*
 * Merges objects from _listobject by drag and drop. While an object is held, its sortingOrder is
 * raised by 5; on release, the object selected then merges with the first other child within 1.5
 * units, and the larger absorbs the smaller and grows toward a new scale. When only one child
 * remains, pressing it marks its AnswerManagers right.
 */
using UnityEngine;

public class LevelScript_3 : MonoBehaviour
{
    GameObject _currentObject;
    public GameObject _listobject;
    bool _isup;
    float _valueScale;
    void Update()
    {
        if(!GameControllers.Instance._checkComplete)
        {
            if (Input.GetMouseButtonDown(0))
            {
                _isup = false;
                _currentObject = GameControllers.Instance.ChooseObject();
                if (_currentObject != null)
                {
                    if (_listobject.transform.childCount == 1)
                    {
                        _currentObject.GetComponent<AnswerManagers>()._isRight = true;
                    }
                    else
                    {
                        SpriteRenderer _spr = _currentObject.GetComponent<SpriteRenderer>();
                        _spr.sortingOrder += 5;
                    }
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                // The press-time object's sorting order is restored before _currentObject is
                // replaced by the release-time choice; otherwise the −5 could land on a different
                // object.
                if(_currentObject != null && _listobject.transform.childCount > 1)
                {
                    SpriteRenderer _spr = _currentObject.GetComponent<SpriteRenderer>();
                    _spr.sortingOrder -= 5;
                }
                _currentObject = GameControllers.Instance.ChooseObject();
                _isup = true;
                if (_currentObject != null && _listobject.transform.childCount > 1)
                {
                    // Stops at the first merge; a check with no merge sets _valueScale to 0, which
                    // makes the growth condition below false.
                    for (int i = 0; i < _listobject.transform.childCount; i++)
                    {
                        UpdateScale(_currentObject, _listobject.transform.GetChild(i).gameObject, 1.5f);
                        if (_valueScale != 0)
                        {
                            break;
                        }
                    }
                }
            }
            if (_currentObject != null && _isup && _currentObject.transform.localScale.x < _valueScale)
            {
                // Each frame closes 10% of the remaining gap while scale x stays below
                // _valueScale.
                _currentObject.transform.localScale = Vector2.Lerp(_currentObject.transform.localScale, new Vector2(_valueScale, _valueScale), 0.1f);
            }
        }
    }

    public void UpdateScale(GameObject _objectSelected, GameObject _object_Target, float _minDistance)
    {
        if (Vector2.Distance(_objectSelected.transform.position,
        _object_Target.transform.position) <= _minDistance && _objectSelected != _object_Target)
        {
            if (_object_Target.transform.localScale.x >= _objectSelected.transform.localScale.x)
            {
                // The larger object (or the target when sizes are equal) survives and grows by a
                // third of the other's scale: a target of 1.0 and a selected object of 0.6 give
                // 1.2.
                _valueScale = _object_Target.transform.localScale.x + _objectSelected.transform.localScale.x / 3;
                Destroy(_objectSelected);
                _currentObject = _object_Target;
            }
            else
            {
                _valueScale = _objectSelected.transform.localScale.x + _object_Target.transform.localScale.x / 3;
                Destroy(_object_Target);
                _currentObject = _objectSelected;
            }
        }
        else
        {
            _valueScale = 0;
        }
    }
}
