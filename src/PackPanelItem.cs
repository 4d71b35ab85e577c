using UnityEngine;

public class PackPanelItem : MonoBehaviour
{
    public int str;
    public int Num;
    // 1 背包 2 箱子 3 宠物
    public int Their;
    public int BuildID;
    public bool iskia;
}
