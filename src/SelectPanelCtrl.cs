/*
 * Builds a list of selectable server entries from DataManager's server table and can hide the
 * panel. Init must run first so that SelectPanelmanager is set before Refresh reads the view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class SelectPanelCtrl : MonoBehaviour
{
    public SelectPanelManager SelectPanelmanager;
    public void Init()
    {
        SelectPanelmanager = this.gameObject.GetComponent<SelectPanelManager>();
    }
    public void Refresh()
    {
        // Clearing first keeps repeated Refresh calls from stacking entries. Destroy is deferred
        // to the end of the frame, so old and new children briefly share Content.
        Eliminate();
        for (int i = 0; i < DataManager._Instance.server.Count; i++)
        {
            // One entry per server, in table order. The name goes to the child named Text and the
            // id to ResgisterItem.str.
            GameObject Item = Instantiate(SelectPanelmanager.SelectPanelview.RegisterItem, SelectPanelmanager.SelectPanelview.Content.transform);
            Item.transform.Find("Text").GetComponent<Text>().text = DataManager._Instance.server[i].ServerName;
            Item.GetComponent<ResgisterItem>().str = DataManager._Instance.server[i].ServerId;
        }
    }
    public void Eliminate()
    {
        // Because Destroy takes effect after the frame, childCount stays fixed during this loop
        // and index i reaches every child.
        for (int i = 0; i < SelectPanelmanager.SelectPanelview.Content.transform.childCount; i++)
        {
            Destroy(SelectPanelmanager.SelectPanelview.Content.transform.GetChild(i).gameObject);
        }
    }
    public void Back()
    {
        this.gameObject.SetActive(false);
    }
}
