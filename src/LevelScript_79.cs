/*
 * Steers this object with four on-screen buttons until it reaches _objectDone. Pressing a button
 * sets _State from the button's name, ObjectControl moves the object that way each frame, and
 * releasing returns it to Idle. Success comes when the object is within 0.5 of _objectDone. All of
 * this runs only while GameControllers has a current object.
 */
using UnityEngine;

public class LevelScript_79 : MonoBehaviour
{
    public enum Object_State { Left, Right, Up, Down, Idle };
    /// <summary>
    /// Idle, the starting state, leaves the object still in ObjectControl.
    /// </summary>
    public Object_State _State = Object_State.Idle;
    public GameObject _objectDone;

    void Update()
    {
        if (!GameControllers.Instance._checkDone)
        {
            if (GameControllers.Instance._curentObject != null)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    ButtonDown();
                }
                if (Input.GetMouseButtonUp(0))
                {
                    _State = Object_State.Idle;
                }
                ObjectControl();
                if (Vector2.Distance(transform.position, _objectDone.transform.position) < 0.5f)
                {
                    Done();
                }
            }
            
        }
    }

    void Done()
    {
        GameControllers.Instance._checkDone = true;
        GameControllers.Instance.EffectCheck(true);
    }

    public void ButtonDown()
    {
        if (GameControllers.Instance._curentObject == null)
        {
            return;
        }
        // Names other than these four leave _State unchanged.
        switch (GameControllers.Instance._curentObject.name)
        {
            case "Btn_Next":
                _State = Object_State.Right;
                break;
            case "Btn_Prev":
                _State = Object_State.Left;
                break;
            case "Btn_Up":
                _State = Object_State.Up;
                break;
            case "Btn_Down":
                _State = Object_State.Down;
                break;
        }
    }

    void ObjectControl()
    {
        switch (_State)
        {
            case Object_State.Left:
                // Translate moves along the object's local axes at 2 units per second, so a 3-unit
                // gap takes 1.5 seconds of holding.
                transform.Translate(Vector2.left * Time.deltaTime * 2f);
                break;
            case Object_State.Right:
                transform.Translate(Vector2.right * Time.deltaTime * 2f);
                break;
            case Object_State.Up:
                transform.Translate(Vector2.up * Time.deltaTime* 2f);
                break;
            case Object_State.Down:
                transform.Translate(Vector2.down * Time.deltaTime*2f);
                break;
        }
    }
}
