/*
 * Sets up a trader panel: Init takes the PedlarPanelManager from this GameObject, FindUI locates
 * the title, tips, close and ad buttons and the Content container, and EventBind routes the two
 * buttons to the manager's controller.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PedlarPanelView : MonoBehaviour
{
    public PedlarPanelManager PedlarPanelmanager;
    public Button ON;
    public Text Title;
    public Text Tips;
    public GameObject PedlarItem;
    public GameObject Content;
    public Button AD;
    public void Init()
    {
        PedlarPanelmanager = this.gameObject.GetComponent<PedlarPanelManager>();
        //组件查找
        FindUI();
        //事件绑定
        EventBind();
    }
    //组件查找
    public void FindUI()
    {
        Title = transform.Find("Bg/Title").GetComponent<Text>();
        Tips = transform.Find("Bg/Tips").GetComponent<Text>();
        ON = transform.Find("Bg/ON").GetComponent<Button>();
        AD = transform.Find("Bg/AD").GetComponent<Button>();
        // The ad button's label is set once here from Tools.StrHin with key 698.
        AD.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(698);
        // Resources.Load gives a prefab template, not a scene object, and the as cast yields null
        // if nothing named PedlarItem loads as a GameObject.
        PedlarItem = Resources.Load("PedlarItem") as GameObject;
        Content = transform.Find("Bg/Content").gameObject;
    }
    //事件绑定
    public void EventBind()
    {
        ON.onClick.AddListener(PedlarPanelmanager.PedlarPanelctrl.Back);
        AD.onClick.AddListener(PedlarPanelmanager.PedlarPanelctrl.ADgo);
    }
}
