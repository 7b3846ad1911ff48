/*
 * Fades the sprite by 0.2 alpha per click and reports a correct answer once it is nearly
 * transparent.
 */
using UnityEngine;

public class Cigarette : MonoBehaviour
{
    private SpriteRenderer _spriteRenderer;
    private float _valueA;

    // Use this for initialization
    void Start()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _valueA = _spriteRenderer.color.a;
    }

    void OnMouseDown()
    {
        _valueA -= 0.2f;
        _spriteRenderer.color = new Color(
                 _spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, _valueA);
    }

    void OnMouseUp()
    {
        // Checked on release. Starting at alpha 1, five clicks bring it to about 0, below the
        // threshold.
        if (_valueA < 0.2f)
        {
            GameControllers.Instance.EffectCheck(true,Vector2.zero,true);
        }
    }
}
