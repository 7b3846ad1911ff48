/*
 * Calls EffectCheck while an object whose name matches _objectDone is held and dragged faster than
 * 1; the match is by name, so any object sharing that name counts.
 */
using UnityEngine;

public class LevelScript_42 : MonoBehaviour
{
    public GameObject _objectDone;
    void Update()
    {
        if(!GameControllers.Instance._checkComplete)
        {
            if(GameControllers.Instance._curentObject != null 
            && GameControllers.Instance._curentObject.name.Equals(_objectDone.name))
            {
                if(GameControllers.Instance.GetSpeedMouseDrag() > 1)
                {
                    GameControllers.Instance.EffectCheck(true, Vector2.zero, true);
                }
            }
        }
    }
}
