using UnityEngine;

public class AutoSpriteSlicer : MonoBehaviour
{
    /// <summary>
    /// Mảng sprite đặt trên đây
    /// </summary>
    public Sprite[] _arrSprite;

    /// <summary>
    /// Theo dõi object trong quá trình chơi và kiểm tra đã xong chưa
    /// </summary>
    public GameObject[,] _arrPicture;

    /// <summary>
    /// Mặc định là 3x3
    /// </summary>
    public int _maxValue = 3;

    /// <summary>
    /// Vỏ Sprite sẽ đc load vào các sprite cắt nhỏ
    /// </summary>
    public GameObject _Sprite;

    /// <summary>
    /// Khoảng cách giữ các sprite theo trục x
    /// </summary>
    private float _valueX;

    /// <summary>
    /// Khoảng cách giữa các sprite theo trục Y
    /// </summary>
    private float _valueY;

    /// <summary>
    /// Theo dõi object đang xử lý
    /// </summary>
    private GameObject _curentObject;

    /// <summary>
    /// Giữ vị trí còn trống
    /// </summary>
    private Vector2 _PosObjectNull;

    /// <summary>
    /// Khi ghép ảnh thì sẽ đổi chỗ cho nhau
    /// </summary>
    private Vector2 _tempPos;

    /// <summary>
    /// Lưu vị trí ban đầu của các đối tượng
    /// </summary>
    private Vector2[,] _arrPosBase;

    /// <summary>
    /// Kiểm tra xem đã hoàn thành chưa
    /// </summary>
    private bool _checkDone;

    /// <summary>
    /// Lưu số ngẫu nhiên nếu mảng bằng giá trị này nghĩa là đã có dữ liệu rồi.
    /// </summary>
    private int[] _tempRd;

    /// <summary>
    /// Arr liên tục thay đổi sau mỗi lần gán .
    /// </summary>
    private Vector2[] _arrPos;

    /// <summary>
    /// Chỉ mục (index)
    /// </summary>
    private int _index;

    /// <summary>
    /// Khởi tạo mặc định
    /// </summary>
    private void Start()
    {
        _arrPicture = new GameObject[_maxValue, _maxValue];
        _arrPosBase = new Vector2[_maxValue, _maxValue];

        //Lấy size của một sprite
        _valueX = _arrSprite[0].bounds.size.x + 0.01f;
        _valueY = _arrSprite[0].bounds.size.y + 0.01f;

        CreateMap();

        //Ngẫu nhiên xáo trộn các sprite thay đổi vị trí
        InIt();
    }

    /// <summary>
    /// Frame
    /// </summary>
    private void Update()
    {
        if (!_checkDone)
        {
            if (Input.GetMouseButtonDown(0))
            {
                _curentObject = ChooseObject();
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (_curentObject != null && Vector2.Distance(_curentObject.transform.position, _PosObjectNull) <= _valueY)
                {
                    _tempPos = _PosObjectNull;
                    _PosObjectNull = _curentObject.transform.position;
                    _curentObject.transform.position = _tempPos;
                }

                //Check xem xếp đúng chưa 
                if (CheckDone())
                {
                    _arrPicture[_maxValue - 1, _maxValue - 1].SetActive(true);
                    _checkDone = true;
                }
            }
        }
    }

    /// <summary>
    /// Load vỏ sprite vào các sprite cắt nhỏ
    /// </summary>
    private void CreateMap()
    {
        int index = 0;

        float posX = -_valueX;
        float posY = _valueY;

        for (int i = 0; i < _maxValue; i++)
        {
            for (int j = 0; j < _maxValue; j++)
            {

                //Khởi tạo các object với vị trí tương ứng
                _arrPosBase[i, j] = new Vector2(posX, posY);
                _arrPicture[i, j] = Instantiate(_Sprite, _arrPosBase[i, j], Quaternion.identity);
                _arrPicture[i, j].name = i.ToString() + j.ToString();
                _arrPicture[i, j].transform.SetParent(this.transform);
                _arrPicture[i, j].GetComponent<SpriteRenderer>().sprite = _arrSprite[index];

                index++;

                if (i == _maxValue - 1 && j == _maxValue - 1)
                {
                    //Chỗ trống ở vị trí MaxX, MaxY
                    _arrPicture[i, j].SetActive(false);
                    _PosObjectNull = new Vector2(posX, posY);
                    _arrPicture[i, j].transform.SetParent(null);
                }
                posX += _valueX;
            }

            posY -= _valueY;
            posX = -_valueX;
        }
    }

    /// <summary>
    /// Lấy object đang chọn
    /// </summary>
    public static GameObject ChooseObject()
    {
        Vector2 screenPosition;
        RaycastHit2D hit;

        if (Input.touchCount <= 1)
        {
            screenPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        else
        {
            Touch currentTouch = Input.GetTouch(Input.touchCount - 1);
            screenPosition = new Vector2(currentTouch.position.x, currentTouch.position.y);
        }


        hit = Raycast2DWithOrder(Camera.main.ScreenToWorldPoint(screenPosition), Vector2.zero, Mathf.Infinity, Physics2D.DefaultRaycastLayers);

        if (hit)
        {
            return hit.transform.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Phát hiện chạm vào sprite 2 D. 
    /// </summary>
    private static RaycastHit2D Raycast2DWithOrder(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = Physics2D.DefaultRaycastLayers)
    {
        RaycastHit2D[] hits2D = Physics2D.RaycastAll(origin, direction, distance, layerMask);

        if (hits2D.Length > 0)
        {
            int result = 0;
            int maxLayerID = int.MaxValue;
            int maxOrder = int.MaxValue;

            for (int i = 0; i < hits2D.Length; i++)
            {
                SpriteRenderer spriteRenderer = hits2D[i].transform.GetComponent<SpriteRenderer>();

                // We can't sort if it's not a sprite
                if (spriteRenderer == null)
                    break;

                int currentLayerID = spriteRenderer.sortingLayerID;

                if (currentLayerID < maxLayerID)
                {
                    maxLayerID = currentLayerID;
                    result = i;
                    maxOrder = spriteRenderer.sortingOrder;
                }
                else if (currentLayerID == maxLayerID)
                {
                    if (spriteRenderer.sortingOrder > maxOrder)
                    {
                        result = i;
                        maxOrder = spriteRenderer.sortingOrder;
                    }
                }
            }

            return hits2D[result];
        }
        else
        {
            return Physics2D.Raycast(origin, direction, distance, layerMask);
        }
    }//endof Raycast2DWithOrder

    /// <summary>
    /// Random 1 số từ 0 đến transfrom child count - 1
    /// </summary>
    private void RandomNum()
    {
        if (_index < transform.childCount)
        {
            int tempRd = UnityEngine.Random.Range(0, transform.childCount);

            //Check trùng ... nếu trùng cho chạy lại hàm cho đến khi ko trùng
            for (int j = 0; j < transform.childCount; j++)
            {
                if (_tempRd[j] == tempRd) return;
            }

            _tempRd[_index] = tempRd;
            _index += 1;
        }
    }

    /// <summary>
    /// Ngẫu nhiên vị trí của các sprite
    /// </summary>
    private void RandomPos()
    {
        _index = 0;
        while (_index < transform.childCount)
        {
            RandomNum();
        }

        // With the gap in its home corner only an even number of inversions can be solved, so an
        // odd layout swaps its first two tiles.
        int inversions = 0;
        for (int j = 0; j < _tempRd.Length; j++)
        {
            for (int k = j + 1; k < _tempRd.Length; k++)
            {
                if (_tempRd[j] > _tempRd[k]) inversions++;
            }
        }
        if (inversions % 2 == 1)
        {
            int temp = _tempRd[0];
            _tempRd[0] = _tempRd[1];
            _tempRd[1] = temp;
        }

        for (int j = 0; j < _arrPos.Length; j++)
        {
            transform.GetChild(_tempRd[j]).transform.position = _arrPos[j];
        }
    }

    /// <summary>
    /// Khời tạo vị trí ngẫu nhiên
    /// </summary>
    private void InIt()
    {
        _arrPos = new Vector2[transform.childCount];
        _tempRd = new int[_arrPos.Length];

        for (int j = 0; j < _arrPos.Length; j++)
        {
            //khởi tạo vị trí thông qua vị trí trên component transform
            _arrPos[j] = transform.GetChild(j).transform.position;
            _tempRd[j] = -1;
        }

        RandomPos();
    }

    /// <summary>
    /// Check đã sắp xếp đúng vị trí ban đầu chưa
    /// </summary>
    private bool CheckDone()
    {
        bool check = true;
        for (int i = 0; i < _maxValue; i++)
        {
            for (int j = 0; j < _maxValue; j++)
            {
                if (Vector2.Distance(_arrPicture[i, j].transform.position, _arrPosBase[i, j]) > 0.5f)
                {
                    check = false;
                    break;
                }
            }
        }
        return check;
    }
}
