/*
 * Coin-into-piggy-bank level: coins released within 0.5 units of the piggy's top edge are
 * destroyed and counted, and after three the piggy's BoxCollider2D is enabled. Releasing the piggy
 * itself swaps in the broken sprite.
 */
using UnityEngine;

public class LevelScript_23 : MonoBehaviour
{
    public GameObject _piggy;
    SpriteRenderer _spriteRenderer;
    float _sizeY;
    GameObject _objectSelected;
    int _countCoin;
    public Sprite _piggyBroken;
    
    void Start()
    {
        _spriteRenderer = _piggy.GetComponent<SpriteRenderer>();
        // Half the sprite height, measured once at start; added to the piggy's y, it gives the
        // slot point (for example, y 0 and height 2 put the slot at y 1).
        _sizeY = _spriteRenderer.bounds.size.y / 2;
        _countCoin = 0;
    }

    private void Update()
    {
        if(!GameControllers.Instance._checkComplete)
        {
            if(Input.GetMouseButtonDown(0))
            {
                // The object is chosen on press and kept until release, so the release test acts
                // on the press-time selection.
                _objectSelected = GameControllers.Instance.ChooseObject();
            }
            if(Input.GetMouseButtonUp(0))
            {
                if(_objectSelected != null)
                {
                    if(_objectSelected == _piggy)
                    {
                        _spriteRenderer.sprite = _piggyBroken;
                        return;
                    }
                    else
                    {
                        if (Vector2.Distance(_objectSelected.transform.position, 
                        new Vector2(_piggy.transform.position.x, _piggy.transform.position.y + _sizeY)) < 0.5f)
                        {
                            _countCoin++;
                            Destroy(_objectSelected);
                            if(_countCoin >= 3)
                            {
                                _piggy.GetComponent<BoxCollider2D>().enabled = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
