/*
 * Shuffles the children of _listAnswer among their own positions, at start and again half a second
 * after GameControllers raises _checkFalse. InIt records each child's position and marks every
 * _tempRd slot -1. RandomPos then fills _tempRd with a random permutation and moves child
 * _tempRd[i] to recorded position i.
 */
using UnityEngine;

public class RandomAnswers : MonoBehaviour
{
    public GameObject _listAnswer;
    [HideInInspector]
    public int[] _tempRd;
    
    [HideInInspector]
    public Vector2[] _arrPos;

    int _indexRd;
    void Start()
    {
        InIt();
    }

    void Update()
    {
        if (GameControllers.Instance._checkFalse)
        {
            GameControllers.Instance._checkFalse = false;
            Invoke("InIt", 0.5f);
        }
    }

    void RandomNum()
    {
        // One index is drawn and kept only if no slot holds it yet. A repeat draw returns without
        // progress, so RandomPos keeps calling until every index is placed. With three children,
        // _tempRd might end as 2, 0, 1.
        if (_indexRd < _listAnswer.transform.childCount)
        {
            int rd = UnityEngine.Random.Range(0, _listAnswer.transform.childCount);

            for (int i = 0; i < _listAnswer.transform.childCount; i++)
            {
                if (_tempRd[i] == rd)
                {
                    return;
                }
            }
            _tempRd[_indexRd] = rd;
            _indexRd++;
        }
    }

    public void RandomPos()
    {
        _indexRd = 0;
        while (_indexRd < _listAnswer.transform.childCount)
        {
            RandomNum();
        }

        for (int i = 0; i < _arrPos.Length; i++)
        {
            _listAnswer.transform.GetChild(_tempRd[i]).transform.position = _arrPos[i];
        }
    }

    public void InIt()
    {
        _arrPos = new Vector2[_listAnswer.transform.childCount];
        _tempRd = new int[_arrPos.Length];

        for (int i = 0; i < _arrPos.Length; i++)
        {
            _arrPos[i] = _listAnswer.transform.GetChild(i).transform.position;
            _tempRd[i] = -1;
        }

        RandomPos();
    }
}
