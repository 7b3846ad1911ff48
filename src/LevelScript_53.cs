/*
 * Runs a two-image counting level in which each tap shows a running count beside its image. Start
 * snapshots _numOne and _numTwo so that ResetLv can restore them, then colours the images yellow
 * and blue. On each release over an image, image one spends _numOne and image two spends _numTwo.
 * A wrong tap reports failure and calls ResetLv, and _numTwo reaching zero reports success.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScript_53 : MonoBehaviour
{
    bool _checkDone;
    public GameObject _image_One, _image_Two;
    /// <summary>
    /// This is the number of taps allowed on image one. It has to be spent down to exactly zero
    /// before image two may be tapped.
    /// </summary>
    public int _numOne;
    int _count_1, _count_2;
    public int _numTwo;
    /// <summary>
    /// Image two's counter is cloned from the shared label on its first tap and reused after that.
    /// </summary>
    Text _txt_2;
    int tempNumOne, tempNumTwo;
    SpriteRenderer spriteRenderer_One, spriteRenderer_Two;

    void Start()
    {
        tempNumOne = _numOne;
        tempNumTwo = _numTwo;

        spriteRenderer_One = _image_One.GetComponent<SpriteRenderer>();
        spriteRenderer_Two = _image_Two.GetComponent<SpriteRenderer>();
        spriteRenderer_One.color = Color.yellow;
        spriteRenderer_Two.color = Color.blue;
    }

    void Update()
    {
        if (!GameControllers.Instance._checkComplete && !_checkDone)
        {
            if (Input.GetMouseButtonUp(0) && GameControllers.Instance._curentObject != null)
            {
                if (GameControllers.Instance._curentObject.name.Equals(_image_One.name))
                {
                    _numOne--;
                    _count_1++;

                    // Text dem so 1
                    if (!UiControllers.Instance._arrTextShowCountNum[1].gameObject.activeSelf)
                    {
                        UiControllers.Instance._arrTextShowCountNum[1].gameObject.SetActive(true);
                        Vector2 pos = new Vector2(_image_One.transform.position.x - 1, _image_One.transform.position.y);
                        // The shared label sits one world unit left of image one, converted to a
                        // screen point for the UI.
                        UiControllers.Instance._arrTextShowCountNum[1].rectTransform.position = Camera.main.WorldToScreenPoint(pos);
                    }
                    UiControllers.Instance._arrTextShowCountNum[1].text = _count_1.ToString();

                    // With _numOne = 3, the fourth tap makes it -1, which reports failure at image
                    // one and restores both budgets.
                    if (_numOne <= -1)
                    {
                        GameControllers.Instance.EffectCheck(false, _image_One.transform.position);
                        ResetLv();
                    }
                }
                if (GameControllers.Instance._curentObject.name.Equals(_image_Two.name))
                {
                    _count_2++;
                    // Text "Dem so 2"
                    if (_txt_2 == null)
                    {
                        Vector2 pos = new Vector2(_image_Two.transform.position.x - 1, _image_Two.transform.position.y);
                        pos = Camera.main.WorldToScreenPoint(pos);
                        _txt_2 = Instantiate(UiControllers.Instance._arrTextShowCountNum[1], pos, Quaternion.identity);
                        _txt_2.gameObject.SetActive(true);
                        _txt_2.transform.SetParent(UiControllers.Instance._panelGamePlay.transform);
                    }
                    _txt_2.text = _count_2.ToString();

                    _numTwo--;

                    // This fails if image one still has taps left, or if image two is tapped while
                    // yellow, which lasts one second after _numTwo reaches 2. The test runs before
                    // the recolour below, so the tap that brings _numTwo to 2 does not fail.
                    if (_numOne > 0 || spriteRenderer_Two.color == Color.yellow)
                    {
                        GameControllers.Instance.EffectCheck(false, _image_Two.transform.position);
                        ResetLv();
                    }
                    if (_numTwo == 2)
                    {
                        spriteRenderer_Two.color = Color.yellow;
                        CancelInvoke("SetColorImage");
                        Invoke("SetColorImage", 1f);
                    }
                }

                // With _numTwo = 4, the fourth accepted tap on image two ends the level here.
                if (_numTwo <= 0)
                {
                    GameControllers.Instance.EffectCheck(true, _image_Two.transform.position);
                    _checkDone = true;
                    Destroy(_txt_2.gameObject, 0.5f);
                }
            }
        }
    }

    void ResetLv()
    {
        _count_1 = 0;
        _count_2 = 0;
        if (_txt_2 != null)
        {
            _txt_2.text = "";
        }
        UiControllers.Instance._arrTextShowCountNum[1].text = "";

        _numOne = tempNumOne;
        _numTwo = tempNumTwo;
    }

    void SetColorImage()
    {
        spriteRenderer_Two.color = Color.blue;
    }
}
