/*
 * Holding on the object for one unbroken second reveals a button and clones the object in place.
 * Keeping the button selected then pulls the pair apart until success. This level uses
 * GameControllers._checkDone as its stop flag and sets it before reporting.
 */
using UnityEngine;

public class LevelScript_74 : MonoBehaviour
{
    bool _checkDone;
    public GameObject _objectDone, _buttonShow;
    GameObject _objectCopy;
    float _time;
    Vector2 _tempPos;

    // Update is called once per frame
    void Update()
    {
        if (!GameControllers.Instance._checkDone)
        {
            if (!_checkDone)
            {
                if (Input.GetMouseButton(0) && GameControllers.Instance._curentObject != null && GameControllers.Instance._curentObject.name.Equals(_objectDone.name))
                {
                    _time += Time.deltaTime;
                    if (_time >= 1f)
                    {
                        _checkDone = true;
                        _buttonShow.SetActive(true);
                        _tempPos = _objectDone.transform.position;
                        _objectCopy = Instantiate(_objectDone, _tempPos, _objectDone.transform.rotation);
                        _objectCopy.transform.SetParent(this.transform);
                    }

                }
                if (Input.GetMouseButtonUp(0))
                {
                    // Releasing resets the hold timer, so the second must be continuous.
                    _time = 0f;
                }
            }
            else
            {
                if (GameControllers.Instance._curentObject != null && GameControllers.Instance._curentObject.name.Equals(_buttonShow.name))
                {
                    // Each piece lerps by Time.deltaTime toward a point one unit to either side of
                    // the split spot, closing about 63% of its remaining gap per second. The 1.8
                    // gap, out of a possible 2, is therefore reached after roughly 2.3 seconds of
                    // selection.
                    _objectDone.transform.position = Vector2.Lerp(_objectDone.transform.position, new Vector2(_tempPos.x + 1, _tempPos.y), Time.deltaTime);
                    _objectCopy.transform.position = Vector2.Lerp(_objectCopy.transform.position, new Vector2(_tempPos.x - 1, _tempPos.y), Time.deltaTime);
                    if (Vector2.Distance(_objectCopy.transform.position, _objectDone.transform.position) >= 1.8f)
                    {
                        GameControllers.Instance._checkDone = true;
                        Done();
                    }
                }
            }
        }
    }

    void Done()
    {
        GameControllers.Instance.EffectCheck(true);
    }
}
