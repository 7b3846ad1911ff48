/*
 * Plays a whack-a-mole round in which the mole starts at a random hole and is eased up out of it
 * every frame; the object under the pointer is read from GameControllers. Releasing the mole
 * within 0.5 units of the hammer ends the round with a success effect. Releasing it anywhere else,
 * or releasing over any other object, sends the mole to a different random hole.
 */
using UnityEngine;

public class WhackAMole : MonoBehaviour
{


    public GameObject[] _arrHole;
    public GameObject _mole;
    public GameObject _hammer;
    /// <summary>
    /// Set on a hit, after which Update does nothing more for this round.
    /// </summary>
    bool _checkDone;
    void Start()
    {
        rd = Random.Range(0, _arrHole.Length);
        _mole.transform.position = _arrHole[rd].transform.position;
        moleSprite = _mole.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameControllers.Instance._checkComplete && !_checkDone)
        {
            if (GameControllers.Instance._curentObject != null)
            {
                if (GameControllers.Instance._curentObject.name.Equals(_mole.name))
                {
                    // While the mole is held and dragged faster than 0.1, its sorting order is
                    // raised by 5 so it draws above the holes; the < 5 and >= 5 checks stop it from
                    // stacking on repeated frames, assuming it starts below 5.
                    if (Input.GetMouseButton(0) && GameControllers.Instance.GetSpeedMouseDrag() > 0.1f && moleSprite.sortingOrder < 5)
                    {
                        moleSprite.sortingOrder += 5;
                    }
                    if (Input.GetMouseButtonUp(0))
                    {
                        if (moleSprite.sortingOrder >= 5)
                        {
                            moleSprite.sortingOrder -= 5;
                        }
                        if (Vector2.Distance(_mole.transform.position, _hammer.transform.position) < 0.5f)
                        {
                            _checkDone = true;
                            GameControllers.Instance.EffectCheck(true, _hammer.transform.position, true);
                        }
                        else
                        {
                            // tempRd holds the current hole, so the loop keeps drawing until a
                            // different one comes up; this needs at least two holes.
                            rd = Random.Range(0, _arrHole.Length);
                            while (rd == tempRd)
                            {
                                rd = Random.Range(0, _arrHole.Length);
                            }
                            _mole.transform.position = _arrHole[rd].transform.position;
                        }
                    }
                }
                else
                {
                    if (Input.GetMouseButtonUp(0))
                    {
                        rd = Random.Range(0, _arrHole.Length);
                        while (rd == tempRd)
                        {
                            rd = Random.Range(0, _arrHole.Length);
                        }
                        _mole.transform.position = _arrHole[rd].transform.position;
                    }

                }
            }
            MoleShowRandom();
        }

    }
    int rd;
    /// <summary>
    /// Index of the hole in use, refreshed from rd by MoleShowRandom each frame.
    /// </summary>
    int tempRd;
    SpriteRenderer moleSprite;
    void MoleShowRandom()
    {
        if (tempRd != rd)
        {
            tempRd = rd;
        }
        // Covers 10% of the remaining distance to a point 0.8 units above the hole each frame, so
        // the rise slows as it nears and depends on frame rate; it also keeps pulling the mole
        // back while it is dragged.
        _mole.transform.position = Vector2.Lerp(_mole.transform.position, new Vector2(_arrHole[rd].transform.position.x, _arrHole[rd].transform.position.y + 0.8f), 0.1f);
    }

}
