/*
 * Makes an answer object draggable. It follows the pointer while held, unless
 * GameControllers.Instance._stopDrag is set, and glides back to where it started when released
 * with _isSavePos on. Pressed while _isRight, it reports the right answer at its position. Two
 * fingers spreading on it scale it up, up to _maxScale.
 */
using UnityEngine;

public class AnswerManagers : MonoBehaviour
{
    public bool _isRight;
    public bool _isSavePos = true;
    public float _maxScale = 2f;
    [HideInInspector]
    public Vector2 _tempPos;

    private Vector2 _offset;
    private bool _isHold, _isBack;
    private float _pinchDistance;

    void Start()
    {
        _tempPos = transform.position;
    }

    void OnMouseDown()
    {
        _isHold = true;
        _isBack = false;
        _offset = (Vector2)transform.position - MousePos();
        if (_isRight)
        {
            GameControllers.Instance.EffectCheck(true, transform.position, true);
        }
    }

    void OnMouseDrag()
    {
        if (!GameControllers.Instance._stopDrag)
        {
            transform.position = MousePos() + _offset;
        }
    }

    void OnMouseUp()
    {
        _isHold = false;
        _isBack = _isSavePos;
    }

    void Update()
    {
        if (_isHold && Input.touchCount == 2)
        {
            float distance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
            if (_pinchDistance > 0 && distance > _pinchDistance)
            {
                float scale = Mathf.Min(transform.localScale.x * distance / _pinchDistance, _maxScale);
                transform.localScale = new Vector3(scale, scale, 1f);
            }
            _pinchDistance = distance;
        }
        else
        {
            _pinchDistance = 0;
        }

        if (_isBack && _isSavePos)
        {
            transform.position = Vector2.Lerp(transform.position, _tempPos, 10f * Time.deltaTime);
            _isBack = Vector2.Distance(transform.position, _tempPos) > 0.001f;
        }
    }

    Vector2 MousePos()
    {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
