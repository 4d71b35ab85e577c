/*
 * Builds one item per face entry under the view's HeadIcon object. Refresh first clears earlier
 * items with Eliminate, then stores each face Id in the item's str field and looks up its sprite
 * in the icon table. Init must run first, because Refresh and Eliminate read HeadPanelmanager.
 * Back only hides the panel.
 */
using UnityEngine;

public class HeadPanelCtrl : MonoBehaviour
{
    public HeadPanelManager HeadPanelmanager;

    public void Init()
    {
        HeadPanelmanager = gameObject.GetComponent<HeadPanelManager>();
    }
    public void Back()
    {
        gameObject.SetActive(false);
    }
    public void Refresh()
    {
        Eliminate();
        for (int i = 0; i < DataManager._Instance.face.Count; i++)
        {

            GameObject HeadPanelItem = Instantiate(HeadPanelmanager.HeadPanelview.HeadPanelItem, HeadPanelmanager.HeadPanelview.HeadIcon.transform);
            HeadPanelItem.GetComponent<HeadPanelItem>().str = DataManager._Instance.face[i].Id;
            for (int j = 0; j < DataManager._Instance.icon.Count; j++)
            {
                if (DataManager._Instance.icon[j].Id == DataManager._Instance.face[i].IconId)
                {
                    // Every matching icon entry loads its Picture path. The last sprite named
                    // Name.ToString() is set on the item's "Image" child; if none match, the
                    // prefab sprite stays.
                    Sprite[] sprites = Resources.LoadAll<Sprite>(DataManager._Instance.icon[j].Picture);

                    foreach (Sprite sprite in sprites)
                    {

                        if (sprite.name == DataManager._Instance.icon[j].Name.ToString())
                        {
                            HeadPanelItem.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = sprite;
                        }
                    }
                }
            }
        }
    }
    public void Eliminate()
    {
        for (int i =0; i< HeadPanelmanager.HeadPanelview.HeadIcon.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so indexing by i stays valid throughout
            // the loop.
            Destroy(HeadPanelmanager.HeadPanelview.HeadIcon.transform.GetChild(i).gameObject);
        }
    }
}
