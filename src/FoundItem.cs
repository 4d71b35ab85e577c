/*
 * Button script whose click handler is empty, so clicks do nothing; str and type are not read.
 */
using UnityEngine;
using UnityEngine.UI;
public class FoundItem : MonoBehaviour
{
    public int str;
    public int type;
    private Button Btn;
    void Start()
    {
        Btn = gameObject.GetComponent<Button>();
        Btn.onClick.AddListener(OnClick);
    }
    public void OnClick()
    {
        
    }
}
