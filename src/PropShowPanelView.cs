/*
 * Holds the four display controls of an item detail panel, found by path under Bg after Init takes
 * the PropShowPanelManager from the same GameObject.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PropShowPanelView : MonoBehaviour
{
    public PropShowPanelManager PropShowPanelmanager;
    public void Init()
    {
        PropShowPanelmanager = this.gameObject.GetComponent<PropShowPanelManager>();
        //组件查找
        FindUI();
        //事件绑定
        EventBind();

    }
    public Text Des;
    public Text Name;
    public Text Type;
    public Image Icon;

    public void FindUI()
    {
        Des = transform.Find("Bg/Des").GetComponent<Text>();
        Name = transform.Find("Bg/Name").GetComponent<Text>();
        Type = transform.Find("Bg/Type").GetComponent<Text>();
        Icon = transform.Find("Bg/Icon").GetComponent<Image>();
    }
    /// <summary>
    /// No listeners are added, so no button on this panel is wired here.
    /// </summary>
    public void EventBind()
	{

    }
}
