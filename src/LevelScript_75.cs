/*
 * A button starts and stops a marker that hops between the _arrBulb positions, and stopping it on
 * the right hop wins. FlickerBulb moves the marker each time its timer empties. The stop check
 * reads the index that FlickerBulb leaves in _count after each hop.
 */
using UnityEngine;

public class LevelScript_75 : MonoBehaviour
{
    bool _checkDone;
    public GameObject[] _arrBulb;
    public GameObject _bulbDone;
    public GameObject _buttonStart;
    int _count;
    float _time;
    bool _start;

    void Start()
    {
        _count = 0;
        _start = false;
        _bulbDone.SetActive(false);
    }

    void Update()
    {
        if (!GameControllers.Instance._checkDone)
        {
            if (_start)
            {
                if (!_bulbDone.activeSelf)
                {
                    _bulbDone.SetActive(true);
                }
                FlickerBulb();
            }

            if (Input.GetMouseButtonDown(0) && GameControllers.Instance._curentObject != null && GameControllers.Instance._curentObject.name.Equals(_buttonStart.name))
            {                
                _start = !_start;
                if (!_start && _count == 3)
                {
                    Done();
                }
            }
        }
    }

    void Done()
    {        
        GameControllers.Instance._checkDone = true;
        GameControllers.Instance.EffectCheck(true);
    }

    void FlickerBulb()
    {
        if (_time <= 0f)
        {
            // _count is 2 just before the hop onto bulb 2, so that bulb is held for only 0.1 s
            // instead of 0.5. With more than three bulbs, _count then reads 3, the only value that
            // wins when the button stops the marker.
            if(_count==2)
            {
                _time = 0.1f;
            }
            else
            {
                _time = 0.5f;
            }

            _bulbDone.transform.position = _arrBulb[_count].transform.position;
            _count = (_count + 1) % _arrBulb.Length;
        }
        else
        {
            _time -= Time.deltaTime;
        }
    }
}
