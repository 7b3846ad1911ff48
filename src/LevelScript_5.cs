/*
 * Completes the level when, on a mouse release, any edge of _square lies outside the area |x| ≤ 3,
 * |y| ≤ 5 in world units.
 */
using UnityEngine;

public class LevelScript_5 : MonoBehaviour
{
    public GameObject _square;
    public GameObject _listAnswer;
    float _sizeX, _sizeY;
    Vector2[] _arrPos;
    void Start()
    {
        SpriteRenderer _sprite = _square.GetComponent<SpriteRenderer>();
        _sizeX = _sprite.bounds.size.x / 2;
        _sizeY = _sprite.bounds.size.y / 2;
        _arrPos = new Vector2[_listAnswer.transform.childCount];
        for (int i = 0; i < _listAnswer.transform.childCount; i++)
        {
            _arrPos[i] = _listAnswer.transform.GetChild(i).gameObject.transform.position;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0) && !GameControllers.Instance._checkComplete)
        {
            CheckComplete();
        }
    }

    void CheckComplete()
    {
        // Half extents come from the sprite bounds at start: a square 2 units wide centred at x =
        // 2.1 has its edge at 3.1, which passes.
        if (Mathf.Abs(_square.transform.position.x) + _sizeX > 3 ||
            Mathf.Abs(_square.transform.position.y) + _sizeY > 5)
        {
            GameControllers.Instance.EffectCheck(true, Vector2.zero, true);
        }
    }
}
