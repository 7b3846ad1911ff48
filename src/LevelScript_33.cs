/*
 * Runs a sun, clouds, ice and car level. On a release while an object is held, the ice starts
 * melting once every cloud is more than 1 unit from the sun, and the car starts driving if it was
 * the held object. If the car comes within 1 unit of the still-active ice, EffectCheck gets false
 * and InitLevel restores the start half a second later; reaching x = 2 calls EffectCheck with
 * true.
 */
using UnityEngine;

public class LevelScript_33 : MonoBehaviour
{
    public GameObject _theSun;
    public GameObject[] _arrCloud;
    bool _checkDone, _canMove;
    public GameObject _ice, _Car;
    Vector2 _tempPosCar;
    Vector2[] _arrPosCloud;
    float _alpha;
    SpriteRenderer _iceSpriteRenderer;
    void Start()
    {
        // The start positions of the car and clouds are saved before InitLevel so that every reset
        // can restore them.
        _tempPosCar = _Car.transform.position;
        _arrPosCloud = new Vector2[_arrCloud.Length];
        for (int i = 0; i < _arrCloud.Length; i++)
        {
            _arrPosCloud[i] = _arrCloud[i].transform.position;
        }
        InitLevel();
    }

    void Update()
    {
        if(!GameControllers.Instance._checkComplete)
        {
            if(Input.GetMouseButtonUp(0))
            {
                if(GameControllers.Instance._curentObject != null)
                {
                    if(!_checkDone)
                    {
                        int _count = 0;
                        for (int i = 0; i < _arrCloud.Length; i++)
                        {
                            if(Vector2.Distance(_theSun.transform.position, _arrCloud[i].transform.position) > 1.0f)
                            {
                                _count++;
                            }
                        }
                        // With an empty _arrCloud both sides are 0, so the first qualifying
                        // release starts the melt.
                        if(_count == _arrCloud.Length)
                        {
                            _checkDone = true;
                        }
                    }
                    if(GameControllers.Instance._curentObject ==_Car)
                    {
                        _canMove = true;
                    }
                }
            }
            if(_checkDone)
            {
                MeltingIce();
            }
            if(_canMove)
            {
                CarMove();
            }
        }
    }

    void CarMove()
    {
        // This branch does not return, so the car still moves on this frame; _canMove being false
        // stops it from the next frame.
        if(_ice.activeSelf 
        && Vector2.Distance(_ice.transform.position, _Car.transform.position) <= 1f)
        {
            _canMove = false;
            GameControllers.Instance.EffectCheck(false, Vector2.zero, true);
            UiControllers.Instance.CanDrag_TxtQuestion(false);
            // Invoked by name, so InitLevel must keep its name.
            Invoke("InitLevel", 0.5f);
        }
        if(_Car.transform.position.x < 2)
        {
            _Car.transform.Translate(Vector2.right * Time.deltaTime);
        }
        else
        {
            _canMove = false;
            GameControllers.Instance.EffectCheck(true, Vector2.zero, true);
        }
    }

    void InitLevel()
    {
        _checkDone = false;
        _canMove = false;
        _Car.transform.position = _tempPosCar;
        for (int i = 0; i < _arrCloud.Length; i++)
        {
            _arrCloud[i].transform.position = _arrPosCloud[i];
        }
        UiControllers.Instance.CanDrag_TxtQuestion(true);
        // The renderer is fetched here, so MeltingIce relies on InitLevel having run, which Start
        // ensures.
        _iceSpriteRenderer = _ice.GetComponent<SpriteRenderer>();
        _iceSpriteRenderer.color = new Color(_iceSpriteRenderer.color.r, _iceSpriteRenderer.color.g,
                                            _iceSpriteRenderer.color.b, 1f);
        _ice.SetActive(true);
    }

    void MeltingIce()
    {
        if(_ice.activeSelf)
        {
            if(_iceSpriteRenderer.color.a > 0)
            {
                _alpha = _iceSpriteRenderer.color.a;
                // Alpha drops by 1 per second, so fully opaque ice melts in about one second.
                _alpha -= Time.deltaTime;
                _iceSpriteRenderer.color = new Color(_iceSpriteRenderer.color.r, _iceSpriteRenderer.color.g,
                                                    _iceSpriteRenderer.color.b, _alpha);
            }
            else
            {
                // Hiding the ice is what lets the car pass, since CarMove's stop check needs _ice
                // to be active.
                _ice.SetActive(false);
                _iceSpriteRenderer.color = new Color(_iceSpriteRenderer.color.r, _iceSpriteRenderer.color.g,
                                                    _iceSpriteRenderer.color.b, 1f);
            }
        }
    }
}
