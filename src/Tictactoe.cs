/*
 * Runs a 3x3 tic-tac-toe board made from the first nine child sprites of this object, read row by
 * row. Releasing a tap over an empty cell places an O. The computer then answers with an X in the
 * first empty cell in reading order, and every row, column and diagonal is checked for three alike. A
 * completed line is drawn with the LineRenderer, blocks input through _ischeck and is reported to
 * GameControllers; an X line also restores the starting layout half a second later. Two fingers
 * held on a paired set of GroupSameTimeClick cells place two O marks at once, with no X reply.
 */
using System;
using UnityEngine;

public class Tictactoe : MonoBehaviour
{
    public SpriteRenderer[,] _arrSpriteRenderer;
    /// <summary>
    /// Mirror of the board indexed [row, column] like _arrSpriteRenderer, holding "O", "X" or null
    /// for an empty cell; the line checks read only this array, so a sprite change must always be
    /// matched here.
    /// </summary>
    public string[,] _nameDraws;
    private LineRenderer _lineRenderer;
    public Sprite _spX;
    public Sprite _spO;
    /// <summary>
    /// Snapshot of the starting layout taken in InitPos and copied back by ResetTicTacToe; strings
    /// are immutable, so a shallow clone of the array is enough to keep it apart from later moves.
    /// </summary>
    private string[,] _cloneNameDraws;
    /// <summary>
    /// Set by SpawnO only when an O was actually placed, so a tap on an occupied cell or between
    /// cells gets no X reply.
    /// </summary>
    bool _isSpawn;
    /// <summary>
    /// True once a line has been shown, and it blocks all input until ResetTicTacToe clears it;
    /// only an X line schedules that reset.
    /// </summary>
    bool _ischeck;
    /// <summary>
    /// Cells handled in pairs, 0 with 1 and 2 with 3, which must be touched at the same moment.
    /// </summary>
    public GameObject[] GroupSameTimeClick;
    public RectTransform _rt_Zoe, _rt_You;

    void Start()
    {
        _ischeck = false;
        InitPos();
        _lineRenderer = GetComponent<LineRenderer>();
        _lineRenderer.enabled = false;
    }

    public void Update()
    {
        if (Input.GetMouseButtonUp(0) && !_ischeck)
        {
            // The release point is converted to world space so it can be compared with cell
            // centres using the 0.5 unit radius.
            Vector2 RayPos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            SpawnO(RayPos);
            if (_isSpawn == true)
            {
                // Cleared before the reply so the next tap starts fresh; the X is placed before
                // the check so a line made by either mark is found in the same pass.
                _isSpawn = false;
                SpawnX();
                CheckColAndLine();
                CheckDiagonal();
            }

        }
        // Either finger may rest on either cell of a pair, which is why each pair is tested in
        // both orders. This runs every frame the fingers stay down, but SpawnO skips cells that
        // already hold a mark, so repeats add nothing.
        if (Input.GetMouseButton(0) && !_ischeck && Input.touchCount == 2)
        {
            Touch touch = Input.GetTouch(0);
            Touch touch1 = Input.GetTouch(1);
            Vector2 worldPos1 = Camera.main.ScreenToWorldPoint(touch.position);
            Vector2 worldPos2 = Camera.main.ScreenToWorldPoint(touch1.position);
            if (Vector2.Distance(GroupSameTimeClick[0].transform.position, worldPos1) < 0.5f && Vector2.Distance(GroupSameTimeClick[1].transform.position, worldPos2) < 0.5f
                || Vector2.Distance(GroupSameTimeClick[0].transform.position, worldPos2) < 0.5f && Vector2.Distance(GroupSameTimeClick[1].transform.position, worldPos1) < 0.5f)
            {
                SpawnO(GroupSameTimeClick[0].transform.position);
                SpawnO(GroupSameTimeClick[1].transform.position);
                CheckColAndLine();
                CheckDiagonal();
            }
            if (Vector2.Distance(GroupSameTimeClick[2].transform.position, worldPos1) < 0.5f && Vector2.Distance(GroupSameTimeClick[3].transform.position, worldPos2) < 0.5f
                || Vector2.Distance(GroupSameTimeClick[2].transform.position, worldPos2) < 0.5f && Vector2.Distance(GroupSameTimeClick[3].transform.position, worldPos1) < 0.5f)
            {
                SpawnO(GroupSameTimeClick[2].transform.position);
                SpawnO(GroupSameTimeClick[3].transform.position);
                CheckColAndLine();
                CheckDiagonal();
            }
            _isSpawn = false;
        }
    }
    void InitPos()
    {
        // Child i*3+j becomes cell [i, j], so the scene needs at least nine children in row-major
        // order. A visible child counts as O only if its sprite is _spO; any other visible sprite
        // counts as X, and a hidden one counts as empty.
        _arrSpriteRenderer = new SpriteRenderer[3, 3];
        _nameDraws = new string[3, 3];
        int count = 0;
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                _arrSpriteRenderer[i, j] = transform.GetChild(count).gameObject.GetComponent<SpriteRenderer>();
                if (_arrSpriteRenderer[i, j].enabled)
                {
                    if (_arrSpriteRenderer[i, j].sprite == _spO)
                    {
                        _nameDraws[i, j] = "O";
                    }
                    else
                    {
                        _nameDraws[i, j] = "X";
                    }
                }
                else
                {
                    _nameDraws[i, j] = null;
                }
                count++;
            }
        }
        _cloneNameDraws = _nameDraws.Clone() as string[,];
    }
    void ResetTicTacToe()
    {
        // Invoked by name from ShowLine, so renaming this method silently stops the reset. It
        // restores both the sprites and _nameDraws from the snapshot and reopens input.
        _ischeck = false;
        _lineRenderer.enabled = false;
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (_cloneNameDraws[i, j] == null)
                {
                    _arrSpriteRenderer[i, j].enabled = false;
                }
                else
                {

                    _arrSpriteRenderer[i, j].enabled = true;
                    if (_cloneNameDraws[i, j] == "O")
                    {
                        _arrSpriteRenderer[i, j].sprite = _spO;
                    }
                    else
                    {
                        _arrSpriteRenderer[i, j].sprite = _spX;
                    }

                }
                _nameDraws[i, j] = _cloneNameDraws[i, j];
            }
        }
    }
    //check o
    void SpawnO(Vector2 pos)
    {
        // Marks an empty cell whose centre lies within 0.5 units of pos; occupied cells and points
        // between cells leave the board and _isSpawn as they were.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (Vector2.Distance(_arrSpriteRenderer[i, j].transform.position, pos) < 0.5f && _nameDraws[i, j] == null)
                {
                    _arrSpriteRenderer[i, j].enabled = true;
                    _arrSpriteRenderer[i, j].sprite = _spO;
                    _nameDraws[i, j] = "O";
                    _isSpawn = true;
                    break;
                }
            }
        }
    }
    //check x
    void SpawnX()
    {
        // The computer's move is the first empty cell scanning top to bottom, left to right, and
        // isCheck stops the outer loop once it is placed; on a full board nothing happens.
        bool isCheck = false;
        for (int i = 0; i < 3; i++)
        {
            if (isCheck)
                break;
            for (int j = 0; j < 3; j++)
            {
                if (_nameDraws[i, j] == null)
                {
                    isCheck = true;
                    _arrSpriteRenderer[i, j].enabled = true;
                    _arrSpriteRenderer[i, j].sprite = _spX;
                    _nameDraws[i, j] = "X";
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Check chéo
    /// </summary>
    void CheckDiagonal()
    {
        String _checkDiagonalOne = null; String _checkDiagonalTwo = null;
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (i == j)
                {
                    _checkDiagonalOne += _nameDraws[i, j];
                }
                if ((i + j) == 2)
                {
                    _checkDiagonalTwo += _nameDraws[i, j];
                }

            }
        }
        if (_checkDiagonalOne == "XXX" || _checkDiagonalOne == "OOO")
        {
            ShowLine(_arrSpriteRenderer[0, 0].transform.position, _arrSpriteRenderer[2, 2].transform.position, _checkDiagonalOne == "OOO");
        }
        if (_checkDiagonalTwo == "XXX" || _checkDiagonalTwo == "OOO")
        {
            ShowLine(_arrSpriteRenderer[0, 2].transform.position, _arrSpriteRenderer[2, 0].transform.position, _checkDiagonalTwo == "OOO");
        }
    }
    /// <summary>
    /// Check cột và hàng
    /// </summary>
    void CheckColAndLine()
    {
        // Null cells add nothing to a string, so a row of X, empty, X builds "XX" and never
        // matches; only three equal marks give "XXX" or "OOO".
        String _checkCol = "";
        String _checkLine = "";
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // For outer index i, [j, i] walks column i while [i, j] walks row i, so both
                // strings are complete together when j reaches 2.
                _checkCol += _nameDraws[j, i];
                _checkLine += _nameDraws[i, j];
                if (j == 2)
                {
                    if (_checkCol.Equals("XXX"))
                    {
                        // The line runs from the first to the last cell of the column or row. If
                        // one pass finds several lines, each one calls ShowLine and the last call
                        // decides the drawn line and its colour.
                        ShowLine(_arrSpriteRenderer[0, i].transform.position, _arrSpriteRenderer[2, i].transform.position, false);
                    }
                    if (_checkCol.Equals("OOO"))
                    {
                        ShowLine(_arrSpriteRenderer[0, i].transform.position, _arrSpriteRenderer[2, i].transform.position, true);
                    }
                    _checkCol = ""; //reset giá trị hàng dọc
                    if (_checkLine.Equals("XXX"))
                    {
                        ShowLine(_arrSpriteRenderer[i, 0].transform.position, _arrSpriteRenderer[i, 2].transform.position, false);
                    }
                    if (_checkLine.Equals("OOO"))
                    {
                        ShowLine(_arrSpriteRenderer[i, 0].transform.position, _arrSpriteRenderer[i, 2].transform.position, true);
                    }
                    _checkLine = ""; //reset giá trị hàng ngang
                }
            }
        }

    }
    void ShowLine(Vector2 startPos, Vector2 endPos, bool _isWin)
    {
        // _isWin true means O made the line: a blue line, a success effect at the centre cell, and
        // the board stays blocked. False gives a red line, a failure effect, and a reset after 0.5
        // seconds.
        _ischeck = true;
        _lineRenderer.enabled = true;
        _lineRenderer.SetPosition(0, startPos);
        _lineRenderer.SetPosition(1, endPos);
        Material mat = _lineRenderer.material;
        if (_isWin)
        {

            mat.color = new Color(54f / 255f, 224f / 255f, 1, 1);
            GameControllers.Instance.EffectCheck(true, _arrSpriteRenderer[1, 1].transform.position, true);
        }
        else
        {
            mat.color = Color.red;
            GameControllers.Instance.EffectCheck(false, _arrSpriteRenderer[1, 1].transform.position, true);
            Invoke("ResetTicTacToe", 0.5f);
        }
        _lineRenderer.material = mat;
    }
}
