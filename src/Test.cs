/*
 * Runs a peg-jumping board. CreateMap lays out (_maxValue - 1) columns by _maxValue rows of base
 * tiles and pegs one unit apart, leaving one hole. Pressing a peg records its grid cell and world
 * position. Releasing it over an empty cell two steps away in any of eight directions, with a peg
 * in between, hides the source and middle pegs and shows the destination. The dragged object
 * always returns to its press position afterwards, because the board state is held in which pegs
 * are active.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public GameObject _objectDone;
    public GameObject _base;
    /// <summary>
    /// Indexed [column, row]: x grows with the first index and y with the second.
    /// </summary>
    public GameObject[,] _arrObject;
    public GameObject[,] _arrBase;
    public int _maxValue;
    float _startPosX = -2;
    float _startPosY = -4;
    float _tempPosStartY;
    void Start()
    {
        // Both arrays are (_maxValue - 1) by _maxValue, so _maxValue must be at least 2.
        _arrObject = new GameObject[_maxValue - 1, _maxValue];
        _arrBase = new GameObject[_maxValue - 1, _maxValue];
        _tempPosStartY = _startPosY;
        CreateMap();
    }
    void Update()
    {
        if (GameControllers.Instance._curentObject != null)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The cell is found first and the position saved before any drag, so Process_1
                // knows both the source and where to return the object.
                DetectPosInArr(GameControllers.Instance._curentObject);
                _tempPos = GameControllers.Instance._curentObject.transform.position;
            }
            if (Input.GetMouseButtonUp(0))
            {
                Process_1();
            }
        }

    }

    void CreateMap()
    {
        for (int i = 0; i < _maxValue - 1; i++)
        {

            for (int j = 0; j < _maxValue; j++)
            {
                // Positions start at (-2, -4), and each row step adds 1 to y while each column
                // step adds 1 to x; with _maxValue 5 that gives 4 columns at x -2 to 1 and 5 rows
                // at y -4 to 0.
                _arrBase[i, j] = Instantiate(_base, new Vector2(_startPosX, _startPosY), Quaternion.identity);
                _arrObject[i, j] = Instantiate(_objectDone, new Vector2(_startPosX, _startPosY), Quaternion.identity);
                // Names are the two indices joined as text, such as 23 for [2, 3], and
                // DetectPosInArr finds a peg by this name.
                _arrObject[i, j].name = i + "" + j;
                if (i == _maxValue - 2 && j == 0)
                {
                    // The starting hole is the bottom cell of the last column.
                    _arrObject[i, j].SetActive(false);
                }
                _startPosY += 1;
            }
            _startPosX += 1;
            _startPosY = _tempPosStartY;
        }
    }
    Vector2 _tempPosArrElement;
    void DetectPosInArr(GameObject _object)
    {
        // Records the cell whose peg name matches the pressed object; if nothing matches, the cell
        // from the previous press stays.
        for (int i = 0; i < _maxValue - 1; i++)
        {
            for (int j = 0; j < _maxValue; j++)
            {
                if (_arrObject[i, j] != null)
                {
                    if (_object.name.Equals(_arrObject[i, j].name))
                    {
                        _tempPosArrElement = new Vector2(i, j);
                    }
                }
            }
        }
    }
    Vector2 _tempPos;
    void Process_1()
    {
        int tempX = (int)_tempPosArrElement.x;
        int tempY = (int)_tempPosArrElement.y;
        // Steps of 2 visit the eight cells two away plus the source itself, which never passes the
        // test because it is active.
        for (int i = tempX - 2; i <= tempX + 2; i = i + 2)
        {
            for (int j = tempY - 2; j <= tempY + 2; j = j + 2)
            {
                if ((i >= 0 && i < _maxValue - 1) && (j >= 0 && j < _maxValue))
                {
                    if (_arrObject[i, j] != null && _arrBase[i, j] != null)
                    {
                        if (!_arrObject[i, j].activeSelf && Vector2.Distance(_arrBase[i, j].transform.position, GameControllers.Instance._curentObject.transform.position) < 0.5f)
                        {
                            int middleX = 0;
                            int middleY = 0;
                            // The middle cell lies halfway between source and destination: source
                            // (2, 3) and destination (2, 1) keep middleX at 2 and make middleY 2,
                            // giving (2, 2).
                            if (i < tempX)
                            {
                                middleX = i + 1;
                            }
                            else if (i > tempX)
                            {
                                middleX = i - 1;
                            }
                            else
                            {
                                middleX = i;
                            }
                            if (j < tempY)
                            {
                                middleY = j + 1;
                            }
                            else if (j > tempY)
                            {
                                middleY = j - 1;
                            }
                            else
                            {
                                middleY = j;
                            }
                            // A jump needs a peg in the middle; the source peg disappears, the
                            // destination peg appears and the jumped peg is removed.
                            if (_arrObject[middleX, middleY].activeSelf)
                            {
                                _arrObject[tempX, tempY].SetActive(false);
                                _arrObject[i, j].SetActive(true);
                                _arrObject[middleX, middleY].SetActive(false);
                            }
                        }
                    }
                }
            }
        }
        // After a successful jump, the peg at this position is now hidden.
        GameControllers.Instance._curentObject.transform.position = _tempPos;
    }
    void Process_2()
    {
        // Uses the same move rule over the eight cells one step away. For every such cell the
        // in-between cell works out to the source itself, so a move simply shifts the peg into an
        // empty neighbour.
        int tempX = (int)_tempPosArrElement.x;
        int tempY = (int)_tempPosArrElement.y;

        for (int i = tempX - 1; i <= tempX + 1; i++)
        {
            for (int j = tempY - 1; j <= tempY + 1; j++)
            {
                if ((i >= 0 && i < _maxValue - 1) && (j >= 0 && j < _maxValue))
                {
                    if (_arrObject[i, j] != null && _arrBase[i, j] != null)
                    {
                        if (!_arrObject[i, j].activeSelf && Vector2.Distance(_arrBase[i, j].transform.position, GameControllers.Instance._curentObject.transform.position) < 0.5f)
                        {
                            int middleX = 0;
                            int middleY = 0;
                            if (i < tempX)
                            {
                                middleX = i + 1;
                            }
                            else if (i > tempX)
                            {
                                middleX = i - 1;
                            }
                            else
                            {
                                middleX = i;
                            }
                            if (j < tempY)
                            {
                                middleY = j + 1;
                            }
                            else if (j > tempY)
                            {
                                middleY = j - 1;
                            }
                            else
                            {
                                middleY = j;
                            }
                            if (_arrObject[middleX, middleY].activeSelf)
                            {
                                _arrObject[tempX, tempY].SetActive(false);
                                _arrObject[i, j].SetActive(true);
                                _arrObject[middleX, middleY].SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }
}
