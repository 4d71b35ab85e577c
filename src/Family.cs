/*
 * Plain data holder of integer fields only, with no methods or checks.
 */
using UnityEngine;

public class Family {
    public int Id;
    public int NameTX;
    public int ShowTX;
    public int CNpcID;
    public int NpcID;
    public int BedReB;
    public int Bed;
    public int RelaxReB;
    public int Relax;
    public int Buff;
    public int RecGold;
    public int PayGold;
    public int State;
    public int WgWay;  // 喂给宝宝（我的家庭)
    public int WbWay;  // 喂给宝宝（他人的家庭)
    public int RgWay; //欣赏和放松宝宝（我的家庭)
    public int RbWay; //欣赏和放松宝宝（他人的家庭)
    public int SgWay; //使用道具（我的家庭）
    public int SbWay; //使用道具（他人的家庭)

    public int Type; //家庭类型
    /// <summary>
    /// Px, Py, Pz and Tr are integers, so any coordinates kept here hold whole units only.
    /// </summary>
    public int Px;
    public int Py;
    public int Pz;
    public int Tr;
}
