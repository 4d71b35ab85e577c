/*
 * Static helpers on Tools that spawn family NPCs and the player and put items into storage.
 * MapFamily spawns family members whose myfamily state is 1, 2 or 3. PlayerGenerate assembles the
 * player on foot or mounted from the current account's archive, using the
 * PlayerBody/Back/Weapon/Car lookups that instantiate a table row's model. PlayerGatherTWO and
 * PlayerGatherPet add items by topping up existing stacks first and then filling free slot
 * numbers; PutPackPropNum predicts whether such an add fits in the bag. All of them read
 * UiManager._Instance.playerdata and DataManager._Instance tables, which must already be loaded.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public partial class Tools : MonoBehaviour
{
	/// <summary>
	/// 生成新的
	/// </summary>
	public static void MapFamily()
	{
		// Index i also staggers the wait time: entry i gets WTime 10 + 1.5·i seconds, so the third
		// entry (i = 2) gets 13.
		for (int i = 0; i < UiManager._Instance.playerdata.myfamily.Count; i++)
		{
			// Entries with state 0 are skipped. For the others, the inner loop finds the family
			// table row with the same Id, which supplies the model, position, Tr and the six
			// way-point values.
			if (UiManager._Instance.playerdata.myfamily[i].state > 0)
				for (int j = 0; j < DataManager._Instance.family.Count; j++)
				{
					if (DataManager._Instance.family[j].Id == UiManager._Instance.playerdata.myfamily[i].Id)
					{
						// State 1 spawns at the row's Px/Py/Pz with its collider left on and no
						// buff effect.
						if (UiManager._Instance.playerdata.myfamily[i].state == 1)
						{
							Vector3 position = new Vector3((float)DataManager._Instance.family[j].Px, (float)DataManager._Instance.family[j].Py, (float)DataManager._Instance.family[j].Pz);
							GameObject member = GenerateTWO(200, DataManager._Instance.family[j].NpcID, position, 0f, DataManager._Instance.family[j].Tr, 0f, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
							member.AddComponent<FamilyAi>();
							member.GetComponent<FamilyAi>().Tr = DataManager._Instance.family[j].Tr;
							member.GetComponent<FamilyAi>().FamID = DataManager._Instance.family[j].Id;
							member.GetComponent<FamilyAi>().NpcId = DataManager._Instance.family[j].NpcID;
							member.GetComponent<FamilyAi>().Sta = 1;
							member.GetComponent<FamilyAi>().WTime = 10f + (float)i * 1.5f;
							member.GetComponent<FamilyAi>().WgP = DataManager._Instance.family[j].WgWay;
							member.GetComponent<FamilyAi>().WbP = DataManager._Instance.family[j].WbWay;
							member.GetComponent<FamilyAi>().RgP = DataManager._Instance.family[j].RgWay;
							member.GetComponent<FamilyAi>().RbP = DataManager._Instance.family[j].RbWay;
							member.GetComponent<FamilyAi>().SgP = DataManager._Instance.family[j].SgWay;
							member.GetComponent<FamilyAi>().SbP = DataManager._Instance.family[j].SbWay;
                            break;
						}
						else if (UiManager._Instance.playerdata.myfamily[i].state == 2)
						{
							// State 2 spawns at the fixed point (100, -100, 100) with its
							// CapsuleCollider off. It gets the Buff001 effect 0.85 units above it
							// and FamilyAi.Init(1).
							Vector3 position = new Vector3(100f, -100f, 100f);
							GameObject member = GenerateTWO(200, DataManager._Instance.family[j].NpcID, position, 0f, DataManager._Instance.family[j].Tr, 0f, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
							member.gameObject.GetComponent<CapsuleCollider>().enabled = false;
							member.AddComponent<FamilyAi>();
							member.GetComponent<FamilyAi>().Tr = DataManager._Instance.family[j].Tr;
							member.GetComponent<FamilyAi>().FamID = DataManager._Instance.family[j].Id;
							member.GetComponent<FamilyAi>().NpcId = DataManager._Instance.family[j].NpcID;
							member.GetComponent<FamilyAi>().Sta = 2;
							member.GetComponent<FamilyAi>().WTime = 10f + (float)i * 1.5f;
							member.GetComponent<FamilyAi>().WgP = DataManager._Instance.family[j].WgWay;
							member.GetComponent<FamilyAi>().WbP = DataManager._Instance.family[j].WbWay;
							member.GetComponent<FamilyAi>().RgP = DataManager._Instance.family[j].RgWay;
							member.GetComponent<FamilyAi>().RbP = DataManager._Instance.family[j].RbWay;
							member.GetComponent<FamilyAi>().SgP = DataManager._Instance.family[j].SgWay;
							member.GetComponent<FamilyAi>().SbP = DataManager._Instance.family[j].SbWay;
							GameObject buffObj = Instantiate(Resources.Load("Obj/Scenery/Buff001"), member.gameObject.transform) as GameObject;
							buffObj.name = "Buff";
							buffObj.transform.name = "Buff";
							buffObj.transform.localPosition = Vector3.up * 0.85f;
							// Init runs only after every FamilyAi field above has been set.
							member.GetComponent<FamilyAi>().Init(1);
                            break;
						}
						else if (UiManager._Instance.playerdata.myfamily[i].state == 3)
						{
							// State 3 spawns at the row's position with its collider off. A buff
							// of 1 adds Buff001 and calls Init(3); a buff of 2 adds Buff002 and
							// calls Init(2). Any other buff value leaves the member with no effect
							// and no Init call.
							Vector3 position = new Vector3((float)DataManager._Instance.family[j].Px, (float)DataManager._Instance.family[j].Py, (float)DataManager._Instance.family[j].Pz);
							GameObject member = GenerateTWO(200, DataManager._Instance.family[j].NpcID, position, 0f, DataManager._Instance.family[j].Tr, 0f, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
							member.AddComponent<FamilyAi>();
							member.GetComponent<FamilyAi>().Tr = DataManager._Instance.family[j].Tr;
							member.GetComponent<FamilyAi>().FamID = DataManager._Instance.family[j].Id;
							member.GetComponent<FamilyAi>().NpcId = DataManager._Instance.family[j].NpcID;
							member.GetComponent<FamilyAi>().Sta = 3;
							member.GetComponent<FamilyAi>().WTime = 10f + (float)i * 1.5f;
							member.GetComponent<FamilyAi>().WgP = DataManager._Instance.family[j].WgWay;
							member.GetComponent<FamilyAi>().WbP = DataManager._Instance.family[j].WbWay;
							member.GetComponent<FamilyAi>().RgP = DataManager._Instance.family[j].RgWay;
							member.GetComponent<FamilyAi>().RbP = DataManager._Instance.family[j].RbWay;
							member.GetComponent<FamilyAi>().SgP = DataManager._Instance.family[j].SgWay;
							member.GetComponent<FamilyAi>().SbP = DataManager._Instance.family[j].SbWay;
							member.gameObject.GetComponent<CapsuleCollider>().enabled = false;
							if (UiManager._Instance.playerdata.myfamily[i].buff == 1)
							{
								GameObject buffObj = Instantiate(Resources.Load("Obj/Scenery/Buff001"), member.gameObject.transform) as GameObject;
								buffObj.name = "Buff";
								buffObj.transform.name = "Buff";
								buffObj.transform.localPosition = Vector3.up * 0.85f;
								member.GetComponent<FamilyAi>().Init(3);
                                break;
							}
							else if (UiManager._Instance.playerdata.myfamily[i].buff == 2)
							{
								GameObject buffObj = Instantiate(Resources.Load("Obj/Scenery/Buff002"), member.gameObject.transform) as GameObject;
								buffObj.name = "Buff";
								buffObj.transform.name = "Buff";
								buffObj.transform.localPosition = Vector3.up * 0.85f;
								member.GetComponent<FamilyAi>().Init(2);
                                break;
							}
						}
						// Stops searching after the matching row; an entry with a state above 3
						// reaches here with nothing spawned.
						break;
					}
				}
		}
	}

	/// <summary>
	/// 生成玩家
	/// </summary>
	public static GameObject PlayerGenerate(Vector3 POS)
	{
		// Only the account whose Id equals AcctonDataId is built. If none matches, nothing is
		// created and null is returned.
		for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
		{
			if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
			{
				// The root gets tag "Role" and a fixed 45° yaw. Body, car and equipment are
				// parented below it and copy that rotation.
				GameObject player = Instantiate( Resources.Load("Obj/Player/Player")) as GameObject;
				player.tag = "Role";
				player.name = "Player";
				player.transform.name = "Player";
				player.transform.position = POS;
				player.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
				// Speed is set on both paths, so a prefab that already carries PlayerMoveAi still
				// gets this archive's speed.
				if (player.transform.GetComponent<PlayerMoveAi>() == null)
				{
					player.AddComponent<PlayerMoveAi>();
					player.transform.GetComponent<PlayerMoveAi>().speed = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].speed;
				}
				else
					player.transform.GetComponent<PlayerMoveAi>().speed = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].speed;
				if (!DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].isMount)
				{
					GameObject body = PlayerBody(DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Clothing);
					GameObject back = PlayerBack(DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Back);
					GameObject weaponRight = PlayerWeapon(DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Weapon, 1);
					GameObject weaponLeft = PlayerWeapon(DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Weapon, 2);
					// Without a body there is nowhere to hang the back or weapons, so any that
					// were created are destroyed. The bare root is still set up and returned.
					if (body == null)
					{
						Debug.LogError("外装不存在");
						if (back != null)
							Destroy(back);
						if (weaponRight != null)
							Destroy(weaponRight);
						if (weaponLeft != null)
							Destroy(weaponLeft);
					}
					else
					{
						body.tag = "Player";
						body.name = "Body";
						body.transform.name = "Body";
						body.transform.SetParent(player.transform);
						body.transform.position = player.transform.position;
						body.transform.rotation = player.transform.rotation;
						body.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(string.Format("{0}/{1}", "Animator", "Player"));
						body.GetComponent<Animator>().SetBool("Ride", false);
						body.AddComponent<PlayerAction>();
						body.AddComponent<SphereCollider>();
						// Dividing by the body's local x scale keeps the trigger at 1.5 world
						// units under an unscaled root; for example, a body scaled 0.5 gets radius
						// 3.
						body.GetComponent<SphereCollider>().radius = 1.5f / body.transform.localScale.x;
						body.GetComponent<SphereCollider>().isTrigger = true;
						if (back != null)
						{
							back.name = "Back";
							back.transform.name = "Back";
							// Back and weapons are parented to the body child transforms named by
							// UiManager.BackObj, WeaponRig and WeaponLeft, which the body model
							// must contain.
							back.transform.SetParent(body.transform.Find(UiManager._Instance.BackObj).transform);
							back.transform.position = body.transform.Find(UiManager._Instance.BackObj).transform.position;
							back.transform.rotation = player.transform.rotation;
						}
						if (weaponRight != null)
						{
							weaponRight.name = "WeaponR";
							weaponRight.transform.name = "WeaponR";
							weaponRight.transform.SetParent(body.transform.Find(UiManager._Instance.WeaponRig).transform);
							weaponRight.transform.position = body.transform.Find(UiManager._Instance.WeaponRig).transform.position;
							weaponRight.transform.rotation = player.transform.rotation;
						}
						if (weaponLeft != null)
						{
							weaponLeft.name = "WeaponL";
							weaponLeft.transform.name = "WeaponL";
							weaponLeft.transform.SetParent(body.transform.Find(UiManager._Instance.WeaponLeft).transform);
							weaponLeft.transform.position = body.transform.Find(UiManager._Instance.WeaponLeft).transform.position;
							weaponLeft.transform.rotation = player.transform.rotation;
						}
					}
					// The walking state is written back here: isplayerMount 0, archive isMount
					// false, and attack recomputed by PlayerHurt from UiManager.playerdata.
					UiManager._Instance.isplayerMount = 0;
					player.transform.GetComponent<PlayerMoveAi>().speed = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].speed;
					DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].isMount = false;
					PlayerHurt();
					// The child "Find" sphere takes the equipped weapon's MaxRange as its radius;
					// with no matching weapon row it keeps the prefab's radius.
					for (int j = 0; j < DataManager._Instance.weapon.Count; j++)
					{
						if (DataManager._Instance.weapon[j].Id == DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Weapon)
						{
							player.transform.Find("Find").GetComponent<SphereCollider>().radius = DataManager._Instance.weapon[j].MaxRange;
                            break;
						}
					}
				}
				else if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].isMount)
				{
					GameObject car = PlayerCar(DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Car);
					GameObject body = PlayerBody(DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Clothing);
					GameObject back = PlayerBack(DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Back);
					// These defaults are used when no car row matches the archive's Car id.
					// Otherwise the row's Ani names the animator controller and Hang names the car
					// child the body sits on.
					string animatorName = "mount";
					string hangPoint = "Lmount";
					for (int k = 0; k < DataManager._Instance.car.Count; k++)
					{
						if (DataManager._Instance.car[k].Id == DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Car)
						{
							animatorName = DataManager._Instance.car[k].Ani;
							hangPoint = DataManager._Instance.car[k].Hang;
							Debug.Log(animatorName);
                            break;
						}
					}
					// Without the car model, the body and back are destroyed, but the mounted
					// flags and the Find radius below are still set.
					if (car == null)
					{
						Debug.LogError("坐骑不存在");
						if (body != null)
							Destroy(body);
						if (back != null)
							Destroy(back);
					}
					else
					{
						car.tag = "Player";
						car.name = "Car";
						car.transform.name = "Car";
						car.transform.SetParent(player.transform);
						car.transform.position = player.transform.position;
						car.transform.rotation = player.transform.rotation;
						car.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(string.Format("{0}/{1}", "Animator", animatorName));
						car.AddComponent<PlayerMountAi>();
						Debug.Log(car.transform.position);
						if (body != null)
						{
							body.tag = "Player";
							body.name = "Body";
							body.transform.name = "Body";
							// The body rides on the car's Hang child with the Ride flag on. Unlike
							// the walking case, it gets no trigger SphereCollider and no weapons.
							body.transform.SetParent(car.transform.Find(hangPoint).transform);
							body.transform.position = car.transform.Find(hangPoint).transform.position;
							body.transform.rotation = player.transform.rotation;
							body.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(string.Format("{0}/{1}", "Animator", "Player"));
							body.GetComponent<Animator>().SetBool("Ride", true);
							body.AddComponent<PlayerAction>();
							if (back != null)
							{
								back.name = "Back";
								back.transform.name = "Back";
								back.transform.SetParent(body.transform.Find(UiManager._Instance.BackObj).transform);
								back.transform.position = body.transform.Find(UiManager._Instance.BackObj).transform.position;
								back.transform.rotation = player.transform.rotation;
							}
						}
						// The mounted move speed becomes the car row's Speen, replacing the
						// archive speed set earlier.
						for (int l = 0; l < DataManager._Instance.car.Count; l++)
						{
							if (DataManager._Instance.car[l].Id == DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Car)
							{
								player.transform.GetComponent<PlayerMoveAi>().speed = DataManager._Instance.car[l].Speen;
                                break;
							}
						}
					}
					// While mounted, the Find sphere radius is fixed at 1, whatever weapon is
					// equipped.
					player.transform.Find("Find").GetComponent<SphereCollider>().radius = 1f;
					UiManager._Instance.isplayerMount = 1;
					DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].isMount = true;
					PlayerHurt();
				}
				// The root is also stored as UiManager.player before it is returned.
				UiManager._Instance.player = player;
				return player;
			}
		}
		return null;
	}

	/// <summary>
	/// end chooses the piece: 1 loads the row's ZModel and 2 its FModel. An id of 0, an unknown id,
	/// a null path for that piece or any other end value gives null.
	/// </summary>
	public static GameObject PlayerWeapon(int str, int end)
	{
		if (str != 0)
		{
			for (int i = 0; i < DataManager._Instance.weapon.Count; i++)
			{
				if (DataManager._Instance.weapon[i].Id == str)
				{
					if (end == 1 && DataManager._Instance.weapon[i].ZModel != null)
					{
						return Instantiate(Resources.Load(DataManager._Instance.weapon[i].ZModel)) as GameObject;
					}
					else if (end == 2 && DataManager._Instance.weapon[i].FModel != null)
					{
						GameObject weapon = Instantiate(Resources.Load(DataManager._Instance.weapon[i].FModel)) as GameObject;
						Debug.Log("FModel");
						return weapon;
					}
					else
						return null;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Id 0 means none and returns null without searching. Otherwise the first row with that Id has
	/// its Model loaded from Resources and instantiated; with no row, the result is null.
	/// </summary>
	public static GameObject PlayerBack(int str)
	{
		if (str != 0)
		{
			for (int i = 0; i < DataManager._Instance.back.Count; i++)
			{
				if (DataManager._Instance.back[i].Id == str)
				{
					return Instantiate(Resources.Load(DataManager._Instance.back[i].Model)) as GameObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same lookup as PlayerBack, over the suit table.
	/// </summary>
	public static GameObject PlayerBody(int str)
	{
		if (str != 0)
		{
			for (int i = 0; i < DataManager._Instance.suit.Count; i++)
			{
				if (DataManager._Instance.suit[i].Id == str)
				{
					return Instantiate(Resources.Load(DataManager._Instance.suit[i].Model)) as GameObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same lookup as PlayerBack, over the car table.
	/// </summary>
	public static GameObject PlayerCar(int str)
	{
		if (str != 0)
		{
			for (int i = 0; i < DataManager._Instance.car.Count; i++)
			{
				if (DataManager._Instance.car[i].Id == str)
				{
					return Instantiate(Resources.Load(DataManager._Instance.car[i].Model)) as GameObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 玩家用升级最大经验
	/// </summary>
	public static Level PlayerLvMaxExp(int str)
	{
		// Linear search for the level row whose Lv equals str; null when no row matches.
		for (int i = 0; i < DataManager._Instance.level.Count; i++)
			if (DataManager._Instance.level[i].Lv == str)
				return DataManager._Instance.level[i];
		return null;
	}

	/// <summary>
	/// Adds Number of item str to the bag. The stack cap is the item's MaxQTY plus the archive's
	/// MaxPile. Partly filled stacks of this item are topped up first, then new stacks go into free
	/// slot numbers 1..GridNumber, and any remainder is reported.
	/// </summary>
	public static void PlayerGatherTWO(int str, int Number)
	{
		int gridNumber = UiManager._Instance.playerdata.AcctonArchive[0].GridNumber;
		int maxQuantity = 0;
		int remaining = Number;
		int propIndex = -1;
		for (int i = 0; i < DataManager._Instance.prop.Count; i++)
			if (DataManager._Instance.prop[i].Id == str)
			{
				maxQuantity = DataManager._Instance.prop[i].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile;
				propIndex = i;
				break;
			}
		// An id missing from the prop table adds nothing and shows no message.
		if (propIndex < 0)
		{
			return;
		}
		// For example, with a cap of 20, stacks of 15 and 18, and Number 10: the first stack fills
		// to 20 (remaining 5), the second fills to 20 (remaining 3), and a new slot then takes 3.
		for (int j = 0; j < UiManager._Instance.playerdata.AcctonProp.Count; j++)
			if (UiManager._Instance.playerdata.AcctonProp[j].Id == str && UiManager._Instance.playerdata.AcctonProp[j].Quantity < maxQuantity)
			{
				int space = maxQuantity - UiManager._Instance.playerdata.AcctonProp[j].Quantity;
				if (space >= remaining)
				{
					UiManager._Instance.playerdata.AcctonProp[j].Quantity = UiManager._Instance.playerdata.AcctonProp[j].Quantity + remaining;
					// When existing stacks absorb everything, the message shows the full Number
					// and no full-bag check runs.
					HinPropPanel(StrHin(DataManager._Instance.prop[propIndex].NameTX) + " + " + Number);
					return;
				}
				UiManager._Instance.playerdata.AcctonProp[j].Quantity = maxQuantity;
				remaining -= space;
			}
		// A slot is free when no AcctonProp has that Num. Each free slot takes up to the cap, so
		// remaining 45 with a cap of 20 makes stacks of 20, 20 and 5.
		for (int k = 1; k <= gridNumber; k++)
		{
			// True here only on the first pass, when Number is 0 or less and no stack took it;
			// other full fits break at the end of the loop body.
			if (remaining <= 0)
			{
				HinPropPanel(StrHin(DataManager._Instance.prop[propIndex].NameTX) + " + " + Number);
				break;
			}
			bool occupied = false;
			for (int l = 0; l < UiManager._Instance.playerdata.AcctonProp.Count; l++)
				if (k == UiManager._Instance.playerdata.AcctonProp[l].Num)
				{
					occupied = true;
					break;
				}
			if (!occupied)
			{
				AcctonProp acctonProp = new AcctonProp();
				acctonProp.Id = str;
				if (remaining > maxQuantity)
				{
					acctonProp.Quantity = maxQuantity;
					remaining -= maxQuantity;
				}
				else
				{
					acctonProp.Quantity = remaining;
					remaining = 0;
				}
				acctonProp.Num = k;
				UiManager._Instance.playerdata.AcctonProp.Add(acctonProp);
				if (remaining <= 0)
				{
					HinPropPanel(StrHin(DataManager._Instance.prop[propIndex].NameTX) + " + " + Number);
					break;
				}
			}
		}
		// Checked after adding, so the full-bag notice shows whenever the stack count reaches
		// GridNumber, even if everything fit.
		if (PackFullMax())
		{
			UiManager._Instance.MainPanelManager.MainPanelctrl.PackFull();
		}
		// On a partial fit, the amount that went in is shown if it is above zero. Then texts 519
		// and 520 are shown with the leftover count and the item name.
		if (remaining > 0)
		{
			int added = Number - remaining;
			if (added > 0)
			{
				HinPropPanel(StrHin(DataManager._Instance.prop[propIndex].NameTX) + " + " + added);
			}
			HinPanel(string.Concat(new object[]
			{
				StrHin(519),
				StrHin(520),
				remaining,
				StrHin(DataManager._Instance.prop[propIndex].NameTX)
			}));
		}
	}

	/// <summary>
	/// Counts stack entries, not slot numbers, against GridNumber, so a count at or above
	/// GridNumber is full.
	/// </summary>
	public static bool PackFullMax()
	{
		if (UiManager._Instance.playerdata.AcctonProp.Count < UiManager._Instance.playerdata.AcctonArchive[0].GridNumber)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Below level 4 nothing spawns. Otherwise one of five NPC ids, each equally likely, is spawned
	/// at (37, 2, 33).
	/// </summary>
	public static void HomeShop()
	{
		if (UiManager._Instance.playerdata.AcctonArchive[0].LV < 4)
		{
            return;
        }
        // Reseeds Unity's shared Random from the clock ticks cast to int, which also changes the
        // sequence every later Random caller sees.
        UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
        int index = UnityEngine.Random.Range(0, 5);
		if (index == 0)
		{
			GenerateTWO(100, 1016, new Vector3(37f, 2f, 33f), 0f, 0f, 0f, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
		}
		else if (index == 1)
		{
			GenerateTWO(100, 1017, new Vector3(37f, 2f, 33f), 0f, 0f, 0f, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
		}
		else if (index == 2)
		{
			GenerateTWO(100, 1018, new Vector3(37f, 2f, 33f), 0f, 0f, 0f, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
		}
		else if (index == 3)
		{
			GenerateTWO(100, 1019, new Vector3(37f, 2f, 33f), 0f, 0f, 0f, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
		}
		else if (index == 4)
		{
			GenerateTWO(100, 9001, new Vector3(37f, 2f, 33f), 0f, 0f, 0f, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
		}
	}

	/// <summary>
	/// Same stacking as PlayerGatherTWO, but into the current account's petGrid, using the
	/// archive's Petgrid as the slot count and PetGrid.Number as the slot number. No full-bag
	/// notice is shown.
	/// </summary>
	public static void PlayerGatherPet(int str, int Number)
	{
		int gridNumber = UiManager._Instance.playerdata.AcctonArchive[0].Petgrid;
		int maxQuantity = 0;
		int remaining = Number;
		int propIndex = -1;
		for (int i = 0; i < DataManager._Instance.prop.Count; i++)
			if (DataManager._Instance.prop[i].Id == str)
			{
				maxQuantity = DataManager._Instance.prop[i].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile;
				propIndex = i;
				break;
			}
		if (propIndex < 0)
		{
			return;
		}
		// Only the account whose Id is AcctonDataId receives the items. If none matches, nothing
		// is added and no message appears.
		for (int j = 0; j < DataManager._Instance.Curret.AcctonData.Count; j++)
			if (DataManager._Instance.Curret.AcctonData[j].Id == DataManager._Instance.Curret.AcctonDataId)
			{
				for (int k = 0; k < DataManager._Instance.Curret.AcctonData[j].petGrid.Count; k++)
					if (DataManager._Instance.Curret.AcctonData[j].petGrid[k].Id == str && DataManager._Instance.Curret.AcctonData[j].petGrid[k].Quantity < maxQuantity)
					{
						// For example, with a cap of 10, a stack of 7 and Number 5: the space of 3
						// is less than 5, so the stack fills to 10 and remaining becomes 2 for a
						// new slot.
						int space = maxQuantity - DataManager._Instance.Curret.AcctonData[j].petGrid[k].Quantity;
						if (space >= remaining)
						{
							DataManager._Instance.Curret.AcctonData[j].petGrid[k].Quantity = DataManager._Instance.Curret.AcctonData[j].petGrid[k].Quantity + remaining;
							HinPropPanel(StrHin(DataManager._Instance.prop[propIndex].NameTX) + " + " + Number);
							return;
						}
						DataManager._Instance.Curret.AcctonData[j].petGrid[k].Quantity = maxQuantity;
						remaining -= space;
					}
				for (int l = 1; l <= gridNumber; l++)
				{
					if (remaining <= 0)
					{
						HinPropPanel(StrHin(DataManager._Instance.prop[propIndex].NameTX) + " + " + Number);
						return;
					}
					bool occupied = false;
					for (int m = 0; m < DataManager._Instance.Curret.AcctonData[j].petGrid.Count; m++)
						if (l == DataManager._Instance.Curret.AcctonData[j].petGrid[m].Number)
						{
							occupied = true;
							break;
						}
					if (!occupied)
					{
						PetGrid petGrid = new PetGrid();
						petGrid.Id = str;
						if (remaining > maxQuantity)
						{
							petGrid.Quantity = maxQuantity;
							remaining -= maxQuantity;
						}
						else
						{
							petGrid.Quantity = remaining;
							remaining = 0;
						}
						petGrid.Number = l;
						DataManager._Instance.Curret.AcctonData[j].petGrid.Add(petGrid);
						if (remaining <= 0)
						{
							HinPropPanel(StrHin(DataManager._Instance.prop[propIndex].NameTX) + " + " + Number);
							return;
						}
					}
				}
				if (remaining > 0)
				{
					int added = Number - remaining;
					if (added > 0)
					{
						HinPropPanel(StrHin(DataManager._Instance.prop[propIndex].NameTX) + " + " + added);
					}
					HinPanel(string.Concat(new object[]
					{
						StrHin(519),
						StrHin(520),
						remaining,
						StrHin(DataManager._Instance.prop[propIndex].NameTX)
					}));
				}
				// Stops after the current account has been handled.
				break;
			}
	}

	/// <summary>
	/// 刷新玩家攻击力
	/// </summary>
	public static void PlayerHurt()
	{
		// The player's LV must have a row in the level table, because level is used without a null
		// check.
		Level level = PlayerLvMaxExp(UiManager._Instance.playerdata.AcctonArchive[0].LV);
		UiManager._Instance.playerdata.AcctonArchive[0].Attack = level.Att;
		for (int i = 0; i < DataManager._Instance.weapon.Count; i++)
			if (DataManager._Instance.weapon[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon)
			{
				// Attack is the level's Att plus the equipped weapon's Hurt; for example, Att 12
				// with a Hurt 5 weapon gives 17. With no matching weapon, such as Weapon 0, it
				// stays at Att.
				UiManager._Instance.playerdata.AcctonArchive[0].Attack = level.Att + DataManager._Instance.weapon[i].Hurt;
				break;
			}
	}

	/// <summary>
	/// 背包能否放下道具
	/// </summary>
	public static bool PutPackPropNum(int str, int Number)
	{
		// Room is the free space in existing stacks of this item plus (GridNumber − stack count) ×
		// cap when the bag is not full. For example, with a cap of 20, one stack of 15 and 3 free
		// slots, room is 5 + 60 = 65, so 65 fits and 66 does not.
		int maxQuantity = 0;
		int space = 0;
		for (int i = 0; i < DataManager._Instance.prop.Count; i++)
			if (DataManager._Instance.prop[i].Id == str)
			{
				maxQuantity = DataManager._Instance.prop[i].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile;
				break;
			}
		for (int j = 0; j < UiManager._Instance.playerdata.AcctonProp.Count; j++)
			if (UiManager._Instance.playerdata.AcctonProp[j].Id == str && UiManager._Instance.playerdata.AcctonProp[j].Quantity < maxQuantity)
			{
				space += maxQuantity - UiManager._Instance.playerdata.AcctonProp[j].Quantity;
			}
		if (!PackFullMax())
		{
			// An item id missing from the table leaves the cap at 0, so the room is 0 and only a
			// Number of 0 or less fits.
			space += (UiManager._Instance.playerdata.AcctonArchive[0].GridNumber - UiManager._Instance.playerdata.AcctonProp.Count) * maxQuantity;
		}
		return space >= Number;
	}
}
