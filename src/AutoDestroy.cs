/*
 * Destroys its own GameObject a set number of seconds after it starts.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
	public float time = 1f;
    void Start()
    {
        Destroy(gameObject,time);
    }

}
