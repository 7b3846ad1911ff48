/*
 * Runs the game-play scene. On start it instantiates the level saved under KeySave.levelPlay and
 * shows it through UiControllers. Each frame it takes the object under a press into _curentObject
 * and measures how fast the pointer moves, for the level scripts to read. EffectCheck shows the
 * right or wrong effect; a right answer completes the level once and saves the progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class GameControllers : MonoBehaviour
{
    public static GameControllers Instance { get; set; }

    [Header("Levels")]
    public GameObject[] _arrLevel;

    [Header("Effects")]
    public GameObject _effectRight;
    public GameObject _effectWrong;

    [HideInInspector]
    public int _level;
    [HideInInspector]
    public GameObject _curentObject;
    [HideInInspector]
    public bool _checkComplete, _checkFalse, _checkDone, _stopDrag;

    private Vector2 _lastMousePos;
    private float _speedMouseDrag;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _level = PlayerPrefs.GetInt(KeySave.levelPlay, 0);
        Instantiate(_arrLevel[_level]);
        UiControllers.Instance.UI_OnGamePlay();
    }

    void Update()
    {
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            _curentObject = ChooseObject();
            _lastMousePos = mousePos;
        }
        // World units per second over the last frame.
        _speedMouseDrag = Vector2.Distance(mousePos, _lastMousePos) / Time.deltaTime;
        _lastMousePos = mousePos;
    }

    public float GetSpeedMouseDrag()
    {
        return _speedMouseDrag;
    }

    /// <summary>
    /// The topmost sprite under the pointer, or under the newest touch when there are several.
    /// </summary>
    public GameObject ChooseObject()
    {
        return AutoSpriteSlicer.ChooseObject();
    }

    public void TouchDown()
    {
        _curentObject = ChooseObject();
    }

    /// <summary>
    /// Plays the click and presses the selected button in, inside the 0.2 seconds its callers wait.
    /// </summary>
    public void ButtonAnim()
    {
        SoundManager.Instance.PlayClick();
        GameObject button = EventSystem.current.currentSelectedGameObject;
        if (button != null)
        {
            StartCoroutine(ButtonAnimProcess(button.transform));
        }
    }

    IEnumerator ButtonAnimProcess(Transform button)
    {
        Vector3 scale = button.localScale;
        button.localScale = scale * 0.9f;
        yield return new WaitForSeconds(0.1f);
        button.localScale = scale;
    }

    /// <summary>
    /// Shows the right or wrong effect at pos, a world point or, with isWorld false, a screen
    /// point; zero means the screen centre. A right answer completes the level only once.
    /// </summary>
    public void EffectCheck(bool isRight, Vector2 pos = default(Vector2), bool isWorld = true)
    {
        if (_checkComplete)
        {
            return;
        }
        Vector2 screenPos = pos == Vector2.zero ? new Vector2(Screen.width / 2f, Screen.height / 2f)
            : isWorld ? (Vector2)Camera.main.WorldToScreenPoint(pos) : pos;
        GameObject effect = Instantiate(isRight ? _effectRight : _effectWrong, screenPos, Quaternion.identity);
        effect.transform.SetParent(UiControllers.Instance._panelGamePlay.transform);
        if (isRight)
        {
            _checkComplete = true;
            if (PlayerPrefs.GetInt(KeySave.levelWin, 0) < _level + 1)
            {
                PlayerPrefs.SetInt(KeySave.levelWin, _level + 1);
                PlayerPrefs.Save();
            }
            Invoke("CompleteLevel", 1f);
        }
        else
        {
            _checkFalse = true;
        }
    }

    void CompleteLevel()
    {
        UiControllers.Instance.UI_OnCompleteLv();
    }
}
