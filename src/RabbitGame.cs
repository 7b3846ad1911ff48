/*
 * Buttons walk and jump a physics rabbit toward a carrot. While the pointer is held, ButtonDown
 * picks a state from the pressed button's name and RabbitControl acts on it each frame, and a
 * release returns to Idle. CheckDone reports failure and respawns the rabbit 0.5 s after it falls
 * to y -2.5. It reports success within 0.5 of the carrot. Optionally, the question text is made
 * draggable and a collider object is kept under it.
 */
using UnityEngine;

public class RabbitGame : MonoBehaviour
{
    enum Rabbit_State { Idle, ToLeft, ToRight, Jump };
    Rabbit_State _State;
    public GameObject _rabbit;
    public GameObject _carrot;
    /// <summary>
    /// The spawn position is taken in Start and restored by InitLevel.
    /// </summary>
    Vector2 _tempPosRabbit;
    Rigidbody2D _rbRabbit;
    bool _checkDone;
    /// <summary>
    /// Each jump clears this flag and any 2D collision sets it again, so one jump is allowed per
    /// landing.
    /// </summary>
    bool _canJump;
    [Header("Can drag question!")]
    public bool _isCanDragQuestion;
    public GameObject _ObjectColider;

    void Start()
    {
        _canJump = true;
        _State = Rabbit_State.Idle;
        _tempPosRabbit = _rabbit.transform.position;
        _rbRabbit = _rabbit.GetComponent<Rigidbody2D>();

        if (_isCanDragQuestion)
        {
            UiControllers.Instance.CanDrag_TxtQuestion(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameControllers.Instance._checkComplete)
        {
            if (_isCanDragQuestion)
            {
                // The text's transform position is treated as a screen point and converted to
                // world space every frame.
                _ObjectColider.transform.position = Camera.main.ScreenToWorldPoint(UiControllers.Instance.txt_Question.transform.position);
            }

            RabbitControl();
            if (Input.GetMouseButton(0))
            {
                // With more than one touch down, GameControllers.TouchDown is called before the
                // button is read.
                if (Input.touchCount > 1)
                {
                    GameControllers.Instance.TouchDown();
                }
                ButtonDown();
            }
            if (Input.GetMouseButtonUp(0))
            {
                _State = Rabbit_State.Idle;
            }
            CheckDone();
        }
    }

    void RabbitControl()
    {
        switch (_State)
        {
            case Rabbit_State.ToLeft:
                ToLeft();
                break;
            case Rabbit_State.ToRight:
                ToRight();
                break;
            case Rabbit_State.Jump:
                if (_canJump)
                {
                    ToJump();
                }
                break;
        }
    }

    void ToLeft()
    {
        // Facing left is a 180 degree turn about y. Translate then moves along the turned local
        // right axis, so ToLeft and ToRight share the same move of 1 unit per second.
        _rabbit.transform.localEulerAngles = new Vector3(0f, -180f, 0f);
        _rabbit.transform.Translate(Vector2.right * Time.deltaTime);
    }

    void ToRight()
    {
        _rabbit.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        _rabbit.transform.Translate(Vector2.right * Time.deltaTime);
    }

    void ToJump()
    {
        // The force is applied in one frame only, because _canJump stays false until the next
        // collision.
        _rbRabbit.AddForce(Vector2.up * 250f);
        _canJump = false;
    }

    public void ButtonDown()
    {
        if (GameControllers.Instance._curentObject == null)
        {
            return;
        }
        switch (GameControllers.Instance._curentObject.name)
        {
            case "Btn_Next":
                _State = Rabbit_State.ToRight;
                break;
            case "Btn_Prev":
                _State = Rabbit_State.ToLeft;
                break;
            case "Btn_Jump":
                _State = Rabbit_State.Jump;
                break;
        }
    }

    void CheckDone()
    {
        if (!_checkDone)
        {
            if (_rabbit.transform.position.y <= -2.5f)
            {
                GameControllers.Instance.EffectCheck(false);
                _checkDone = true;
                Invoke("InitLevel", 0.5f);
            }
            if (Vector2.Distance(_rabbit.transform.position, _carrot.transform.position) <= 0.5f)
            {
                _checkDone = true;
                GameControllers.Instance.EffectCheck(true);
            }
        }
    }

    void InitLevel()
    {
        _rabbit.transform.position = _tempPosRabbit;
        _rabbit.transform.localEulerAngles = Vector3.zero;
        _checkDone = false;

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision != null)
        {
            if (!_canJump)
            {
                _canJump = true;
            }
        }
    }

}
