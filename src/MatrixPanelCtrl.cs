/*
 * Builds the teleport-array list. Init caches the MatrixPanelManager on the same object. Refresh
 * clears the Content children, then adds one MatrixItem per matrix table row, labelled with that
 * row's map name. An item gets the row's Id only if the player's completed list has an entry whose
 * Id and Npcid equal the row's ReBID and NpcId; otherwise its ID stays 0. Back clears NpcID and
 * hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatrixPanelCtrl : MonoBehaviour
{
    public MatrixPanelManager MatrixPanelmanager;
    public int NpcID;

    public void Init()
    {
        MatrixPanelmanager = gameObject.GetComponent<MatrixPanelManager>();
    }
    // 返回
    public void Back()
    {
        NpcID = 0;
        gameObject.SetActive(false);
    }
    // 刷新传送阵列表: 修复完成的传送阵可用, 其余ID为0
    public void Refresh()
    {
        for (int i = 0; i < MatrixPanelmanager.MatrixPanelview.Content.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount and GetChild(i) stay
            // stable while this loop runs, and the old items are still present beside the new ones
            // until then.
            Destroy(MatrixPanelmanager.MatrixPanelview.Content.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < DataManager._Instance.matrix.Count; i++)
        {
            GameObject item = Instantiate(MatrixPanelmanager.MatrixPanelview.MatrixItem, MatrixPanelmanager.MatrixPanelview.Content.transform);
            // 0 is the default for a row with no matching completed entry.
            item.GetComponent<MatrixItem>().ID = 0;
            for (int j = 0; j < UiManager._Instance.playerdata.completed.Count; j++)
            {
                if (UiManager._Instance.playerdata.completed[j].Id == DataManager._Instance.matrix[i].ReBID && UiManager._Instance.playerdata.completed[j].Npcid == DataManager._Instance.matrix[i].NpcId)
                {
                    item.GetComponent<MatrixItem>().ID = DataManager._Instance.matrix[i].Id;
                    break;
                }
            }
            for (int j = 0; j < DataManager._Instance.map.Count; j++)
            {
                if (DataManager._Instance.map[j].Id == DataManager._Instance.matrix[i].MapId)
                {
                    // If no map row has the matrix row's MapId, the Text keeps the prefab's text.
                    item.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.map[j].NameTX);
                    break;
                }
            }
        }
    }
}
