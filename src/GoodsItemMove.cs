using UnityEngine;

public class GoodsItemMove : MonoBehaviour
{
    public int str;
    public int ItemId;
    public int ItemType;
}
