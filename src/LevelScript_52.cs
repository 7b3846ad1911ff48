/*
 * Fades a sprite out while the player keeps dragging over it and reports success once it is nearly
 * invisible. Start caches the sprite's starting alpha. Update drains a 0.5 second timer while the
 * button is held on that object with drag speed above 0.1, and each time the timer empties, alpha
 * drops by 0.2.
 */
using UnityEngine;

public class LevelScript_52 : MonoBehaviour
{
    bool _checkDone;
    public GameObject _objectCanCleanUp;
    SpriteRenderer _spriteRenderer;
    float _valueA;
    float _timeCount;

    void Start()
    {
        _spriteRenderer = _objectCanCleanUp.GetComponent<SpriteRenderer>();
        _valueA = _spriteRenderer.color.a;
        _timeCount = 0.5f;
    }

    void Update()
    {
        if (!GameControllers.Instance._checkComplete && !_checkDone)
        {
            if (GameControllers.Instance._curentObject != null && GameControllers.Instance._curentObject.name.Equals(_objectCanCleanUp.name))
            {
                if (Input.GetMouseButton(0) && GameControllers.Instance.GetSpeedMouseDrag() > 0.1f)
                {
                    _timeCount -= Time.deltaTime;
                }
                if (_timeCount <= 0)
                {
                    _timeCount = 0.5f;
                    _valueA -= 0.2f;
                    _spriteRenderer.color = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, _valueA);
                }
            }

            // This test sits outside the current-object check. _checkDone makes the success report
            // fire once.
            if (_valueA < 0.2f)
            {
                _checkDone = true;
                GameControllers.Instance.EffectCheck(true);
            }
        }
    }
}
