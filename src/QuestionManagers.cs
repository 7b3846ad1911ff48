/*
 * Makes an answer draggable and reports a right answer to GameControllers as soon as it is
 * pressed, not when it is dropped.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class QuestionManagers : MonoBehaviour, IDragHandler, IPointerDownHandler
{

    Vector2 _offset;
    public bool _isRight;
    public void OnPointerDown(PointerEventData eventData)
    {
        // Offset between object and pointer, both taken in screen pixels, so the drag keeps the
        // grab point under the finger instead of snapping the object's centre to it.
        _offset = new Vector2(transform.position.x - Input.mousePosition.x, transform.position.y - Input.mousePosition.y);
        if (_isRight)
        {
            GameControllers.Instance.EffectCheck(true, transform.position, false);
        }

    }
    public void OnDrag(PointerEventData eventData)
    {
        if (!GameControllers.Instance._stopDrag)
        {
            transform.position = new Vector2(Input.mousePosition.x + _offset.x, Input.mousePosition.y + _offset.y);
        }
    }
}
