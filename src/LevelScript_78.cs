/*
 * The player spins an object to face the pointer and wins by releasing it upside down. While the
 * button is held on the object, RotateObject sets its z angle toward the pointer. On release, a
 * local z between 175 and 185 degrees succeeds.
 */
using UnityEngine;

public class LevelScript_78 : MonoBehaviour
{
    public GameObject _objectDone;

    void Update()
    {
        if (!GameControllers.Instance._checkDone)
        {
            if (GameControllers.Instance._curentObject != null && GameControllers.Instance._curentObject.name.Equals(_objectDone.name))
            {
                if (Input.GetMouseButton(0))
                {
                    RotateObject();
                }
                if (Input.GetMouseButtonUp(0))
                {
                    if (_objectDone.transform.localEulerAngles.z > 175f && _objectDone.transform.localEulerAngles.z < 185f)
                    {
                        Done();
                    }
                }
            }                      
        }
    }

    void Done()
    {
        GameControllers.Instance._checkDone = true;
        GameControllers.Instance.EffectCheck(true);
    }

    void RotateObject()
    {
        Vector3 mousePosition = Input.mousePosition;
        Vector2 direction = Camera.main.ScreenToWorldPoint(mousePosition);

        // Atan2 gives -180 to 180, while localEulerAngles reads 0 to 360. A pointer slightly below
        // the left, giving -179, therefore reads as 181 and passes.
        float angle = Mathf.Atan2(direction.y - _objectDone.transform.position.y, direction.x - _objectDone.transform.position.x) * Mathf.Rad2Deg;

        _objectDone.transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
