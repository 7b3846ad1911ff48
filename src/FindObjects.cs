/*
 * Counts down the objects a player has to find: on each mouse release, the object GameControllers
 * holds is matched by name against _arrObject. A match is counted, renamed so it can't match
 * again, and marked by activating the held object's first child, and the last match calls
 * EffectCheck.
 */
using UnityEngine;

public class FindObjects : MonoBehaviour
{
    [Header("Find Objects")]
    public GameObject[] _arrObject;
    [HideInInspector]
    public int _numObject;
    public GameObject[] _arrObjectShowTop;

    void Start()
    {
        _numObject = _arrObject.Length;
    }

    private void Update()
    {
        if (!GameControllers.Instance._checkComplete)
        {
            if(Input.GetMouseButtonUp(0))
            {
                if(GameControllers.Instance._curentObject != null)
                {
                    CheckChooseDone();
                }
            }
        }
    }

    public void CheckChooseDone()
    {
        for (int i = 0; i < _arrObject.Length; i++)
        {
            GameObject _curentOb = GameControllers.Instance._curentObject;
            if (_curentOb.name.Equals(_arrObject[i].name) && !_curentOb.name.Equals("DoneOB"))
            {
                _numObject--;
                // Renaming the entry to DoneOB stops a later release on the same object from
                // counting again, because the name test above then fails.
                _arrObject[i].name = "DoneOB";
                // _arrObjectShowTop is read with the same index i, so when it is non-empty it
                // needs an entry for every index of _arrObject.
                if(_arrObjectShowTop.Length != 0)
                {
                    Vector2 _tempPos = Camera.main.WorldToScreenPoint(_arrObjectShowTop[i].transform.position);
                    GameObject _objectEffect = Instantiate(GameControllers.Instance._effectRight, _tempPos,
                                                                Quaternion.identity);                
                    _objectEffect.transform.SetParent(UiControllers.Instance._panelGamePlay.transform);
                }
                _curentOb.transform.GetChild(0).gameObject.SetActive(true);
                if (_numObject == 0)
                {
                    GameControllers.Instance.EffectCheck(true, Vector2.zero, true);
                }
            }
        }
    }
}
