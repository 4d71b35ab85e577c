/*
 * Locates a single Slider under Bg after Init takes the ReadPanelManager from this GameObject;
 * EventBind adds no listeners, so nothing here reacts to the slider.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ReadPanelView : MonoBehaviour
{
    public ReadPanelManager ReadPanelmanager;
    public Slider Slider;
    public void Init()
    {
        ReadPanelmanager = this.gameObject.GetComponent<ReadPanelManager>();
        //组件查找
        FindUI();
        //事件绑定
        EventBind();
    }
    public void FindUI() 
	{
        Slider = transform.Find("Bg/Slider").GetComponent<Slider>();
    }
    public void EventBind()
    {

    }
}
