using UnityEngine;

public class loadingEnable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("dispear", 2f);
    }
    void dispear()
    {
        gameObject.SetActive(false);
    }

}
