/*
 * Lets the right object settle into _target only when it is released within _maxDistance and no
 * object in _listAnswer lies within 1 unit of the target or of the right object. After that it
 * eases onto the target and calls EffectCheck.
 */
using UnityEngine;

public class LevelScript_24 : MonoBehaviour
{
    public GameObject _target;
    public GameObject _objectRight;
    bool _isDone;
    public float _maxDistance = .5f;
    public GameObject[] _listAnswer;

    private void Update()
    {
        if (!GameControllers.Instance._checkComplete)
        {
            if (Input.GetMouseButtonUp(0))
            {
                if (Vector2.Distance(_objectRight.transform.position, _target.transform.position) <= _maxDistance)
                {
                    _isDone = true;
                    // If _objectRight itself were listed in _listAnswer, its zero distance to
                    // itself would always clear _isDone.
                    for (int i = 0; i < _listAnswer.Length; i++)
                    {
                        if (Vector2.Distance(_listAnswer[i].transform.position, _target.transform.position) < 1f
                            || Vector2.Distance(_listAnswer[i].transform.position, _objectRight.transform.position) < 1f)
                        {
                            _isDone = false;
                        }
                    }
                }
            }
            // _isDone is only reassessed on releases within range, so once it is true it keeps the
            // object moving on later frames.
            if (_isDone)
            {
                _objectRight.transform.position = Vector2.Lerp(_objectRight.transform.position, _target.transform.position,
                                                                5f * Time.deltaTime);
                if (Vector2.Distance(_objectRight.transform.position, _target.transform.position) <= 0.001f)
                {
                    GameControllers.Instance.EffectCheck(true, Vector2.zero, true);
                }
            }
        }
    }
}
