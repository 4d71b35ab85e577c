using UnityEngine;

public class MetroPanelCtrl : MonoBehaviour
{
    public MetroPanelManager MetroPanelmanager;
    public GameObject JC;

    public void Init()
    {
        MetroPanelmanager = gameObject.GetComponent<MetroPanelManager>();
    }
    // 返回
    public void Back()
    {
        JC = null;
        gameObject.SetActive(false);
    }
    // 刷新站点
    public void Refresh()
    {
    }
}
