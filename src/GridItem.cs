using UnityEngine;

public class GridItem : MonoBehaviour
{
    public int Id;
    // 1 背包 2 箱子 3 宠物
    public int Type;
}
