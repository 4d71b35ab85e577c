/*
 * Builds world objects from the data tables and handles player progression, held items and table
 * lookups; every method is a static helper on the shared Tools partial class. GenerateTWO joins a
 * worldnpc row to its structure row and then to its model row, loads the prefab, and attaches a
 * behaviour component chosen by the row's Type. It then attaches any extra models the structure
 * lists. The other methods read and write the first AcctonArchive entry of
 * UiManager._Instance.playerdata or the current account in DataManager._Instance.Curret. They also
 * create and destroy the objects held under the player's hand bones.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System;


public partial class Tools : MonoBehaviour
{
    /// <summary>
    /// Resolves NpcId through three linear scans: the first worldnpc row with that Id, then the
    /// first structure row whose Id equals its StructureId, then the first Model row whose Id
    /// equals the structure's SubjectId. It returns null if any scan fails or the prefab does not
    /// load. Otherwise it returns the configured instance. Types 6 to 12 pick the Resources folder
    /// kept in path and the tag kept in ObjTag. WeaponRig, WeaponLeft and BackObj name the child
    /// transforms that extra models attach to. ReBuildId is passed only to resources and to
    /// category 12 buildings.
    /// </summary>
    public static GameObject GenerateTWO(int MapId, int NpcId,
       Vector3 initial, float RotX, float RotY, float RotZ, string WeaponRig, string WeaponLeft, string BackObj, int ReBuildId)//生成模型
    {
        for (int i = 0; i < DataManager._Instance.worldnpc.Count; i++)
        {
            if (DataManager._Instance.worldnpc[i].Id == NpcId)
            {

                // Only Types 6 to 12 assign path and ObjTag here. Npc, enemy and prey prefabs
                // share Obj/Npc/; resources and fish share Obj/Resource/; boxes and buildings
                // share Obj/StaticObj/.
                if (DataManager._Instance.worldnpc[i].Type == 6)
                {
                    path = "Obj/Npc/"; ObjTag = "Npc";
                }
                if (DataManager._Instance.worldnpc[i].Type == 7)
                {
                    path = "Obj/Npc/"; ObjTag = "Enemy";
                }
                if (DataManager._Instance.worldnpc[i].Type == 8)
                {
                    path = "Obj/Npc/"; ObjTag = "Prey";
                }
                if (DataManager._Instance.worldnpc[i].Type == 9)
                {
                    path = "Obj/Resource/"; ObjTag = "Res";
                }
                if (DataManager._Instance.worldnpc[i].Type == 10)
                {
                    path = "Obj/StaticObj/"; ObjTag = "Box"; 
                }
                if (DataManager._Instance.worldnpc[i].Type == 11)
                {
                    path = "Obj/StaticObj/"; ObjTag = "Build";
                }
                if (DataManager._Instance.worldnpc[i].Type == 12)
                {
                    path = "Obj/Resource/"; ObjTag = "Fish";
                }//可捕魚物件
                // Once a structure row matches, this lookup ends with either the built object or
                // null. A later structure row with the same Id is never reached.
                for (int j = 0; j < DataManager._Instance.structure.Count; j++)
                {
                    if (DataManager._Instance.worldnpc[i].StructureId == DataManager._Instance.structure[j].Id) //結構數據表裡面的編號與npc裡面的構成編號一樣 
                    {
                        for (int k = 0; k < DataManager._Instance.Model.Count; k++)
                        {
                            // SubjectId selects the main body model. The other model ids in the
                            // structure row are attached later, only for structure Types 2 and 3.
                            if (DataManager._Instance.structure[j].SubjectId == DataManager._Instance.Model[k].Id)//本體模型
                            {


                                // The asset path is the type folder plus the model's name. For
                                // example, path "Obj/Npc/" and Model "Wolf" load "Obj/Npc/Wolf". A
                                // missing asset loads as null and ends the whole call with null.
                                GameObject g = Resources.Load(path + DataManager._Instance.Model[k].Model) as GameObject;
                                if (g == null)
                                {
                                    return null;
                                }
                                // Instantiate is given no parent, so the copy starts at the scene
                                // root. The local transform values set next are therefore world
                                // values.
                                GameObject npc = GameObject.Instantiate(g) as GameObject;


                                npc.transform.localPosition = initial;//位置
                                npc.transform.localRotation = Quaternion.Euler(RotX, RotY, RotZ);//角度
                                // The table Scale multiplies the prefab's own scale rather than
                                // replacing it. A prefab at (1, 2, 1) with Scale 1.5 becomes (1.5,
                                // 3, 1.5).
                                npc.transform.localScale = new Vector3(npc.transform.localScale.x * DataManager._Instance.Model[k].Scale,
                                    npc.transform.localScale.y * DataManager._Instance.Model[k].Scale,
                                    npc.transform.localScale.z * DataManager._Instance.Model[k].Scale);//比例
                                
                                
                                // Type 6 has two variants. Category 7 becomes a shop NPC with
                                // ShopNpcMove and no stats copied. Every other category gets
                                // NpcMoveAi, filled from the row.
                                if (DataManager._Instance.worldnpc[i].Type == 6)//NPC型別
                                {
                                   if (DataManager._Instance.worldnpc[i].Category != 7)
                                   {
                                        npc.tag = "Npc";//標籤名
                                        npc.layer = 22;//第幾層
                                        // The component is added first and then fetched back for
                                        // each field. All fields are set before Init runs, so Init
                                        // sees the row's values.
                                        npc.AddComponent<NpcMoveAi>();//新增的Ai指令
                                        npc.GetComponent<NpcMoveAi>().Id = DataManager._Instance.worldnpc[i].Id;
                                        npc.GetComponent<NpcMoveAi>().Type = DataManager._Instance.worldnpc[i].Type;
                                        npc.GetComponent<NpcMoveAi>().Category = DataManager._Instance.worldnpc[i].Category;
                                        npc.GetComponent<NpcMoveAi>().Hp = DataManager._Instance.worldnpc[i].HP;
                                        npc.GetComponent<NpcMoveAi>().Attack = DataManager._Instance.worldnpc[i].Attack;
                                        npc.GetComponent<NpcMoveAi>().Speed = DataManager._Instance.worldnpc[i].WalkSpeed;
                                        npc.GetComponent<NpcMoveAi>().DropId = DataManager._Instance.worldnpc[i].DropId;
                                        npc.GetComponent<NpcMoveAi>().Name = DataManager._Instance.worldnpc[i].NameTX;

                                        npc.GetComponent<NpcMoveAi>().Init();
                                   }
                                   else
                                   {
                                        npc.tag = "ShopNpc";//標籤名
                                        npc.layer = 22;//第幾層
                                        npc.AddComponent<ShopNpcMove>();

                                        npc.GetComponent<ShopNpcMove>().Init();
                                        // The world position is applied again after
                                        // ShopNpcMove.Init, so the spawn point holds whatever Init
                                        // did to the transform.
                                        npc.transform.position = initial;
                                    }
                                }
                                // Enemies go on layer 21, the same layer as prey; NPCs, resources,
                                // boxes, buildings and fish use layer 22. Both the run and walk
                                // speeds and the death rewards are copied into EnemyMoveAi.
                                if (DataManager._Instance.worldnpc[i].Type == 7)
                                {
                                    npc.tag = "Enemy";//標籤名
                                    npc.layer = 21;//第幾層
                                    npc.AddComponent<EnemyMoveAi>();//新增的Ai指令
                                    npc.GetComponent<EnemyMoveAi>().Id = DataManager._Instance.worldnpc[i].Id;
                                    npc.GetComponent<EnemyMoveAi>().Type = DataManager._Instance.worldnpc[i].Type;
                                    npc.GetComponent<EnemyMoveAi>().Category = DataManager._Instance.worldnpc[i].Category;
                                    npc.GetComponent<EnemyMoveAi>().Hp = DataManager._Instance.worldnpc[i].HP;
                                    npc.GetComponent<EnemyMoveAi>().Attack = DataManager._Instance.worldnpc[i].Attack;
                                    npc.GetComponent<EnemyMoveAi>().RunSpeed = DataManager._Instance.worldnpc[i].RunSpeed;
                                    npc.GetComponent<EnemyMoveAi>().WalkSpeed = DataManager._Instance.worldnpc[i].WalkSpeed;
                                    npc.GetComponent<EnemyMoveAi>().DieDropId = DataManager._Instance.worldnpc[i].DropId;
                                    npc.GetComponent<EnemyMoveAi>().DieDropNpc = DataManager._Instance.worldnpc[i].DropNpc;
                                    npc.GetComponent<EnemyMoveAi>().DieExp = DataManager._Instance.worldnpc[i].Exp;
                                    npc.GetComponent<EnemyMoveAi>().Name = DataManager._Instance.worldnpc[i].NameTX;


                                    // A JingJie child named "Jsy" is parented to the enemy. Its x
                                    // and z scale are divided by the parent's scale, so its world
                                    // footprint stays fixed. For a category 2 enemy at scale 2,
                                    // the local x is 2 / 2 = 1, which gives a world width of 2;
                                    // the world depth is 2.5. Other categories get a footprint of
                                    // 1.5 by 1.5. The y scale is not divided and follows the
                                    // parent.
                                    GameObject g2 = Instantiate(Resources.Load("Obj/Npc/JingJie"),npc.transform) as GameObject;

                                    g2.name = "Jsy";
                                    g2.transform.name = "Jsy";
                                    if (npc.GetComponent<EnemyMoveAi>().Category == 2)
                                    {
                                        g2.transform.localPosition = new Vector3(0,0.1f,1.5f);
                                        g2.transform.localScale = new Vector3(2 / npc.transform.localScale.x, 1, 2.5f / npc.transform.localScale.z);
                                    }
                                    else
                                    {
                                        g2.transform.localPosition = new Vector3(0, 0.1f, 0.7f);
                                        g2.transform.localScale = new Vector3(1.5f / npc.transform.localScale.x, 1, 1.5f / npc.transform.localScale.z);
                                    }
                                    

                                    // The child is turned 180 degrees about y. Its local offset of
                                    // 0.7 or 1.5 along z is not rotated by this.
                                    g2.transform.localRotation = Quaternion.Euler(0, 180, 0);

                                    // Reading Renderer.material gives this instance its own
                                    // material copy. Tinting it red therefore leaves other users
                                    // of the shared material unchanged.
                                    g2.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", Color.red);
                                    
                                }
                                // Prey needs a toil row whose NpcId equals this row's Id, because
                                // prtoil.Id is read without a check. PlantKind is set to true for
                                // prey as well as for plants.
                                if (DataManager._Instance.worldnpc[i].Type == 8)
                                {
                                    npc.tag = "Prey";//標籤名
                                    npc.layer = 21;//第幾層
                                    Toil prtoil = PlayerToolsInteraction(DataManager._Instance.worldnpc[i].Id);
                                    npc.AddComponent<PreyMoveAi>();//新增的Ai指令
                                    npc.GetComponent<PreyMoveAi>().Id = DataManager._Instance.worldnpc[i].Id;
                                    npc.GetComponent<PreyMoveAi>().Type = DataManager._Instance.worldnpc[i].Type;
                                    npc.GetComponent<PreyMoveAi>().Category = DataManager._Instance.worldnpc[i].Category;
                                    npc.GetComponent<PreyMoveAi>().Hp = DataManager._Instance.worldnpc[i].HP;
                                    npc.GetComponent<PreyMoveAi>().Attack = DataManager._Instance.worldnpc[i].Attack;
                                    npc.GetComponent<PreyMoveAi>().WalkSpeed = DataManager._Instance.worldnpc[i].WalkSpeed;
                                    npc.GetComponent<PreyMoveAi>().RunSpeed = DataManager._Instance.worldnpc[i].RunSpeed;
                                    npc.GetComponent<PreyMoveAi>().DieDropId = DataManager._Instance.worldnpc[i].DropId;
                                    npc.GetComponent<PreyMoveAi>().DieDropNpc = DataManager._Instance.worldnpc[i].DropNpc;
                                    npc.GetComponent<PreyMoveAi>().DieExp = DataManager._Instance.worldnpc[i].Exp;
                                    npc.GetComponent<PreyMoveAi>().PlantKind = true;
                                    npc.GetComponent<PreyMoveAi>().ToilId = prtoil.Id;
                                    npc.GetComponent<PreyMoveAi>().Name = DataManager._Instance.worldnpc[i].NameTX;
                                    npc.GetComponent<PreyMoveAi>().Init();
                                    // An AudioSource is added only when AudioRes is set. The clip
                                    // is loaded from "Audio/" plus that name, and nothing here
                                    // plays it.
                                    if (DataManager._Instance.worldnpc[i].AudioRes != null)
                                    {
                                        npc.AddComponent<AudioSource>();
                                        npc.GetComponent<AudioSource>().clip = Resources.Load("Audio/" + DataManager._Instance.worldnpc[i].AudioRes) as AudioClip;
                                    }
                                    // The prey indicator always uses the smaller 1.5 by 1.5
                                    // footprint, whatever the category. Only its colour depends on
                                    // category: blue for 2 and red for all others.
                                    GameObject g2 = Instantiate(Resources.Load("Obj/Npc/JingJie"),npc.transform) as GameObject;

                                    g2.name = "Jsy";
                                    g2.transform.name = "Jsy";
                                    g2.transform.localPosition = new Vector3(0, 0.1f, 0.7f);
                                    g2.transform.localScale = new Vector3(1.5f / npc.transform.localScale.x, 1, 1.5f / npc.transform.localScale.z);
                                    g2.transform.localRotation = Quaternion.Euler(0, 180, 0);
                                    
                                    if (npc.GetComponent<PreyMoveAi>().Category == 2)
                                    {
                                        g2.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", Color.blue);
                                    }
                                    else
                                    {
                                        g2.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", Color.red);

                                    }
                                }
                                // Gatherable resources use BotanyInteraction instead of a movement
                                // AI. As with prey, a matching toil row must exist. ReBuildId is
                                // passed on through getintid before Init.
                                if (DataManager._Instance.worldnpc[i].Type == 9)
                                {
                                    npc.tag = "Res";//標籤名
                                    npc.layer = 22;//第幾層
                                    Toil prtoil = PlayerToolsInteraction(DataManager._Instance.worldnpc[i].Id);
                                    npc.AddComponent<BotanyInteraction>();//新增的不在AI指令系統指令
                                    npc.GetComponent<BotanyInteraction>().PlantKind = true;//資源組
                                    npc.GetComponent<BotanyInteraction>().Id = DataManager._Instance.worldnpc[i].Id;//Npc總資料表裡的唯一ID
                                    npc.GetComponent<BotanyInteraction>().Type = DataManager._Instance.worldnpc[i].Type;//Npc型態
                                    npc.GetComponent<BotanyInteraction>().Category = DataManager._Instance.worldnpc[i].Category;//Npc子型態
                                    npc.GetComponent<BotanyInteraction>().ToilId = prtoil.Id;

                                    npc.GetComponent<BotanyInteraction>().Name = DataManager._Instance.worldnpc[i].NameTX;//取得名子
                                    npc.GetComponent<BotanyInteraction>().getintid = ReBuildId;

                                    npc.GetComponent<BotanyInteraction>().Init();
                                    if (DataManager._Instance.worldnpc[i].AudioRes != null)
                                    {
                                        npc.AddComponent<AudioSource>();
                                        npc.GetComponent<AudioSource>().clip = Resources.Load("Audio/" + DataManager._Instance.worldnpc[i].AudioRes) as AudioClip;
                                    }

                                }//可採集物
                                // Boxes get BuildAi with identity fields only. No Init is called
                                // here, unlike the NPC, enemy, prey and resource branches.
                                if (DataManager._Instance.worldnpc[i].Type == 10)
                                {
                                    npc.tag = "Box";//標籤名
                                    npc.layer = 22;//第幾層
                                    npc.AddComponent<BuildAi>();//新增的Ai指令
                                    npc.GetComponent<BuildAi>().Id = DataManager._Instance.worldnpc[i].Id;
                                    npc.GetComponent<BuildAi>().Type = DataManager._Instance.worldnpc[i].Type;
                                    npc.GetComponent<BuildAi>().Category = DataManager._Instance.worldnpc[i].Category;
                                    npc.GetComponent<BuildAi>().Name = DataManager._Instance.worldnpc[i].NameTX;
                                    if (DataManager._Instance.worldnpc[i].AudioRes != null)
                                    {
                                        npc.AddComponent<AudioSource>();
                                        npc.GetComponent<AudioSource>().clip = Resources.Load("Audio/" + DataManager._Instance.worldnpc[i].AudioRes) as AudioClip;
                                    }
                                }
                                // Buildings also copy Response into isResponse. Only category 12
                                // receives ReBuildId; for other categories it stays at BuildAi's
                                // own value.
                                if (DataManager._Instance.worldnpc[i].Type == 11)
                                {
                                    npc.tag = "Build";//標籤名
                                    npc.layer =22;//第幾層
                                    npc.AddComponent<BuildAi>();//新增的Ai指令
                                    npc.GetComponent<BuildAi>().Id = DataManager._Instance.worldnpc[i].Id;
                                    npc.GetComponent<BuildAi>().Type = DataManager._Instance.worldnpc[i].Type;
                                    npc.GetComponent<BuildAi>().Category = DataManager._Instance.worldnpc[i].Category;
                                    npc.GetComponent<BuildAi>().isResponse = DataManager._Instance.worldnpc[i].Response;
                                    if (DataManager._Instance.worldnpc[i].Category == 12)
                                    {
                                        npc.GetComponent<BuildAi>().ReBuildId = ReBuildId;
                                    }
                                    npc.GetComponent<BuildAi>().Name = DataManager._Instance.worldnpc[i].NameTX;

                                    // MetroUD is fetched but not added here. Category 19 building
                                    // prefabs must therefore already carry that component for Init
                                    // to run.
                                    if (npc.GetComponent<BuildAi>().Category == 19)
                                    {
                                        npc.GetComponent<MetroUD>().Init();
                                    }
                                }//建築
                                // Fish spots are set up like gatherable resources, with
                                // BotanyInteraction and a required toil row. They skip getintid
                                // and the audio clip.
                                if (DataManager._Instance.worldnpc[i].Type == 12)//捕魚
                                {
                                    npc.tag = "Fish";//標籤名
                                    npc.layer = 22;//第幾層
                                    Toil prtoil = PlayerToolsInteraction(DataManager._Instance.worldnpc[i].Id);
                                    npc.AddComponent<BotanyInteraction>();//新增的不在AI指令系統指令
                                    npc.GetComponent<BotanyInteraction>().PlantKind = true;//資源組
                                    npc.GetComponent<BotanyInteraction>().Id = DataManager._Instance.worldnpc[i].Id;//Npc總資料表裡的唯一ID
                                    npc.GetComponent<BotanyInteraction>().Type = DataManager._Instance.worldnpc[i].Type;//Npc型態
                                    npc.GetComponent<BotanyInteraction>().Category = DataManager._Instance.worldnpc[i].Category;//Npc子型態
                                    npc.GetComponent<BotanyInteraction>().ToilId = prtoil.Id;
                                    npc.GetComponent<BotanyInteraction>().Name = DataManager._Instance.worldnpc[i].NameTX;//取得名子
                                    npc.GetComponent<BotanyInteraction>().Init();

                                }

                                // Every spawned prefab must have a Rigidbody. It is made kinematic
                                // and fully frozen, so physics never moves the object and only
                                // scripts or animation do.
                                npc.GetComponent<Rigidbody>().isKinematic = true;
                                npc.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                    RigidbodyConstraints.FreezeRotationX |
                                    RigidbodyConstraints.FreezeRotationY |
                                    RigidbodyConstraints.FreezeRotationZ;
                                
                                // A non-null Motion names an animator controller under
                                // Resources/Animator. The prefab must then have an Animator for
                                // the assignment to succeed.
                                if (DataManager._Instance.Model[k].Motion != null)//如果有編號
                                {
                                    npc.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(string.Format("{0}/{1}", "Animator", DataManager._Instance.Model[k].Motion));
                                }

                                // The structure Type decides what else is attached. Type 2 adds
                                // one material model at the body's origin. Type 3 adds left and
                                // right weapons and a back ornament at named child transforms. Any
                                // other Type adds nothing.
                                if (DataManager._Instance.structure[j].Type == 2)
                                {
                                    // A MaterialId of 0 means no attachment. Otherwise every Model
                                    // row with that Id is instantiated, so duplicate ids would
                                    // attach several copies.
                                    if (DataManager._Instance.structure[j].MaterialId != 0)//如果為0就略過
                                    {
                                        for (int l=0;l< DataManager._Instance.Model.Count;l++)
                                        {
                                            if (DataManager._Instance.structure[j].MaterialId == DataManager._Instance.Model[l].Id)
                                            {
                                                // This copy is parented at creation, so the zero
                                                // local position places it exactly on the body's
                                                // pivot. The world rotation copies the body's
                                                // rotation, and the Model scale multiplies the
                                                // prefab's own scale.
                                                GameObject resM = GameObject.Instantiate(Resources.Load("Obj/Resource/" + DataManager._Instance.Model[l].Model), npc.transform)as GameObject;
                                                resM.transform.localPosition = Vector3.zero;
                                                resM.transform.rotation = npc.transform.rotation;
                                                resM.transform.localScale=resM.transform.localScale* DataManager._Instance.Model[l].Scale;
                                                if (DataManager._Instance.Model[l].Motion != null)//如果有編號
                                                {
                                                    resM.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(string.Format("{0}/{1}", "Animator", DataManager._Instance.Model[l].Motion));
                                                }

                                            }
                                        }
                                    }
                                }//配置型設施
                                else if (DataManager._Instance.structure[j].Type == 3)
                                {
                                    // A zero id skips the attachment, the same convention used for
                                    // MaterialId, RWeaponId and OrnamentId.
                                    if (DataManager._Instance.structure[j].LWeaponId != 0)//如果為0就略過
                                    {
                                        for(int l=0;l< DataManager._Instance.Model.Count;l++)
                                        {
                                            if (DataManager._Instance.structure[j].LWeaponId == DataManager._Instance.Model[l].Id)
                                            {
                                                // The weapon is created at the root and then
                                                // reparented. Assigning transform.parent keeps the
                                                // world pose, so the position is then snapped to the
                                                // bone's world position. Transform.Find with a plain
                                                // name searches only the body's direct children; a
                                                // name containing slashes is followed as a path.
                                                GameObject weaponL = GameObject.Instantiate(Resources.Load("Obj/Weapon/" + DataManager._Instance.Model[l].Model)) as GameObject;
                                                weaponL.transform.localPosition = Vector3.zero;
                                                weaponL.transform.parent = npc.transform.Find(WeaponLeft);
                                                weaponL.transform.position = npc.transform.Find(WeaponLeft).transform.position;
                                                // The weapon's world rotation comes from the spawn
                                                // angles, not from the bone's orientation. The
                                                // weapon's initial alignment therefore matches the
                                                // body's spawn rotation, not the pose of the hand.
                                                weaponL.transform.rotation = Quaternion.Euler(RotX, RotY, RotZ);//角度
                                                weaponL.transform.localScale = new Vector3(weaponL.transform.localScale.x * DataManager._Instance.Model[l].Scale,
                                                    weaponL.transform.localScale.y * DataManager._Instance.Model[l].Scale,
                                                    weaponL.transform.localScale.z * DataManager._Instance.Model[l].Scale);//比例
                                                if (DataManager._Instance.Model[l].Motion != null)//如果有編號
                                                {
                                                    weaponL.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(string.Format("{0}/{1}", "Animator", DataManager._Instance.Model[l].Motion));
                                                }
                                            }
                                        }
                                    }
                                    if (DataManager._Instance.structure[j].RWeaponId != 0)
                                    {
                                        for (int l = 0; l < DataManager._Instance.Model.Count; l++)
                                        {
                                            if (DataManager._Instance.structure[j].RWeaponId == DataManager._Instance.Model[l].Id)
                                            {
                                                // The right weapon follows the same steps as the
                                                // left, attached to the transform named by WeaponRig
                                                // and loaded from Obj/Weapon/.
                                                GameObject weaponR = GameObject.Instantiate(Resources.Load("Obj/Weapon/" + DataManager._Instance.Model[l].Model)) as GameObject;
                                                weaponR.transform.localPosition = Vector3.zero;
                                                weaponR.transform.parent = npc.transform.Find(WeaponRig);
                                                weaponR.transform.position = npc.transform.Find(WeaponRig).transform.position;
                                                weaponR.transform.rotation = Quaternion.Euler(RotX, RotY, RotZ);//角度
                                                weaponR.transform.localScale = new Vector3(weaponR.transform.localScale.x * DataManager._Instance.Model[l].Scale,
                                                    weaponR.transform.localScale.y * DataManager._Instance.Model[l].Scale,
                                                    weaponR.transform.localScale.z * DataManager._Instance.Model[l].Scale);//比例
                                                if (DataManager._Instance.Model[l].Motion != null)//如果有編號
                                                {
                                                    weaponR.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(string.Format("{0}/{1}", "Animator", DataManager._Instance.Model[l].Motion));
                                                }
                                            }
                                        }
                                    }
                                    if (DataManager._Instance.structure[j].OrnamentId != 0)
                                    {
                                        for (int l = 0; l < DataManager._Instance.Model.Count; l++)
                                        {
                                            if (DataManager._Instance.structure[j].OrnamentId == DataManager._Instance.Model[l].Id)
                                            {
                                                // The ornament is loaded from Obj/Back/ and attached
                                                // to the BackObj transform. It is snapped to that
                                                // transform's position and scaled like the weapons.
                                                GameObject ornament = GameObject.Instantiate(Resources.Load("Obj/Back/" + DataManager._Instance.Model[l].Model)) as GameObject;
                                                ornament.transform.parent = npc.transform.Find(BackObj);
                                                ornament.transform.position = npc.transform.Find(BackObj).transform.position;
                                                ornament.transform.rotation = Quaternion.Euler(RotX, RotY, RotZ);//角度
                                                ornament.transform.localScale = new Vector3(ornament.transform.localScale.x * DataManager._Instance.Model[l].Scale,
                                                    ornament.transform.localScale.y * DataManager._Instance.Model[l].Scale,
                                                    ornament.transform.localScale.z * DataManager._Instance.Model[l].Scale);//比例
                                                if (DataManager._Instance.Model[l].Motion != null)//如果有編號
                                                {
                                                    ornament.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(string.Format("{0}/{1}", "Animator", DataManager._Instance.Model[l].Motion));
                                                }
                                            }
                                        }
                                    }
                                }//戰鬥型設施
                                // The object is returned right after the first matching body model
                                // has been fully configured.
                                return npc;
                            }
                        }
                        // This is reached when the structure row exists but no Model row has its
                        // SubjectId.
                        return null;
                    }
                }

            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first toil row whose NpcId equals str, or null when none matches. The spawner
    /// uses it to link prey, resources and fish to their interaction row.
    /// </summary>
    public static Toil PlayerToolsInteraction(int str)
    {
        for (int i = 0; i < DataManager._Instance.toil.Count; i++)
        {
            if (DataManager._Instance.toil[i].NpcId == str)
            {
                return DataManager._Instance.toil[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Looks up a toil row by its own Id rather than by NpcId, returning the first match or null.
    /// </summary>
    public static Toil PlayerToil(int ID)
    {
        for (int i = 0; i < DataManager._Instance.toil.Count; i++)
        {
            if (DataManager._Instance.toil[i].Id == ID)
            {
                return DataManager._Instance.toil[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Turns experience already stored in Exp into levels; it adds nothing itself. For example,
    /// with LV 3, Exp 250 and MaxExp 100, the first pass leaves Exp 150 and LV 4, and loads level
    /// 4's Exp as the new MaxExp. If that is 120, a second pass leaves Exp 30 at LV 5. It then
    /// checks whether the current guide step is a level goal.
    /// </summary>
    public static void PlayerIncreaseExp()//玩家增加經驗
    {
        // At or above MaxLV the call does nothing, including the guide check below.
        if (UiManager._Instance.playerdata.AcctonArchive[0].LV >= UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
        {
            return;
        }
        // The loop runs while this difference is zero or more, so Exp exactly equal to MaxExp
        // still levels up and leaves 0.
        int intexp = UiManager._Instance.playerdata.AcctonArchive[0].Exp - UiManager._Instance.playerdata.AcctonArchive[0].MaxExp;
        while (intexp >= 0)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].Exp -= UiManager._Instance.playerdata.AcctonArchive[0].MaxExp;
            UiManager._Instance.playerdata.AcctonArchive[0].LV++;

            // UpLv runs once for each level gained, before the new level's limits are loaded.
            UpLv();

            // The limits for the next level come from the row for the level just reached. MaxExp
            // is the amount needed to go one level further.
            Level lv = PlayerLvMaxExp(UiManager._Instance.playerdata.AcctonArchive[0].LV);
            UiManager._Instance.playerdata.AcctonArchive[0].MaxExp = lv.Exp;
            UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower = lv.Ep;
            UiManager._Instance.playerdata.AcctonArchive[0].MaxHp = lv.Hp;

            UiManager._Instance.playerdata.AcctonArchive[0].MaxExp = lv.Exp;
            // Each level-up refills Hp to the new MaxHp. PlayerPower is not refilled; only its
            // maximum changes.
            UiManager._Instance.playerdata.AcctonArchive[0].Hp = UiManager._Instance.playerdata.AcctonArchive[0].MaxHp;
            // Reaching the level cap discards any leftover experience and ends the loop through
            // intexp = -1.
            if (UiManager._Instance.playerdata.AcctonArchive[0].LV >= UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
            {
                UiManager._Instance.playerdata.AcctonArchive[0].Exp = 0;
                intexp = -1;
            }
            else
            {
                intexp = UiManager._Instance.playerdata.AcctonArchive[0].Exp - UiManager._Instance.playerdata.AcctonArchive[0].MaxExp;
            }
        }

        // Only the guide row matching the current GuideId is examined. If its Type is not 9 the
        // search stops without changes.
        for(int j=0;j< DataManager._Instance.guide.Count;j++)
        {
            if(DataManager._Instance.guide[j].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId)
            {
                if (DataManager._Instance.guide[j].Type == 9)
                {
                    // A Type 9 step completes once LV reaches Par. It then resets GuidePar and
                    // moves to the next GuideId. Below Par, GuidePar records the current LV as
                    // progress, and the diary is redrawn in both cases.
                    if(UiManager._Instance.playerdata.AcctonArchive[0].LV >= DataManager._Instance.guide[j].Par)
                    {
                        HinPanel(StrHin(619));
                        UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                        UiManager._Instance.playerdata.AcctonArchive[0].GuideId += 1;
                    }
                    else
                    {
                        UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = UiManager._Instance.playerdata.AcctonArchive[0].LV;
                    }
                    UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                    break;
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Chooses what the player's hands hold from the archive's Tool and Weapon ids, unless the
    /// player is mounted. Tool 0 means the weapon is shown, with weapon 1 meaning empty hands. Tool
    /// 1 means empty hands. Any higher tool id replaces the weapon with that tool.
    /// </summary>
    public static void PlayerHold()//玩家拿物件
    {
        if (UiManager._Instance.isplayerMount == 1)
        {
            return;
        }
        if (UiManager._Instance.playerdata.AcctonArchive[0].Tool == 0)//如果工具編號等於0
        {
            if (UiManager._Instance.playerdata.AcctonArchive[0].Weapon==1)
            {
                PutDownHold();//放下物件
            }
            else
            {
                PutDownHold();//放下物件
                HoldWeapon(UiManager._Instance.playerdata.AcctonArchive[0].Weapon);//拿武器
            }

        }
        else if (UiManager._Instance.playerdata.AcctonArchive[0].Tool == 1)//如果工具編號等於1
        {
            PutDownHold();//放下物件
        }
        else//如果大於1
        {
            PutDownHold();//放下物件
            HoldTool(UiManager._Instance.playerdata.AcctonArchive[0].Tool);//拿工具
        }
    }
    /// <summary>
    /// Destroy is deferred until the end of the frame, so childCount does not shrink during these
    /// loops and indexing by i reaches every child. Both hand transforms are looked up under the
    /// player's "Body" child.
    /// </summary>
    public static void PutDownHold()//放下物件 
    {
        for (int i = 0; i < UiManager._Instance.player.transform.Find("Body").transform.Find(UiManager._Instance.WeaponLeft).childCount; i++)//拿出所有子物件
        {
            GameObject.Destroy(UiManager._Instance.player.transform.Find("Body").transform.Find(UiManager._Instance.WeaponLeft).GetChild(i).gameObject);//刪除子物件
        }
        for (int i = 0; i < UiManager._Instance.player.transform.Find("Body").transform.Find(UiManager._Instance.WeaponRig).childCount; i++)//拿出所有子物件
        {
            GameObject.Destroy(UiManager._Instance.player.transform.Find("Body").transform.Find(UiManager._Instance.WeaponRig).GetChild(i).gameObject);//刪除子物件
        }
    }


    /// <summary>
    /// Clears both hands, then builds the weapon row's models. ZModel goes to the WeaponRig
    /// transform and FModel to WeaponLeft. Id 1 leaves the hands empty, and an unknown id also
    /// leaves them empty.
    /// </summary>
    public static void HoldWeapon(int weaponId)//拿武器
    {
        PutDownHold();//放下物件
        if (weaponId == 1)
        {
            return;
        }
        for (int k = 0; k < DataManager._Instance.weapon.Count; k++)
        {
            if (DataManager._Instance.weapon[k].Id == weaponId)//如果武器編號
            {
                if (DataManager._Instance.weapon[k].ZModel != null)//右側武器非空資料時
                {
                    // ZModel is a full Resources path, with no folder prefix added. The result
                    // must be a GameObject prefab for Instantiate to receive a value.
                    GameObject g1 = Resources.Load(DataManager._Instance.weapon[k].ZModel) as GameObject;//使得右側武器模型變成GameObject資料
                    GameObject R = GameObject.Instantiate(g1) as GameObject;//生成出右本體武器
                    R.name = "WeaponR";
                    R.transform.name = "WeaponR";
                    // SetParent keeps the world pose, so the next two lines move the copy onto the
                    // hand and match the player's root rotation rather than the hand's.
                    R.transform.SetParent(UiManager._Instance.player.transform.Find("Body").transform.Find(UiManager._Instance.WeaponRig));//將他設為玩家的子物件且使其為WeaponRig
                    R.transform.position = UiManager._Instance.player.transform.Find("Body").transform.Find(UiManager._Instance.WeaponRig).transform.position;//使拿武器物件的標止改為綁定物件的標止
                    R.transform.rotation = UiManager._Instance.player.transform.rotation;//使拿武器物件的角度改為綁定物件的角度
                }

                if (DataManager._Instance.weapon[k].FModel != null)//左側武器非空資料時
                {
                    GameObject g1 = Resources.Load(DataManager._Instance.weapon[k].FModel) as GameObject;//使得左側武器模型變成GameObject資料
                    GameObject L = GameObject.Instantiate(g1) as GameObject;//生成出左本體武器
                    L.name = "WeaponL";
                    L.transform.name = "WeaponL";
                    L.transform.SetParent(UiManager._Instance.player.transform.Find("Body").transform.Find(UiManager._Instance.WeaponLeft));//將他設為玩家的子物件且使其為WeaponLeft
                    L.transform.position = UiManager._Instance.player.transform.Find("Body").transform.Find(UiManager._Instance.WeaponLeft).transform.position;//使拿武器物件的標止改為綁定物件的標止
                    L.transform.rotation = UiManager._Instance.player.transform.rotation;//使拿武器物件的角度改為綁定物件的角度
                }
                break;
            }
        }
    }


    /// <summary>
    /// Works like HoldWeapon but reads the tool table. Its models are named "WeaponR" and "WeaponL"
    /// too, so PutDownHold clears tools and weapons alike.
    /// </summary>
    public static void HoldTool(int toolId)//拿工具
    {
        PutDownHold();//放下物件
        if (toolId == 1)
        {
            return;
        }
        for (int k = 0; k < DataManager._Instance.tool.Count; k++)
        {
            if (DataManager._Instance.tool[k].Id == toolId)//如果工具編號相等
            {
                if (DataManager._Instance.tool[k].ZModel != null)//副工具非空資料時
                {
                    GameObject g1 = Resources.Load(DataManager._Instance.tool[k].ZModel) as GameObject;//使得右側工具模型變成GameObject資料
                    GameObject R = GameObject.Instantiate(g1) as GameObject;//生成出右側工具
                    R.name = "WeaponR";
                    R.transform.name = "WeaponR";
                    R.transform.SetParent(UiManager._Instance.player.transform.Find("Body").transform.Find(UiManager._Instance.WeaponRig));//將他設為玩家的子物件且使其為WeaponRig
                    R.transform.position = UiManager._Instance.player.transform.Find("Body").transform.Find(UiManager._Instance.WeaponRig).transform.position;//使拿武器物件的標止改為綁定物件的標止
                    R.transform.rotation = UiManager._Instance.player.transform.rotation;//使拿武器物件的角度改為綁定物件的角度
                }

                if (DataManager._Instance.tool[k].FModel != null)//左側工具非空資料時
                {
                    GameObject g1 = Resources.Load(DataManager._Instance.tool[k].FModel) as GameObject;//使得左側工具模型變成GameObject資料
                    GameObject L = GameObject.Instantiate(g1) as GameObject;//生成出左側工具
                    L.name = "WeaponL";
                    L.transform.name = "WeaponL";
                    L.transform.SetParent(UiManager._Instance.player.transform.Find("Body").transform.Find(UiManager._Instance.WeaponLeft));//將他設為玩家的子物件且使其為WeaponLeft
                    L.transform.position = UiManager._Instance.player.transform.Find("Body").transform.Find(UiManager._Instance.WeaponLeft).transform.position;//使拿武器物件的標止改為綁定物件的標止
                    L.transform.rotation = UiManager._Instance.player.transform.rotation;//使拿武器物件的角度改為綁定物件的角度

                }
                break;
            }
        }
    }

    /// <summary>
    /// Treats lv as a study row Id and compares that row's required Lv with the player's talent
    /// whose ID equals the row's Type. If the player's talent is at level 2 and the row requires 3,
    /// the result is false; at 3 or above it is true. It also returns false when the study row or
    /// the player's talent is missing.
    /// </summary>
    public static bool PlayerTalentWork(int lv)//玩家的天賦能否工作
    {
        for (int i = 0; i < DataManager._Instance.study.Count; i++)
        {
            if (DataManager._Instance.study[i].Id == lv)
            {
                for (int k = 0; k < UiManager._Instance.playerdata.Talentdata.Count; k++)
                {
                    if (UiManager._Instance.playerdata.Talentdata[k].ID ==
                        DataManager._Instance.study[i].Type)
                    {
                        if (DataManager._Instance.study[i].Lv > UiManager._Instance.playerdata.Talentdata[k].Lv)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }

                    }
                }
                break;
            }
        }
        return false;

    }

    /// <summary>
    /// Returns true when the player may use toolId, and makes it the current tool if it is not
    /// already. Id 0 is always allowed with no change. Otherwise the tool must appear in AcctonTool
    /// of the account whose Id equals Curret.AcctonDataId. This writes to that account's archive,
    /// not to UiManager playerdata.
    /// </summary>
    public static bool PlayerToolCut(int toolId, int costDp)//玩家工具切換
    {
        if (toolId == 0)//順便取得工具或者都回手
        {
            return true;
        }
        for (int j = 0; j < DataManager._Instance.Curret.AcctonData.Count; j++)
        {
            if (DataManager._Instance.Curret.AcctonData[j].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                if (DataManager._Instance.Curret.AcctonData[j].AcctonArchive[0].Tool != toolId)
                {
                    for (int k = 0; k < DataManager._Instance.Curret.AcctonData[j].AcctonTool.Count; k++)
                    {
                        if (DataManager._Instance.Curret.AcctonData[j].AcctonTool[k].Id == toolId)
                        {
                            DataManager._Instance.Curret.AcctonData[j].AcctonArchive[0].Tool = toolId;
                            return true;
                        }
                    }
                }
                else
                {
                    for (int k = 0; k < DataManager._Instance.Curret.AcctonData[j].AcctonTool.Count; k++)
                    {
                        if (DataManager._Instance.Curret.AcctonData[j].AcctonTool[k].Id == toolId)
                        {
                            return true;
                        }
                    }
                }
                break;
            }
        }
        return false;
    }


    /// <summary>
    /// EP is subtracted only when enough remains. With 5 power and a cost of 8 nothing changes, and
    /// the caller is not told.
    /// </summary>
    public static void PlayerDeductEp(int CostEp)//扣除玩家的EP
    {
        if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= CostEp)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - CostEp;
        }
    }

    /// <summary>
    /// Spawns with the player's own bone names from UiManager as attachment points, and with
    /// ReBuildId 0.
    /// </summary>
    public static GameObject GenerateTWO(int MapId, int NpcId, Vector3 initial, float RotX, float RotY, float RotZ)//生成模型
    {
        return GenerateTWO(MapId, NpcId, initial, RotX, RotY, RotZ, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
    }

    /// <summary>
    /// The five catch slots are read in order, and counting stops at the first slot that is not
    /// positive. With PropA 5, PropB 7 and PropC 0, n is 2 and any later slot is ignored. The
    /// integer Random.Range excludes its upper bound, so the index falls in 0 to n - 1. The count
    /// falls in MinN to MaxN inclusive: MinN 1 and MaxN 3 give 1, 2 or 3. The main panel refreshes
    /// even when no fish row matches.
    /// </summary>
    public static void PlayerFishing(int id)//釣魚收穫: 釣點的魚表 PropA-E 隨機一種, MinN-MaxN 條
    {
        for (int i = 0; i < DataManager._Instance.fish.Count; i++)
        {
            if (DataManager._Instance.fish[i].NpcId == id)
            {
                int[] props = { DataManager._Instance.fish[i].PropA, DataManager._Instance.fish[i].PropB, DataManager._Instance.fish[i].PropC, DataManager._Instance.fish[i].PropD, DataManager._Instance.fish[i].PropE };
                int n = 0;
                while (n < props.Length && props[n] > 0)
                {
                    n++;
                }
                if (n > 0)
                {
                    PlayerGatherTWO(props[UnityEngine.Random.Range(0, n)], UnityEngine.Random.Range(DataManager._Instance.fish[i].MinN, DataManager._Instance.fish[i].MaxN + 1));
                }
                break;
            }
        }
        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
    }

    /// <summary>
    /// Returns 1 when the book row exists and none of its talent or friendship requirements is
    /// failed, and 0 otherwise. Positive TalentA and TalentB name study rows. A study row fails
    /// when the player's talent matching its Type is below its Lv. Positive FriendC and FriendD
    /// name friendship rows, which fail when the player's record for that FriendId is below its Lv.
    /// A zero or negative id adds no requirement.
    /// </summary>
    public static int BookOpen(int bookId)//圖鑑能否解鎖 1可解鎖
    {
        for (int i = 0; i < DataManager._Instance.book.Count; i++)
        {
            if (DataManager._Instance.book[i].Id == bookId)
            {
                for (int b = 0; b < DataManager._Instance.study.Count; b++)
                {
                    if ((DataManager._Instance.book[i].TalentA > 0 && DataManager._Instance.study[b].Id == DataManager._Instance.book[i].TalentA) ||
                        (DataManager._Instance.book[i].TalentB > 0 && DataManager._Instance.study[b].Id == DataManager._Instance.book[i].TalentB))
                    {
                        for (int c = 0; c < UiManager._Instance.playerdata.Talentdata.Count; c++)
                        {
                            if (UiManager._Instance.playerdata.Talentdata[c].ID == DataManager._Instance.study[b].Type && UiManager._Instance.playerdata.Talentdata[c].Lv < DataManager._Instance.study[b].Lv)
                            {
                                return 0;
                            }
                        }
                    }
                }
                // The friendship checks run only after every talent requirement has passed, and
                // the first failed check returns 0 at once.
                for (int b = 0; b < DataManager._Instance.friendship.Count; b++)
                {
                    if ((DataManager._Instance.book[i].FriendC > 0 && DataManager._Instance.friendship[b].Id == DataManager._Instance.book[i].FriendC) ||
                        (DataManager._Instance.book[i].FriendD > 0 && DataManager._Instance.friendship[b].Id == DataManager._Instance.book[i].FriendD))
                    {
                        for (int c = 0; c < UiManager._Instance.playerdata.Frienddata.Count; c++)
                        {
                            if (UiManager._Instance.playerdata.Frienddata[c].Id == DataManager._Instance.friendship[b].FriendId && UiManager._Instance.playerdata.Frienddata[c].Lv < DataManager._Instance.friendship[b].Lv)
                            {
                                return 0;
                            }
                        }
                    }
                }
                return 1;
            }
        }
        return 0;
    }
}
