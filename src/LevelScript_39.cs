/*
 * Reveals the key once the device is turned upside down in portrait. After that, a key within 1
 * unit of the lock is pulled in and completes the level through EffectCheck once it is within 0.1.
 */
using UnityEngine;

public class LevelScript_39 : MonoBehaviour
{
    public GameObject _key;
    bool _checkShowKey;
    bool _checkdone;
    Vector2 _tempPos;
    public GameObject _lock; 
    void Update()
    {
        if(!GameControllers.Instance._checkComplete)
        {
            if(!_checkShowKey)
            {
                if(Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown)
                {
                    _checkShowKey = true;
                    _key.SetActive(true);
                }
            }
            else
            {
                if(!_checkdone && Vector2.Distance(_key.transform.position, _lock.transform.position) <= 1)
                {
                   // A factor of deltaTime closes about 1.7% of the gap per frame at 60 fps, so
                   // going from 1 unit to 0.1 takes roughly 137 frames, about 2.3 s.
                   _key.transform.position = Vector2.Lerp(_key.transform.position, _lock.transform.position, Time.deltaTime);
                    if(Vector2.Distance(_key.transform.position, _lock.transform.position) <= 0.1f)
                    {
                        _checkdone = true;
                        GameControllers.Instance.EffectCheck(true, Vector2.zero, true); 
                    }
                }    
            }
        }
    }
}
