/*
 * Wakes the owl once the sun has been pulled down. On every release while the level is incomplete,
 * a sun local y below -5 gives the owl the awake sprite and reports success.
 */
using UnityEngine;

public class LevelScript_8 : MonoBehaviour
{
    public GameObject _theSun;
    public GameObject _owl;
    public Sprite _spriteWake;
    float _sizeSun;

    void Start()
    {
        _sizeSun = _theSun.GetComponent<SpriteRenderer>().bounds.size.x / 3f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (!GameControllers.Instance._checkComplete)
            {
                CheckComplete();
            }
        }
    }

    void CheckComplete()
    {
        if (_theSun.transform.localPosition.y < -5f)
        {
            _owl.GetComponent<SpriteRenderer>().sprite = _spriteWake;
            GameControllers.Instance.EffectCheck(true);          
        }
    }
}
