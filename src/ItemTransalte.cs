/*
 * Applies a replacement once in Start, only when the language type and LanguageManager.isChinese
 * disagree: type 1 with isChinese false, or another type with isChinese true. It sets any Text to
 * transstr, switching to LanguageManager's font when one is set, and puts trancsprite on an Image
 * or RawImage when assigned.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemTransalte : MonoBehaviour
{
    public string transstr;
   public Sprite trancsprite;
    // Start is called before the first frame update
    void Start()
    {
        
        if(LanguageManager.getLanguageType()!=1&&!LanguageManager._instance.isChinese)
        {
            return;
        }
        if (LanguageManager.getLanguageType()==1&&LanguageManager._instance.isChinese)
        {
            return;
        }
        if (gameObject.GetComponent<Text>())
        {
           Text text= gameObject.GetComponent<Text>();
            if (text.font!= LanguageManager._instance.font&&LanguageManager._instance.font)
            {
                text.font = LanguageManager._instance.font;
            }
            gameObject.GetComponent<Text>().text=transstr;
        }
        if (gameObject.GetComponent<Image>()&&trancsprite)
        {
            gameObject.GetComponent<Image>().sprite = trancsprite;
        }
        if (gameObject.GetComponent<RawImage>() && trancsprite)
        {
            gameObject.GetComponent<RawImage>().texture = trancsprite.texture;
        }
       

       
        
    }
}
