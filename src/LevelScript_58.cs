/*
 * Tints an object red while the player holds on it and reports success once the tint is deep
 * enough. _value falls by a fifth of the frame time, so about 4.5 seconds of holding take it from
 * 1 to 0.1. Releasing shows the sprite white, but _value keeps its progress.
 */
using UnityEngine;

public class LevelScript_58 : MonoBehaviour
{
    bool _checkDone;
    public GameObject _objectDone;
    SpriteRenderer _spriteRenderer;
    float _value;

    void Start()
    {
        _spriteRenderer = _objectDone.GetComponent<SpriteRenderer>();
        _value = 1f;
    }

    void Update()
    {
        if (!GameControllers.Instance._checkComplete && !_checkDone)
        {
            if (Input.GetMouseButton(0) && GameControllers.Instance._curentObject != null && GameControllers.Instance._curentObject.name.Equals(_objectDone.name))
            {
                _value -= Time.deltaTime / 5f;
                _spriteRenderer.color = new Color(1f, _value, _value, 1f);
            }
            if (Input.GetMouseButtonUp(0))
            {
                _spriteRenderer.color = new Color(1f, 1f, 1f, 1f);
            }
            if (_value <= 0.1f)
            {
                _checkDone = true;
                GameControllers.Instance.EffectCheck(true);
            }
        }
    }
}
