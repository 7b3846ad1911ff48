/*
 * Completes the level when two fingers touch both wire ends at once, in either order, each within
 * 0.5 world units. The target points are captured in Start, so moving the wire objects later does
 * not move them.
 */
using UnityEngine;

public class WireConnection : MonoBehaviour
{
    public GameObject _firstWire;
    public GameObject _secondWire;
    Vector2 _posFirst;
    Vector2 _posSecond;
    void Start()
    {
        _posFirst = _firstWire.transform.position;
        _posSecond = _secondWire.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameControllers.Instance._checkComplete)
        {
            if (Input.GetMouseButton(0))
            {
                if (Input.touchCount > 1)
                {
                    // Only the first two touches are compared; a third finger is ignored.
                    Touch touch = Input.touches[0];
                    Touch touch1 = Input.touches[1];
                    Vector2 worldPos = Camera.main.ScreenToWorldPoint(touch.position);
                    Vector2 worldPos1 = Camera.main.ScreenToWorldPoint(touch1.position);
                    if (Vector2.Distance(_posFirst, worldPos) < 0.5f && Vector2.Distance(_posSecond, worldPos1) < 0.5f
                        || Vector2.Distance(_posSecond, worldPos) < 0.5f && Vector2.Distance(_posFirst, worldPos1) < 0.5f)
                    {
                        GameControllers.Instance.EffectCheck(true, Vector2.zero, true);
                    }
                }
            }
        }
    }
}
