/*
 * One save slot: its id, whether it has been started, its name, face icon id and map ids, plus one
 * list for each kind of saved player state. Every list is created empty when the object is built,
 * so code can add to a fresh slot without null checks; neither constructor touches the lists.
 * Other code reads the character through AcctonArchive[0], so a slot in use needs at least one
 * Archive in that list.
 */
using System.Collections.Generic;

/// <summary>
/// 存档
/// </summary>
public class Data
{
    public int Id;
    public int Type;//0 空 1 已开始
    public string DaName;
    public int Face;//头像
    public int MapId;
    public int AcctonMapId;
    public List<Archive> AcctonArchive = new List<Archive>();
    public List<AcctonTool> AcctonTool = new List<AcctonTool>();
    public List<AcctonWeapon> AcctonWeapon = new List<AcctonWeapon>();
    public List<AcctonSuit> AcctonSuit = new List<AcctonSuit>();
    public List<AcctonBack> AcctonBack = new List<AcctonBack>();
    public List<AcctonCar> AcctonCar = new List<AcctonCar>();
    public List<AcctonPet> AcctonPet = new List<AcctonPet>();
    public List<AcctonBook> AcctonBook = new List<AcctonBook>();
    public List<AcctonTree> AcctonTree = new List<AcctonTree>();
    public List<AcctonProp> AcctonProp = new List<AcctonProp>();
    public List<PetGrid> petGrid = new List<PetGrid>();
    public List<Completed> completed = new List<Completed>();
    public List<ShopInn> shopinn = new List<ShopInn>();
    public List<PlayrTask> PlayrTask = new List<PlayrTask>();
    public List<StorageNumber> PlayerStorageNumber = new List<StorageNumber>();
    public List<TypeStorageNumber> PlayerTypeStorageNumber = new List<TypeStorageNumber>();
    public List<MapProp> AcctonCurretMap = new List<MapProp>();
    public List<TalentData> Talentdata = new List<TalentData>();
    public List<FriendData> Frienddata = new List<FriendData>();
    public List<MapPn> mapPn = new List<MapPn>();
    public List<MyFamily> myfamily = new List<MyFamily>();
    public List<Architecture> PlayerArchitecture = new List<Architecture>();
    public List<MailData> maildata = new List<MailData>();
    public List<PlayerBuff> PlayerBuff = new List<PlayerBuff>();

    public Data()
    {
    }

    public Data(int id, int type, string daName, int x)
    {
        Id = id;
        Type = type;
        DaName = daName;
        // The fourth argument x becomes Face; HeadPanelItem later stores a face row's IconId in
        // this field.
        Face = x;
    }
}
