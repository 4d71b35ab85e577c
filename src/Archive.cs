/*
 * Plain record of one character: level and experience, health, stamina, resources, equipped item
 * ids, shortcuts, position, and audio and light settings. The parameterless constructor leaves
 * every field at its default, which gives a JSON reader an empty record to fill. The second
 * constructor starts a new character: it copies the given name, resources, level, settings and
 * grid count, then applies fixed starting values for everything else.
 */
using System;

/// <summary>
/// 角色数据
/// </summary>
public class Archive
{
    public string PlayerName;
    public string PlayerSence;//所在场景
    public int LV;
    public int MaxLV;
    public int Exp;
    public int MaxExp;
    public int Hp;
    public int MaxHp;
    public int PlayerPower;//体力
    public int MaxPlayerPower;
    public int Attack;
    public int Gold;
    public int Crystal;
    public int Food;
    public int Ore;
    public int Wood;
    public int Mw;//名望
    public int Cn;
    public int Ch;//称号
    public int GuideId;
    public int GuidePar;
    public int GridNumber;//背包格子
    public int Petgrid;//宠物格子
    public int MaxPile;//堆叠上限增加
    public int DjMaxNum;
    public int ShortcutA;
    public int ShortcutB;//负数 未解锁
    public int ShortcutAGrid;
    public int ShortcutBGrid;
    public int Weapon;//1 空手
    public int WeaponType;
    public int Clothing;
    public int Back;
    public int Tool;
    public int Car;
    public int Pet;
    public int DorN;//昼夜
    public int Eff;
    public int onMet;
    public int toMID;
    public float PlaceX;
    public float PlaceY;
    public float PlaceZ;
    public float speed;
    public float MaxAttRange;
    public float Music;
    public float Sound;
    public float Light;
    public bool isMount;
    public DateTime ByTime;

    public Archive()
    {
    }

    public Archive(string playerName, int food, int ore, int wood, int gold, int crystal, int lv, float music, float light, float sound, int gridNumber)
    {
        PlayerName = playerName;
        Food = food;
        Ore = ore;
        Wood = wood;
        Gold = gold;
        Crystal = crystal;
        LV = lv;
        Music = music;
        Light = light;
        Sound = sound;
        GridNumber = gridNumber;

        // A new character starts in scene "Main" at (36, 2, 38), with level cap 10, guide step 1,
        // weapon and clothing id 1 and title 45.
        PlayerSence = "Main";
        PlaceX = 36f;
        PlaceY = 2.0f;
        PlaceZ = 38f;
        MaxLV = 10;
        GuideId = 1;
        Weapon = 1;
        Clothing = 1;
        Car = 0;
        Pet = 0;
        Cn = 0;
        Ch = 45;
        MaxPile = 0;
        // -1 is negative, so the second shortcut starts locked.
        ShortcutB = -1;
        speed = 4.0f;
        MaxAttRange = 5f;
    }
}
