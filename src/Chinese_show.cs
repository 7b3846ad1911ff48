/*
 * Shows or hides its GameObject by language: chinese_show objects stay active only when
 * LanguageManager.getLanguageType() returns 1, english_show objects only when it returns anything
 * else. The check runs in Start and again on every enable.
 */
using UnityEngine;

public class Chinese_show : MonoBehaviour
{
    public enum showType
    {
        chinese_show, english_show
    }
    public showType chinaShow=showType.chinese_show;
    void Start()
    {
        showorhide();
    }
    private void OnEnable()
    {
        showorhide();

    }
    public void showorhide()
    {
        if (chinaShow == showType.chinese_show)
        {
            if (LanguageManager.getLanguageType() == 1)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        if (chinaShow == showType.english_show)
        {

            if (LanguageManager.getLanguageType() == 1)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }

        }
        


    }
}
