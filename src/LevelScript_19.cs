/*
 * Runs a race in which the monkey and pony walk right on their own once started, while the bunny
 * moves only on button presses; the first past x = 1.5 decides the result. A finger held on the
 * monkey or pony freezes it until that finger lifts. If the monkey or pony wins, EffectCheck is
 * called with false and the race restarts through Init one second later; if the bunny wins, it is
 * called with true.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScript_19 : MonoBehaviour
{
    public GameObject _Monkey;
    public GameObject _Pony;
    public GameObject _Bunny;
    public Text _txtShowButton; 
    Vector2[] _tempPos; 
    bool _isStarted, _canMoveMonkey, _canMovePony, _canClick;
    int idMonkey, idPony;
   
    void Start()
    {
        _tempPos = new Vector2[3];
        _tempPos[0] = _Monkey.transform.position;
        _tempPos[1] = _Pony.transform.position;
        _tempPos[2] = _Bunny.transform.position;
        Init();
    }

    void Update()
    {
        if (!GameControllers.Instance._checkComplete && _isStarted)
        {
            if(_canMoveMonkey)
            {
                _Monkey.transform.Translate(Vector2.right * Time.deltaTime * 1f);
            }
            if(_canMovePony)
            {
                _Pony.transform.Translate(Vector2.right * Time.deltaTime * 1.5f);
            }

            if(Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch _tempTouch = Input.touches[i];
                    Vector2 _tempVec = Camera.main.ScreenToWorldPoint(_tempTouch.position);
                    if(_tempTouch.phase == TouchPhase.Began)
                    {
                        // A touch that begins within 0.5 world units of a runner stops it and
                        // records that finger, so only the same finger's release frees it again.
                        if(Vector2.Distance(_Monkey.transform.position, _tempVec) < 0.5f)
                        {
                            idMonkey = _tempTouch.fingerId;
                            _canMoveMonkey = false;
                        }
                        if (Vector2.Distance(_Pony.transform.position, _tempVec) < 0.5f)
                        {
                            idPony = _tempTouch.fingerId;
                            _canMovePony = false;
                        }
                    }
                }
                if(!_canMoveMonkey && System.Array.Find(Input.touches, t => t.fingerId == idMonkey).phase == TouchPhase.Ended)
                {
                    _canMoveMonkey = true;
                }
                if (!_canMovePony && System.Array.Find(Input.touches, t => t.fingerId == idPony).phase == TouchPhase.Ended)
                {
                    _canMovePony = true;
                }
            }
            // The monkey and pony are checked first, so if one of them and the bunny cross in the
            // same frame, the bunny's result is not reported.
            if(_Monkey.transform.position.x > 1.5f || _Pony.transform.position.x > 1.5f)
            {
                _canClick = false;
                _isStarted = false;
                GameControllers.Instance.EffectCheck(false, Vector2.zero, true);
                // Init is invoked by name, so renaming it breaks the restart; until it runs,
                // _isStarted and _canClick are false, so Update and the button do nothing.
                Invoke("Init", 1f);
            }
            else if(_Bunny.transform.position.x > 1.5f)
            {
                GameControllers.Instance.EffectCheck(true, Vector2.zero, true);
            }
        }
    }
    public void ClickButton()
    {
        if(_canClick)
        {
            if(!_isStarted)
            {
                _isStarted = true;
                _txtShowButton.text = "Go";
            }
            else
            {
                // Each press moves the bunny 0.2 units: starting from x = −3, it needs 23 presses
                // to pass 1.5, a distance the pony covers in 3 s.
                _Bunny.transform.position = new Vector2(_Bunny.transform.position.x + 0.2f, _Bunny.transform.position.y);
            }
        }
    }
    void Init()
    {
        _canClick = true;
        _isStarted = false;
        _txtShowButton.text = "Start";
        _canMoveMonkey = true;
        _canMovePony = true;
        _Monkey.transform.position = _tempPos[0];
        _Pony.transform.position = _tempPos[1];
        _Bunny.transform.position = _tempPos[2];
    }
}
