/*
 * Lets the player shake a chick out of one randomly chosen chicken: a drag faster than 5 on that
 * chicken reveals the chick at its position, and the chick then glides toward the mirrored x at y
 * = −1.
 */
using UnityEngine;

public class LevelScript_11 : MonoBehaviour
{
    public GameObject[] _chickens;
    public GameObject _chick;
    int _idRight;
    Vector2 _tempPos;
    void Start()
    {
        _idRight = Random.Range(0, _chickens.Length);
        _chick.SetActive(false);
    }

    private void Update()
    {
        if (!GameControllers.Instance._checkComplete)
        {
            if (Input.GetMouseButton(0))
            {
                if(GameControllers.Instance._curentObject == _chickens[_idRight] && !_chick.activeSelf
                && GameControllers.Instance.GetSpeedMouseDrag() > 5f)
                {
                    _chick.SetActive(true);
                    _chick.transform.position = _chickens[_idRight].transform.position;
                    // Example: a chicken at x = 2 sends the chick toward (−2, −1), and each frame
                    // Lerp closes 10% of the remaining gap.
                    _tempPos = new Vector2( _chickens[_idRight].transform.position.x * -1, -1);
                }
            }

            if (_chick.activeSelf)
            {
                _chick.transform.position = Vector2.Lerp(_chick.transform.position, _tempPos, 0.1f);
            }
        }
    }
}
