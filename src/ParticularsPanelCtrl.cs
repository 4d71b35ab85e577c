using UnityEngine;

public class ParticularsPanelCtrl : MonoBehaviour
{
    /// <summary>
    /// 主控制器
    /// </summary>
    public ParticularsPanelManager ParticularsPanelmanager;   

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        ParticularsPanelmanager = this.gameObject.GetComponent<ParticularsPanelManager>();
    }

    /// <summary>
    ///返回
    /// </summary>
    public void Back()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新页面
    /// </summary>
    public void Refresh()
    {
       
    }
    
}
