/*
 * Each frame, until the level is complete, polls ShakeControl and calls GameControllers'
 * EffectCheck once a shake is flagged with the device in portrait; after completion it clears the
 * shake flag.
 */
using UnityEngine;

public class LevelScript_31 : MonoBehaviour
{
    private void Update()
    {
        if (!GameControllers.Instance._checkComplete)
        {
            if (ShakeControl.Instance._checkShake && Input.deviceOrientation == DeviceOrientation.Portrait)
            {
                GameControllers.Instance.EffectCheck(true, Vector2.zero, true);
            }
            else
            {
                // Also reached when a shake is flagged but the device is not in portrait, so
                // shaking is polled again.
                ShakeControl.Instance.CheckShake();
            }
        }
        else
        {
            // Clearing the shared singleton flag keeps a detected shake from staying set after
            // completion.
            if(ShakeControl.Instance._checkShake)
            {
                ShakeControl.Instance._checkShake = false;
            }
        }
    }
}
