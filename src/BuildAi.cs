/*
 * Holds inspector-set ids, a rebuild id and a response flag for a buildable object; it has no
 * behaviour.
 */
using UnityEngine;

public class BuildAi : MonoBehaviour
{
    public int Id;//自身ID
    public int Type;//采集物类型
    public int Category;//采集物分类
    public int Name;//名称
    public int ReBuildId;//重生ID
    public bool isResponse;//是否响应
}
