/*
 * Static helpers for inventory bookkeeping, rebuilding the player's model, and on-screen hint
 * popups. Two data sources are shared by every method: UiManager._Instance.playerdata holds the
 * bag (AcctonProp), the storage containers (PlayerArchitecture) and the live archive
 * (AcctonArchive[0]), and DataManager._Instance holds the lookup tables and the saved accounts in
 * Curret. Inventory methods find stacks by item Id or by slot Num, change Quantity, and remove a
 * stack from its list once it is used up. Popup methods instantiate a prefab from Resources under
 * the canvas or a world object, fill its Text, and place it. The static fields tisnum and Gain
 * carry hint state between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 脚本中的全局静态工具
/// </summary>
public partial class Tools : MonoBehaviour
{
    #region 全局静态方法
    /// <summary>
    /// 玩家消耗道具
    /// </summary>
    public static void PlayerCosProp(int PropId, int PropNum)
    {
        // num is the amount still to remove and shrinks as stacks are drained; for example, with
        // two matching stacks of 5 and 4 and PropNum 7, the first stack is removed and num drops
        // to 2, then the second stack is reduced to 2 and the method returns.
        int num = PropNum;

        for (int i = 0; i < UiManager._Instance.playerdata.AcctonProp.Count; i++)
        {
            if (UiManager._Instance.playerdata.AcctonProp[i].Id == PropId)
            {
                // A stack that can cover the rest of the request ends the search here, so later
                // matching stacks are left untouched.
                if (UiManager._Instance.playerdata.AcctonProp[i].Quantity >= num)
                {
                    UiManager._Instance.playerdata.AcctonProp[i].Quantity -= num;
                    num = 0;

                    // The stack is dropped once it reaches zero, so the bag never keeps an empty
                    // entry; with PropNum 0 the first matching stack only loses its entry if it
                    // already held less than 1.
                    if (UiManager._Instance.playerdata.AcctonProp[i].Quantity < 1)
                    {
                        UiManager._Instance.playerdata.AcctonProp.Remove(UiManager._Instance.playerdata.AcctonProp[i]);
                    }
                    return;
                }

                // This stack is too small, so all of it is used up and the remainder goes on to
                // the next matching stack.
                num -= UiManager._Instance.playerdata.AcctonProp[i].Quantity;

                UiManager._Instance.playerdata.AcctonProp.Remove(UiManager._Instance.playerdata.AcctonProp[i]);
                // The removal shifts later entries down by one, so the index is stepped back to
                // avoid skipping the entry that moved into slot i.
                i--;
            }
        }

        // When the bag held fewer than requested, every matching stack has already been removed by
        // this point and only a log line records the shortfall.
        if (num > 0)
        {
            Debug.Log("背包道具不够");
        }
    }
   
    /// <summary>
    /// 刷新玩家参数
    /// </summary>
    public static void PlayerHZ()
    {
        //刷新坐标
        UiManager._Instance.playerdata.AcctonArchive[0].PlaceX = UiManager._Instance.player.transform.position.x;
        // The current world position is copied into the archive before the model is torn down and
        // rebuilt.
        UiManager._Instance.playerdata.AcctonArchive[0].PlaceY = UiManager._Instance.player.transform.position.y;
        UiManager._Instance.playerdata.AcctonArchive[0].PlaceZ = UiManager._Instance.player.transform.position.z;
        //刷新场景中玩家
        for (int i = 0; i < UiManager._Instance.player.transform.childCount; i++)
        {
            // Every child except the Laser, Li and Find objects is destroyed, so the rebuild below
            // starts from a bare player root. Destroy takes effect at the end of the frame, so
            // childCount and the GetChild indices stay the same for the whole loop.
            if (UiManager._Instance.player.transform.GetChild(i).name != "Laser" && UiManager._Instance.player.transform.GetChild(i).name != "Li" && UiManager._Instance.player.transform.GetChild(i).name != "Find")
            {
                GameObject.Destroy(UiManager._Instance.player.transform.GetChild(i).gameObject);
            }
        }
        // isplayerMount 0 builds the on-foot model and 1 builds the mounted one; any other value
        // leaves only the children kept above.
        if (UiManager._Instance.isplayerMount == 0)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].isMount = false;

            // Each builder is given the equipment id stored in the archive; the weapon is built
            // twice with the arguments 1 and 2, and the two objects are placed as WeaponR and
            // WeaponL below.
            GameObject Body = PlayerBody(UiManager._Instance.playerdata.AcctonArchive[0].Clothing);
            GameObject Back = PlayerBack(UiManager._Instance.playerdata.AcctonArchive[0].Back);
            GameObject Weapon = PlayerWeapon(UiManager._Instance.playerdata.AcctonArchive[0].Weapon, 1);
            GameObject LeftWeapon = PlayerWeapon(UiManager._Instance.playerdata.AcctonArchive[0].Weapon, 2);
            if (Body != null)
            {
                Body.tag = "Player";
                Body.name = "Body";
                Body.transform.name = "Body";
                Body.transform.SetParent(UiManager._Instance.player.transform);
                Body.transform.position = UiManager._Instance.player.transform.position;
                Body.transform.rotation = UiManager._Instance.player.transform.rotation;
                // The Player controller is loaded from Resources/Animator/Player, and Ride is set
                // false so the on-foot animations play.
                Body.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(string.Format("{0}/{1}", "Animator", "Player"));
                Body.GetComponent<Animator>().SetBool("Ride", false);
                Body.AddComponent<PlayerAction>();
                Body.AddComponent<SphereCollider>();
                // The trigger radius is divided by the body's local x scale, so its world size
                // stays about 1.5 units; for example, a localScale.x of 3 gives a radius of 0.5.
                Body.GetComponent<SphereCollider>().radius = 1.5f / Body.transform.localScale.x;
                Body.GetComponent<SphereCollider>().isTrigger = true;
                if (Back != null)
                {
                    Back.name = "Back";
                    Back.transform.name = "Back";
                    // Attachment points are child names stored in UiManager (BackObj, WeaponRig,
                    // WeaponLeft), looked up on the newly built body.
                    Back.transform.SetParent(Body.transform.Find(UiManager._Instance.BackObj).transform);
                    Back.transform.position = Body.transform.Find(UiManager._Instance.BackObj).transform.position;
                    Back.transform.rotation = UiManager._Instance.player.transform.rotation;
                }
                if (Weapon != null)
                {
                    Weapon.name = "WeaponR";
                    Weapon.transform.name = "WeaponR";
                    Weapon.transform.SetParent(Body.transform.Find(UiManager._Instance.WeaponRig).transform);
                    Weapon.transform.position = Body.transform.Find(UiManager._Instance.WeaponRig).transform.position;
                    Weapon.transform.rotation = UiManager._Instance.player.transform.rotation;
                }
                if (LeftWeapon != null)
                {
                    LeftWeapon.name = "WeaponL";
                    LeftWeapon.transform.name = "WeaponL";
                    LeftWeapon.transform.SetParent(Body.transform.Find(UiManager._Instance.WeaponLeft).transform);
                    LeftWeapon.transform.position = Body.transform.Find(UiManager._Instance.WeaponLeft).transform.position;
                    LeftWeapon.transform.rotation = UiManager._Instance.player.transform.rotation;
                }
            }
            // On foot, movement speed comes from the archive.
            UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().speed = UiManager._Instance.playerdata.AcctonArchive[0].speed;
            // The Find child's trigger radius is set to the MaxRange of the equipped weapon's
            // table row; if no row matches, the radius keeps its previous value.
            for (int i = 0; i < DataManager._Instance.weapon.Count; i++)
            {
                if (DataManager._Instance.weapon[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon)
                {
                    UiManager._Instance.player.gameObject.transform.Find("Find").GetComponent<SphereCollider>().radius = DataManager._Instance.weapon[i].MaxRange;
                    break;
                }
            }
        }
        //判断坐骑
        else if (UiManager._Instance.isplayerMount == 1)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].isMount = true;

            GameObject Car = PlayerCar(UiManager._Instance.playerdata.AcctonArchive[0].Car);
            GameObject Body = PlayerBody(UiManager._Instance.playerdata.AcctonArchive[0].Clothing);
            GameObject Back = PlayerBack(UiManager._Instance.playerdata.AcctonArchive[0].Back);
            // These defaults are used when no car row matches the equipped car id; otherwise they
            // are replaced by the row's animator name and hang-point name.
            string Ani = "mount";
            string hang = "Lmount";
            for (int i = 0; i < DataManager._Instance.car.Count; i++)
            {
                if (DataManager._Instance.car[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Car)
                {
                    Ani = DataManager._Instance.car[i].Ani;
                    hang = DataManager._Instance.car[i].Hang;
                    Debug.Log(Ani);
                    break;
                }
            }
            if (Car != null)
            {
                Car.tag = "Player";
                Car.name = "Car";
                Car.transform.name = "Car";
                Car.transform.SetParent(UiManager._Instance.player.transform);
                Car.transform.position = UiManager._Instance.player.transform.position;
                Car.transform.rotation = UiManager._Instance.player.transform.rotation;
                // The car's animator controller comes from Resources/Animator/<Ani>, so each car
                // row picks its own animation set.
                Car.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(string.Format("{0}/{1}", "Animator", Ani));
                Car.AddComponent<PlayerMountAi>();
                if (Body != null)
                {
                    Body.tag = "Player";
                    Body.name = "Body";
                    Body.transform.name = "Body";
                    // While mounted, the body is parented to the car's hang point instead of to
                    // the player root, so it is no longer a direct child of the player.
                    Body.transform.SetParent(Car.transform.Find(hang).transform);
                    Body.transform.position = Car.transform.Find(hang).transform.position;
                    Body.transform.rotation = UiManager._Instance.player.transform.rotation;
                    Body.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(string.Format("{0}/{1}", "Animator", "Player"));
                    // Ride is set true so the body uses its riding pose; unlike the on-foot
                    // branch, no trigger collider is added to the body here.
                    Body.GetComponent<Animator>().SetBool("Ride", true);
                    Body.AddComponent<PlayerAction>();
                    if (Back != null)
                    {
                        Back.name = "Back";
                        Back.transform.name = "Back";
                        Back.transform.SetParent(Body.transform.Find(UiManager._Instance.BackObj).transform);
                        Back.transform.position = Body.transform.Find(UiManager._Instance.BackObj).transform.position;
                        Back.transform.rotation = UiManager._Instance.player.transform.rotation;
                    }
                }
                for (int i = 0; i < DataManager._Instance.car.Count; i++)
                {
                    if (DataManager._Instance.car[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Car)
                    {
                        // While mounted, movement speed comes from the car row's Speen value
                        // instead of the archive.
                        UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().speed = DataManager._Instance.car[i].Speen;
                        break;
                    }
                }
                // The Find radius is fixed at 1 while riding, whatever weapon is equipped.
                UiManager._Instance.player.gameObject.transform.Find("Find").GetComponent<SphereCollider>().radius = 1;
            }
        }
    }
    /// <summary>
    /// 返回个数
    /// </summary>
    /// <returns></returns>
    public static int PropNum(int str)
    {

        // Counts from the saved account data in DataManager.Curret, not from UiManager.playerdata:
        // the account whose Id equals AcctonDataId is found, and the Quantity of every stack with
        // a matching item Id is summed.
        int Num = 0;
        for (int a = 0; a < DataManager._Instance.Curret.AcctonData.Count; a++)
        {
            if (DataManager._Instance.Curret.AcctonData[a].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                for (int b = 0; b < DataManager._Instance.Curret.AcctonData[a].AcctonProp.Count; b++)
                {
                    if (DataManager._Instance.Curret.AcctonData[a].AcctonProp[b].Id == str)
                    {
                        Num += DataManager._Instance.Curret.AcctonData[a].AcctonProp[b].Quantity;
                    }
                }
                // Only the first matching account is read; if no account matches, the result is 0.
                break;
            }
        }
        return Num;
    }
    /// <summary>
    /// 判断物品数量是否足够
    /// </summary>
    /// <returns></returns>
    public static bool PlayerPackMackNumber(int str, int Number)
    {
        //背包存在物品
        int a = 0;
        // Works the same way as PropNum: it totals every stack of the item in the current account
        // and then compares the total with the requested amount.
        for (int a2 = 0; a2 < DataManager._Instance.Curret.AcctonData.Count; a2++)
        {
            if (DataManager._Instance.Curret.AcctonData[a2].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                for (int b = 0; b < DataManager._Instance.Curret.AcctonData[a2].AcctonProp.Count; b++)
                {
                    if (DataManager._Instance.Curret.AcctonData[a2].AcctonProp[b].Id == str)
                    {
                        a += DataManager._Instance.Curret.AcctonData[a2].AcctonProp[b].Quantity;
                    }
                }
                break;
            }
        }
        // Because the test is >=, a Number of 0 or less always passes, even when the item is
        // absent.
        if (a >= Number) return true;
        return false;
    }
    /// <summary>
    /// 升级
    /// </summary>
    public static void UpLv()
    {
        // Shows the same NewsPanel prefab as HinPanel, filled with text 92 and placed one unit
        // above the canvas centre instead of at it.
        GameObject Panel = Instantiate(Resources.Load("NewsPanel"), UiManager._Instance.Canvas.transform) as GameObject;
        Panel.transform.Find("Bg/Text").GetComponent<Text>().text = StrHin(92);
        Panel.transform.localPosition = Vector3.up;
    }
    /// <summary>
    /// 玩家or敌人或者建筑名称提示
    /// </summary>
    /// <param name="en">是否为建筑（0建筑）*类似单例模式，避免出错*</param>
    /// <param name="Parent">父级物体</param>
    /// <param name="Name">名字（没有填写-1）</param>
    public static void NameDialogue(int en, GameObject Parent, int Name)
    {
        // Buildings tagged Build whose BuildAi Category is 98 never get a name plate or a hint.
        if (Parent.gameObject.tag == "Build" && Parent.transform.GetComponent<BuildAi>().Category == 98)
        {
            return;
        }
        GameObject NameDialoguego;
        for (int i = 0; i < Parent.transform.childCount; i++)
        {
            // If a name plate (child named ND) already exists, only its UPCanvasRota isTime is set
            // to 2 and the method returns, so a second plate is never created and the hint popups
            // below are not repeated.
            if (Parent.transform.GetChild(i).name == "ND")
            {
                Parent.transform.GetChild(i).transform.GetComponent<UPCanvasRota>().isTime = 2;
                return;
            }
        }
        // A new plate is spawned as a child of Parent, 1.5 units above it and turned to match the
        // main camera.
        NameDialoguego = Instantiate(Resources.Load("UPCanvas"), Parent.transform) as GameObject;
        NameDialoguego.name = "ND";
        NameDialoguego.transform.name = "ND";
        NameDialoguego.transform.position = new Vector3(Parent.transform.position.x
            , Parent.transform.position.y + 1.5f, Parent.transform.position.z);
        NameDialoguego.transform.rotation = Camera.main.transform.rotation;
        // Each axis of the local scale is divided by the parent's lossyScale, so the plate keeps
        // the prefab's own world size; for example, a parent scaled 2 gives the plate a local
        // scale of 0.5.
        NameDialoguego.transform.localScale = new Vector3(NameDialoguego.transform.localScale.x / Parent.transform.lossyScale.x
            , NameDialoguego.transform.localScale.y / Parent.transform.lossyScale.y
            , NameDialoguego.transform.localScale.z / Parent.transform.lossyScale.z);

        // Both values of en set the plate up the same way here: the name panel is shown with text
        // Name, the dialogue panel is hidden, and a UPCanvasRota is attached.
        if (en == 0)
        {
            NameDialoguego.transform.Find("NBack").gameObject.SetActive(true);
            NameDialoguego.transform.Find("NBack/NameShow").GetComponent<Text>().text = StrHin(Name);
            NameDialoguego.transform.Find("DBack").gameObject.SetActive(false);
            NameDialoguego.AddComponent<UPCanvasRota>();
        }
        else
        {
            NameDialoguego.transform.Find("NBack").gameObject.SetActive(true);
            NameDialoguego.transform.Find("NBack/NameShow").GetComponent<Text>().text = StrHin(Name);
            NameDialoguego.transform.Find("DBack").gameObject.SetActive(false);
            NameDialoguego.AddComponent<UPCanvasRota>();
        }
        // Below level 5, a hint is shown that depends on the target's tag; each hint is text 89
        // followed by a tag-specific text.
        if (UiManager._Instance.playerdata.AcctonArchive[0].LV < 5)
        {
            if (Parent.gameObject.tag == "Enemy")
            {
                HinPanel(StrHin(89) + StrHin(55));
            }
            if (Parent.gameObject.tag == "BuildD")
            {
                HinPanel(StrHin(89) + StrHin(44));
            }
            if (Parent.gameObject.tag == "Npc")
            {
                HinPanel(StrHin(89) + StrHin(44));
            }
            // A Build-tagged target only gives the hint when its BuildAi isResponse is true.
            if (Parent.gameObject.tag == "Build" && Parent.gameObject.transform.GetComponent<BuildAi>().isResponse)
            {
                HinPanel(StrHin(89) + StrHin(44));
            }
            if (Parent.gameObject.tag == "Box")
            {
                HinPanel(StrHin(89) + StrHin(90));
            }
        }
        // The Res hint is shown only below level 2 and spends one unit of the static tisnum budget
        // each time, so it appears at most three times while the static keeps its starting value.
        if (UiManager._Instance.playerdata.AcctonArchive[0].LV < 2 && Parent.gameObject.tag == "Res" && tisnum > 0)
        {
            HinPanel(StrHin(89) + StrHin(17));
            tisnum--;
        }
        // The Fish and Dw hints are shown at any level, each time a new plate is created.
        if (Parent.gameObject.tag == "Fish")
        {
            HinPanel(StrHin(89) + StrHin(30));
        }
        if (Parent.gameObject.tag == "Dw")
        {
            HinPanel(StrHin(89) + StrHin(77));
        }
    }
    /// <summary>
    /// 减血提示
    /// </summary>
    public static void SubtractHp(Vector3 posin, int HpNumber, int type)
    {
        // The popup is created without a parent, placed 3 units above posin, and shifted by a
        // random amount between -0.25 and 0.25 on x and z so that several numbers at one spot do
        // not overlap exactly.
        GameObject HinHp = Instantiate(Resources.Load("SubtractHp")) as GameObject;
        // The global Unity random state is reseeded from the low 32 bits of the current tick count
        // on every call, which also affects any other code that uses UnityEngine.Random.
        UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
        float X = UnityEngine.Random.Range(-0.25f, 0.25f);
        float Z = UnityEngine.Random.Range(-0.25f, 0.25f);

        HinHp.transform.position = new Vector3(posin.x + X, posin.y + 3, posin.z + Z);
        HinHp.transform.Find("NameShow").GetComponent<Text>().text = HpNumber.ToString();
        // type 0 draws the number in yellow; every other type draws it in red.
        if (type == 0)
        {
            HinHp.transform.Find("NameShow").GetComponent<Text>().color = Color.yellow;
        }
        else
        {
            HinHp.transform.Find("NameShow").GetComponent<Text>().color = Color.red;
        }
        // SubtractHpMove is attached last, after the text and colour are set.
        HinHp.AddComponent<SubtractHpMove>();
    }
    /// <summary>
    /// 玩家死亡（血量小于等于0）
    /// </summary>
    public static void Dieing()
    {
        // Does nothing unless the archive Hp is 0 or below, so calling it after every hit is
        // harmless.
        if (UiManager._Instance.playerdata.AcctonArchive[0].Hp <= 0)
        {
            // When mounted, Ride() is called first. While riding, Body sits under the car's hang
            // point (see PlayerHZ), and player.transform.Find("Body") only searches direct
            // children.
            if (UiManager._Instance.isplayerMount == 1)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Ride();
            }
            // The Die trigger is sent to the Body's animator, then the main panel's Back(), the
            // death panel, and attacks are switched off by clearing isWhetherAttack.
            UiManager._Instance.player.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger("Die");
            UiManager._Instance.MainPanelManager.MainPanelctrl.Back();
            UiManager._Instance.InitDiePanel();
            UiManager._Instance.isWhetherAttack = false;
        }
    }

    /// <summary>
    ///返回当前玩家的数据
    /// </summary>
    /// <returns></returns>
    public static Data PlayerCurretData()
    {
        // Returns the first account in DataManager.Curret whose Id equals AcctonDataId, or null
        // when none matches, so callers must handle null.
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                return DataManager._Instance.Curret.AcctonData[i];
            }
        }
        return null;
    }
    
    /// <summary>
    /// 分解玩家背包
    /// </summary>
    /// <param name="id">背包道具</param>
    /// <param name="str">分解道具</param>
    /// <param name="Place">新格子</param>
    public static void ResolutionPlayerTwo(int id, int str, int Place)
    {
        // Splits one stack inside the storage container with ID id: the first stack whose item Id
        // equals str is halved, and the second half is added as a new stack.
        for (int a = 0; a < UiManager._Instance.playerdata.PlayerArchitecture.Count; a++)
        {
            if (UiManager._Instance.playerdata.PlayerArchitecture[a].ID == id)
            {
                for (int b = 0; b < UiManager._Instance.playerdata.PlayerArchitecture[a].prop.Count; b++)
                {
                    if (UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Id == str)
                    {
                        // A stack of 1 or less cannot be split, so it is left alone.
                        if (UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Quantity <= 1)
                        {
                            return;
                        }

                        int quantity;
                        if (UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Quantity % 2 == 0)
                        {
                            // Even counts split evenly; for example, 8 becomes 4 kept and 4 in the
                            // new stack.
                            quantity = UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Quantity / 2;
                            UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Quantity = quantity;

                            AcctonProp newAcctonProp = new AcctonProp();
                            newAcctonProp.Id = UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Id;
                            // The new stack's Num is stored as Place + 1, which matches the Num -
                            // 1 comparisons used by the slot-transfer methods.
                            newAcctonProp.Num = Place + 1;
                            newAcctonProp.Quantity = quantity;
                            UiManager._Instance.playerdata.PlayerArchitecture[a].prop.Add(newAcctonProp);
                        }
                        else
                        {
                            // Odd counts give the extra unit to the original stack; for example, 7
                            // gives quantity2 = 3, so the original keeps 4 and the new stack gets
                            // 3.
                            int quantity2 = (UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Quantity - 1) / 2;
                            UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Quantity = quantity2 + 1;

                            AcctonProp newAcctonProp = new AcctonProp();
                            newAcctonProp.Id = UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Id;
                            newAcctonProp.Num = Place + 1;
                            newAcctonProp.Quantity = quantity2;
                            UiManager._Instance.playerdata.PlayerArchitecture[a].prop.Add(newAcctonProp);
                        }
                        // Only the first stack of that item in the container is split.
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 使用玩家背包道具
    /// </summary>
    /// <param name="id">背包道具</param>
    /// <param name="str">使用格子</param>
    /// <param name="MaxPackNum">最大格子数</param>
    /// <returns>为-2表示道具表中无此道具，-3表示档案中无此道具</returns>
    public static int PlayerUseTwo(int id, int str, int MaxPackNum)
    {
        // Uses one item from the stack in slot str of container id. Returns 0 if the stack is used
        // up and removed, 1 if it still has items, -1 if there is not enough free space, and -2,
        // -3 or -4 if the item row, the slot or the container is not found.
        for (int a = 0; a < UiManager._Instance.playerdata.PlayerArchitecture.Count; a++)
        {
            if (UiManager._Instance.playerdata.PlayerArchitecture[a].ID == id)
            {
                for (int b = 0; b < UiManager._Instance.playerdata.PlayerArchitecture[a].prop.Count; b++)
                {
                    if (UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Num == str)
                    {
                        for (int c = 0; c < DataManager._Instance.prop.Count; c++)
                        {
                            if (UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Id == DataManager._Instance.prop[c].Id)
                            {
                                //判断 能不能用
                                if (MaxPackNum - UiManager._Instance.playerdata.PlayerArchitecture[a].prop.Count
                                    > DataManager._Instance.prop[c].Vacancy)
                                {
                                    //存在掉落
                                    if (DataManager._Instance.prop[c].DropId != 0)
                                    {
                                        // Every drop row whose Id equals the item's DropId is
                                        // rolled through DropOutTWO, and the result is given to
                                        // the player with PlayerGatherTWO; a null result is only
                                        // logged.
                                        for (int d = 0; d < DataManager._Instance.drop.Count; d++)
                                        {
                                            if (DataManager._Instance.drop[d].Id == DataManager._Instance.prop[c].DropId)
                                            {
                                                Product newProduct = DropOutTWO(d);
                                                if (newProduct == null)
                                                {
                                                    Debug.LogError("掉落物品不存在！");
                                                }
                                                else
                                                {
                                                    PlayerGatherTWO(newProduct.PropId, newProduct.Amount);
                                                    UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                                }
                                            }
                                        }
                                    }

                                    // The item's Hp bonus is added before any level-up. A level-up
                                    // refills Hp to the new MaxHp, and the Hp clamp further down
                                    // keeps the total within MaxHp.
                                    UiManager._Instance.playerdata.AcctonArchive[0].Hp += DataManager._Instance.prop[c].Hp;
                                    // Experience is only added below MaxLV, so a character at the
                                    // cap gains none.
                                    if (UiManager._Instance.playerdata.AcctonArchive[0].LV < UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
                                    {
                                        UiManager._Instance.playerdata.AcctonArchive[0].Exp += DataManager._Instance.prop[c].Exp;

                                        int temp = UiManager._Instance.playerdata.AcctonArchive[0].Exp - UiManager._Instance.playerdata.AcctonArchive[0].MaxExp;
                                        // temp is the experience left over after the current
                                        // threshold; while it is not negative, the loop keeps
                                        // levelling up. For example, Exp 90 plus 50 with MaxExp
                                        // 100 gives temp 40: Exp becomes 40, LV rises by one, and
                                        // the loop stops if the new MaxExp is above 40.
                                        while (temp >= 0)
                                        {
                                            UiManager._Instance.playerdata.AcctonArchive[0].Exp -= UiManager._Instance.playerdata.AcctonArchive[0].MaxExp;
                                            UiManager._Instance.playerdata.AcctonArchive[0].LV++;
                                            // Each level-up loads that level's row from
                                            // PlayerLvMaxExp and replaces MaxExp, MaxPlayerPower
                                            // and MaxHp, then refills Hp.
                                            Level level = PlayerLvMaxExp(UiManager._Instance.playerdata.AcctonArchive[0].LV);
                                            UiManager._Instance.playerdata.AcctonArchive[0].MaxExp = level.Exp;
                                            UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower = level.Ep;
                                            UiManager._Instance.playerdata.AcctonArchive[0].MaxHp = level.Hp;
                                            UiManager._Instance.playerdata.AcctonArchive[0].MaxExp = level.Exp;
                                            UiManager._Instance.playerdata.AcctonArchive[0].Hp = UiManager._Instance.playerdata.AcctonArchive[0].MaxHp;

                                            // On reaching MaxLV, experience is set to zero and the
                                            // loop is ended by forcing temp negative.
                                            if (UiManager._Instance.playerdata.AcctonArchive[0].LV >= UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
                                            {
                                                temp = -1;
                                                UiManager._Instance.playerdata.AcctonArchive[0].Exp = 0;
                                            }
                                            else
                                            {
                                                temp = UiManager._Instance.playerdata.AcctonArchive[0].Exp - UiManager._Instance.playerdata.AcctonArchive[0].MaxExp;
                                            }
                                        }

                                    }

                                    // Power, gold and crystal bonuses are added without an upper
                                    // check; only Hp and PlayerPower are clamped below.
                                    UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower += DataManager._Instance.prop[c].Ep;
                                    UiManager._Instance.playerdata.AcctonArchive[0].Gold += DataManager._Instance.prop[c].Gold;
                                    UiManager._Instance.playerdata.AcctonArchive[0].Crystal += DataManager._Instance.prop[c].Money;

                                    if (UiManager._Instance.playerdata.AcctonArchive[0].Hp > UiManager._Instance.playerdata.AcctonArchive[0].MaxHp)
                                    {
                                        UiManager._Instance.playerdata.AcctonArchive[0].Hp = UiManager._Instance.playerdata.AcctonArchive[0].MaxHp;
                                    }
                                    if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower > UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower)
                                    {
                                        UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower;
                                    }
                                    //检测数量消耗
                                    UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Quantity -= 1;
                                    // The stack is removed when its last unit is used, and the 0
                                    // return tells the caller that the slot is now empty.
                                    if (UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Quantity == 0)
                                    {
                                        UiManager._Instance.playerdata.PlayerArchitecture[a].prop.Remove(UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b]);
                                        return 0;
                                    }
                                    return 1;
                                }
                                else
                                {
                                    // When there is not enough free space, a warning is built from
                                    // texts 501 and 502 with the required Vacancy between them,
                                    // and nothing is used up.
                                    HinPanel(StrHin(501) + DataManager._Instance.prop[c].Vacancy + StrHin(502));
                                    return -1;
                                }
                            }
                        }
                        Debug.LogError("道具表中无此道具！");
                        return -2;
                    }
                }
                Debug.LogError("档案中无此道具！");
                return -3;
            }
        }
        Debug.LogError("无此档案！");
        return -4;
    }
    /// <summary>
    /// 取消使用玩家背包道具
    /// </summary>
    /// <param name="id"></param>
    /// <param name="str"></param>
    public static void CancelPlayerTwo(int id, int str)
    {
        // Removes the first stack in container id whose slot Num equals str, whatever its
        // Quantity; if nothing matches, nothing changes.
        for (int a = 0; a < UiManager._Instance.playerdata.PlayerArchitecture.Count; a++)
        {
            if (UiManager._Instance.playerdata.PlayerArchitecture[a].ID == id)
            {
                for (int b = 0; b < UiManager._Instance.playerdata.PlayerArchitecture[a].prop.Count; b++)
                {
                    if (UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Num == str)
                    {
                        UiManager._Instance.playerdata.PlayerArchitecture[a].prop.Remove(UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b]);
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 玩家死亡
    /// </summary>
    public static void PlayerDie()
    {
        // Reseeds the global random state from the clock, then gives each bag stack its own roll.
        UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
        for (int i = 0; i < UiManager._Instance.playerdata.AcctonProp.Count; i++)
        {
            // The integer Range(-5, 5) excludes its upper bound, so it returns -5 to 4; only 1 to
            // 4 pass, so each stack is lost with a 4-in-10 chance.
            if (UnityEngine.Random.Range(-5, 5) > 0)
            {
                UiManager._Instance.playerdata.AcctonProp.Remove(UiManager._Instance.playerdata.AcctonProp[i]);
                // The step back keeps the stack that moved into slot i after the removal from
                // being skipped.
                i--;
            }
        }
    }
    /// <summary>
    /// 把背包的道具转移到储存盒
    /// </summary>
    public static void PlayerGridPakc(int str, int number)
    {
        for (int i = 0; i < UiManager._Instance.playerdata.AcctonProp.Count; i++)
        {
            // str is a zero-based slot index, while the stored Num is one-based, hence the Num -
            // 1.
            if (UiManager._Instance.playerdata.AcctonProp[i].Num - 1 == str)
            {
                for (int s = 0; s < UiManager._Instance.playerdata.PlayerArchitecture.Count; s++)
                {
                    // The target container is the one whose ID equals the str currently held by
                    // the open box panel's controller.
                    if (UiManager._Instance.playerdata.PlayerArchitecture[s].ID == UiManager._Instance.BoxPanelManager.BoxPanelctrl.str)
                    {
                        // A new stack is built in the container with the same Id and Quantity and
                        // slot number `number`, and then the bag entry is removed.
                        AcctonProp Add = new AcctonProp();
                        Add.Id = UiManager._Instance.playerdata.AcctonProp[i].Id;
                        Add.Quantity = UiManager._Instance.playerdata.AcctonProp[i].Quantity;
                        Add.Num = number;
                        UiManager._Instance.playerdata.PlayerArchitecture[s].prop.Add(Add);
                        UiManager._Instance.playerdata.AcctonProp.Remove(UiManager._Instance.playerdata.AcctonProp[i]);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 把储存盒格子的道具转移到背包
    /// </summary>
    public static void PlayerGridPakcTwo(int str, int number)
    {
        for (int a = 0; a < UiManager._Instance.playerdata.PlayerArchitecture.Count; a++)
        {
            // This is the reverse of PlayerGridPakc: it looks in the container picked by the open
            // box panel and moves the stack whose Num - 1 equals str into the bag as slot
            // `number`.
            if (UiManager._Instance.playerdata.PlayerArchitecture[a].ID == UiManager._Instance.BoxPanelManager.BoxPanelctrl.str)
            {
                for (int b = 0; b < UiManager._Instance.playerdata.PlayerArchitecture[a].prop.Count; b++)
                {
                    if (UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Num - 1 == str)
                    {
                        AcctonProp Add = new AcctonProp();
                        Add.Id = UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Id;
                        Add.Quantity = UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b].Quantity;
                        Add.Num = number;
                        UiManager._Instance.playerdata.AcctonProp.Add(Add);
                        UiManager._Instance.playerdata.PlayerArchitecture[a].prop.Remove(UiManager._Instance.playerdata.PlayerArchitecture[a].prop[b]);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 查看储存盒是否有空
    /// </summary>
    /// <returns></returns>
    public static bool Grid()
    {
        // Reads the box panel's UI rather than the data: a slot object under Content with no
        // children counts as empty. The result is true as soon as one empty slot is found, and
        // false when every slot is filled or there are no slots.
        for (int i = 0; i < UiManager._Instance.BoxPanelManager.BoxPanelview.Content.transform.childCount; i++)
        {
            if (UiManager._Instance.BoxPanelManager.BoxPanelview.Content.transform.GetChild(i).transform.childCount < 1)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 查看背包是否有空
    /// </summary>
    /// <returns></returns>
    public static bool Pack()
    {
        // Checks the bag panel's slots under Content in the same way as Grid.
        for (int i = 0; i < UiManager._Instance.PackPanelManager.PackPanelview.Content.transform.childCount; i++)
        {
            if (UiManager._Instance.PackPanelManager.PackPanelview.Content.transform.GetChild(i).transform.childCount < 1)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 返回当前道具数量
    /// </summary>
    /// <returns></returns>
    public static int NowPropNum(int PropId)
    {
        // Unlike PropNum, this sums the live bag in UiManager.playerdata, adding the Quantity of
        // every stack with PropId; the result is 0 if there is none.
        int p2 = 0;
        for (int i = 0; i < UiManager._Instance.playerdata.AcctonProp.Count; i++)
        {
            if (UiManager._Instance.playerdata.AcctonProp[i].Id == PropId)
            {
                p2 += UiManager._Instance.playerdata.AcctonProp[i].Quantity;
            }
        }
        return p2;
    }

    /// <summary>
    /// 观察道具
    /// </summary>
    /// <param name="PropId"></param>
    public static void ShowProp(int PropId)
    {
        // The panel is initialised before its controller's Refresh fills it with the item's
        // details.
        UiManager._Instance.InitPropShowPanel();
        UiManager._Instance.PropShowPanelManager.PropShowPanelctrl.Refresh(PropId);
    }
    
    /// <summary>
    /// 道具获得提示UI
    /// </summary>
    /// <param name="str"></param>
    public static void HinPropPanel(string str)
    {
        // Item-gain popups are placed at a random spot whose height band moves up with the Gain
        // counter, so several gains in a row spread out instead of piling on top of each other.
        GameObject Panel = Instantiate(Resources.Load("GainPanel"), UiManager._Instance.Canvas.transform) as GameObject;
        Panel.transform.Find("Bg/Text").GetComponent<Text>().text = str;
        int X = UnityEngine.Random.Range(200, 400);
        // Range with ints excludes the maximum; for example, Gain 1 gives a Y from 140 to 179, and
        // Gain 4 gives a Y from 260 to 419.
        int Y = UnityEngine.Random.Range(40 * Gain + 100, 80 * Gain + 100);
        Panel.transform.localPosition = new Vector3(X, Y, 0);
        // Gain cycles 1, 2, 3, 4 and then back to 1.
        if (Gain > 3)
        {
            Gain = 1;
        }
        else
        {
            Gain++;
        }
    }
    /// <summary>
    /// 警示UI
    /// </summary>
    /// <param name="str"></param>
    public static void HinPanel(string str)
    {
        GameObject Panel = Instantiate(Resources.Load("NewsPanel"), UiManager._Instance.Canvas.transform) as GameObject;
        Panel.transform.Find("Bg/Text").GetComponent<Text>().text = str;
        // Warnings always appear at the centre of the canvas, so a new warning covers any earlier
        // one that is still showing.
        Panel.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// 获得经验
    /// </summary>
    /// <param name="str"></param>
    public static void HinExpPanel(string str)
    {
        GameObject Panel = Instantiate(Resources.Load("NewsExpPanel"), UiManager._Instance.Canvas.transform) as GameObject;
        Panel.transform.Find("Bg/Text").GetComponent<Text>().text = str;
        // The player's world position is converted to screen pixels; putting the result in a
        // Vector2 drops the depth, and the panel is placed 80 pixels above that point through its
        // world position.
        Vector2 Z = Camera.main.WorldToScreenPoint(UiManager._Instance.player.gameObject.transform.position);
        Panel.transform.position = new Vector3(Z.x, Z.y + 80, 0);
    }
    /// <summary>
    /// 研究经验
    /// </summary>
    /// <param name="str"></param>
    public static void HinStudyExpPanel(string str)
    {
        GameObject Panel = Instantiate(Resources.Load("NewsExpPanel"), UiManager._Instance.Canvas.transform) as GameObject;
        Panel.transform.Find("Bg/Text").GetComponent<Text>().text = str;
        // Uses the same prefab and placement as HinExpPanel, but colours the text light blue so
        // research experience can be told apart from normal experience.
        Panel.transform.Find("Bg/Text").GetComponent<Text>().color = new Color(0, 0.6f, 1);
        Vector2 a = Camera.main.WorldToScreenPoint(UiManager._Instance.player.gameObject.transform.position);
        Panel.transform.position = new Vector3(a.x,a.y + 80, 0);
    }
    /// <summary>
    /// 获得金钱
    /// </summary>
    /// <param name="str"></param>
    public static void HinGoldPanel(string str)
    {
        GameObject Panel = Instantiate(Resources.Load("NewsGoldPanel"), UiManager._Instance.Canvas.transform) as GameObject;
        Panel.transform.Find("Bg/Text").GetComponent<Text>().text = str;
        // Gold popups are placed at the canvas centre, like HinPanel.
        Panel.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// Remaining number of times NameDialogue may show the low-level Res hint; it is only ever
    /// decreased here.
    /// </summary>
    public static int tisnum = 3;
    /// <summary>
    /// Height band index for HinPropPanel, kept between 1 and 4.
    /// </summary>
    public static int Gain = 1;
    /// <summary>
    /// 扣除建造材料
    /// </summary>
    /// <param name="ObjectId">建筑预设</param>
    /// <returns>材料不足返回false</returns>
    public static bool PlayerDeduct(int ObjectId)
    {
        // Finds the first build-item row whose ObjectId matches; false is returned if none exists.
        for (int i = 0; i < DataManager._Instance.item.Count; i++)
        {
            if (DataManager._Instance.item[i].ObjectId == ObjectId)
            {
                Item item = DataManager._Instance.item[i];
                // The six material slots A to F are put into parallel arrays; a slot with an id of
                // 0 or less is unused and skipped.
                int[] PropId = { item.PropAId, item.PropBId, item.PropCId, item.PropDId, item.PropEId, item.PropFId };
                int[] PropQTY = { item.PropAQTY, item.PropBQTY, item.PropCQTY, item.PropDQTY, item.PropEQTY, item.PropFQTY };
                // Every material is checked before any is taken, so a missing material returns
                // false and leaves the bag unchanged.
                for (int a = 0; a < PropId.Length; a++)
                {
                    if (PropId[a] > 0 && !PlayerPackMackNumber(PropId[a], PropQTY[a]))
                    {
                        return false;
                    }
                }
                // Once all checks pass, each material is taken with PlayerCosProp.
                for (int a = 0; a < PropId.Length; a++)
                {
                    if (PropId[a] > 0)
                    {
                        PlayerCosProp(PropId[a], PropQTY[a]);
                    }
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 对话气泡
    /// </summary>
    /// <param name="Parent">说话的物体</param>
    /// <param name="str">文本ID</param>
    public static void HinSpeakPanel(GameObject Parent, int str)
    {
        // Builds a speech bubble on the same UPCanvas prefab as NameDialogue, with the same height
        // offset, camera facing and scale correction, but names it SD and shows the dialogue panel
        // instead of the name panel.
        GameObject SpeakDialoguego = Instantiate(Resources.Load("UPCanvas"), Parent.transform) as GameObject;
        SpeakDialoguego.name = "SD";
        SpeakDialoguego.transform.position = new Vector3(Parent.transform.position.x
            , Parent.transform.position.y + 1.5f, Parent.transform.position.z);
        SpeakDialoguego.transform.rotation = Camera.main.transform.rotation;
        SpeakDialoguego.transform.localScale = new Vector3(SpeakDialoguego.transform.localScale.x / Parent.transform.lossyScale.x
            , SpeakDialoguego.transform.localScale.y / Parent.transform.lossyScale.y
            , SpeakDialoguego.transform.localScale.z / Parent.transform.lossyScale.z);
        // Unlike NameDialogue, it does not look for an existing SD child first, so each call adds
        // another bubble.
        SpeakDialoguego.transform.Find("NBack").gameObject.SetActive(false);
        SpeakDialoguego.transform.Find("DBack").gameObject.SetActive(true);
        // The bubble's text is loaded through StrHin from the text id str.
        SpeakDialoguego.transform.Find("DBack/Dialogue").GetComponent<Text>().text = StrHin(str);
        SpeakDialoguego.AddComponent<UPCanvasRota>();
    }
    #endregion
}
