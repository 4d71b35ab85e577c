using System;
using UnityEngine;

/// <summary>
/// 用户模型
/// </summary>
public class BeseModel
{
    /// <summary>
    /// 用户ID
    /// </summary>
    public string userId;

    public BeseModel(string userId)
    {
        this.userId=userId;
    }
}
/// <summary>
/// 节点信息
/// </summary>
public class Location
{
    public int id;
    public string Name;//节点名称

    public int LocationX;//位置

    public int LocationY;//位置

    public int LocationZ;//位置

    public string RespurcesName;//资源点名称

    public string Des;//资源点描述

}

/// <summary>
/// 配置表
/// </summary>
public class Config
{
    public int id;

    public string Model_Name;//模型名称
    
    public int Type;//类型
    
    public float AreaX;//位置
    
    public float AreaY;//位置
    
    public int ColliderId;//碰撞器id
    
    public int StructureId;//结构Id
    
    public int AttributeId;//属性Id
    
    public int ButtonId;//按钮id
    
    public int Category;//分类32:果树
    
    public int ActionId;//动效id
    
    public bool Response;//被触发后消失
    
    public int MakeGroup;//组合编号

    public int Grid;//格子
}

/// <summary>
/// 按钮表
/// </summary>
public class button
{
    public int Id;

    public int Type;//按钮类型
    
    public int IconId;//关联图标ID

    public int Name;//按钮名称ID

}

/// <summary>
/// 图标表
/// </summary>
public class Icon
{
    public int Id;

    public string Picture;//图标ID
    
    public int Name;//图标名称
}

/// <summary>
/// 属性表
/// </summary>
public class Item
{
    public int Id;

    public int Type;//类型

    public int NameTX;//属性名称

    public int KindId;//分类

    public int IconId;//图标

    public int ObjectId;//关联预设

    public int Aera;//可放置区域

    public int PropAId;//属性A 名称

    public int PropAQTY;//属性A数值

    public int PropBId;//属性B 名称

    public int PropBQTY;//属性B数值

    public int PropCId;//属性C 名称

    public int PropCQTY;//属性C数值

    public int PropDId;//属性D 名称

    public int PropDQTY;//属性D数值

    public int PropEId;//属性E 名称

    public int PropEQTY;//属性E数值

    public int PropFId;//属性F 名称

    public int PropFQTY;//属性F数值

    public int Quota;//可持有数量（每格可放上限）

    public int BookId;//图鉴详情
}
