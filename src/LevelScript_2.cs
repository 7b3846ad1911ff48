/*
 * Moves the right object onto one randomly chosen child of _listobject at start; the integer
 * Random.Range excludes childCount, so any child can be picked.
 */
using UnityEngine;

public class LevelScript_2 : MonoBehaviour
{
    public GameObject _listobject;
    public GameObject _objectRight;
    int rd;
    void Start()
    {
        rd = Random.Range(0, _listobject.transform.childCount);
        _objectRight.transform.position = _listobject.transform.GetChild(rd).transform.position;
    }
}
