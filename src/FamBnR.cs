/*
 * Seats a family member inside this building when they walk into its trigger. Start finds the
 * family record naming this building's BuildAi Id as bed (mode 1) or relax spot (mode 2) and keeps
 * that member's NpcID and the matching ReB id. A few fixed building ids instead force mode 3 or
 * set the leisure animation type. A matching "Npc" collider is parented to child "Pd", zeroed
 * there, the "PBuff" child is shown and its capsule collider is disabled. FamilyAi later detaches
 * the member through that same hierarchy.
 */
using UnityEngine;

public class FamBnR : MonoBehaviour
{
    /// <summary>
    /// NpcID of the one family member this building accepts; it stays 0 when no family record names
    /// this building.
    /// </summary>
    private int NpcID;
    private int FamNpc;
    /// <summary>
    /// Seating mode: 1 bed, 2 relax, 3 forced by a fixed id; 0 makes both trigger handlers do
    /// nothing.
    /// </summary>
    private int BnR;
    private int RebID;
    /// <summary>
    /// Value written to the animator's "YLtype" for members arriving in mode 2.
    /// </summary>
    private int YuType;


    // Start is called before the first frame update
    void Start()
    {
        NpcID = gameObject.GetComponent<BuildAi>().Id;
        // The first record that matches wins, and its bed check comes before its relax check, so a
        // record naming this building both ways gives mode 1.
        for (int i = 0; i < DataManager._Instance.family.Count; i++)
        {
            if (DataManager._Instance.family[i].Bed == NpcID)
            {
                FamNpc = DataManager._Instance.family[i].NpcID;
                BnR = 1;
                RebID = DataManager._Instance.family[i].BedReB;
                break;
            }
            if (DataManager._Instance.family[i].Relax == NpcID)
            {
                BnR = 2;
                FamNpc = DataManager._Instance.family[i].NpcID;
                RebID = DataManager._Instance.family[i].RelaxReB;
                break;
            }
        }

        // These checks run after the loop, so 5133 overrides any mode found above with 3, while
        // the other ids only set YuType and keep the loop's mode.
        if (NpcID == 5133)
        {
            BnR = 3;
            YuType = 0;
        }
        if (NpcID == 5134)
        {
            YuType = 5;
        }
        if (NpcID == 5135)
        {
            YuType = 3;
        }
        if (NpcID == 5136)
        {
            YuType = 1;
        }
        if (NpcID == 5137)
        {
            YuType = 2;
        }
        if (NpcID == 5138)
        {
            YuType = 4;
        }
    }

    private void OnTriggerStay(Collider other)
    {

        // The NpcId comparison is reached only for objects tagged "Npc", because && stops at a
        // failed tag check.
        if (other.tag == "Npc" && other.gameObject.transform.GetComponent<FamilyAi>().NpcId == FamNpc)
        {
            // Runs every physics step while the colliders overlap and reapplies the seat. It then
            // sets the ShopA bool of the mapreb entry whose Id equals RebID; if none matches, no
            // animation is set.
            if (BnR == 1)
            {
                other.gameObject.transform.SetParent(gameObject.transform.Find("Pd").gameObject.transform);
                other.gameObject.transform.localPosition = Vector3.zero;
                other.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
                gameObject.transform.Find("PBuff").gameObject.SetActive(true);
                other.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                for (int i = 0; i < DataManager._Instance.mapreb.Count; i++)
                {
                    if (DataManager._Instance.mapreb[i].Id == RebID)
                    {
                        other.gameObject.GetComponent<Animator>().SetBool(DataManager._Instance.mapreb[i].ShopA, true);
                        return;
                    }
                }
                return;
            }
            if (BnR == 2)
            {
                other.gameObject.transform.SetParent(gameObject.transform.Find("Pd").gameObject.transform);
                other.gameObject.transform.localPosition = Vector3.zero;
                other.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
                gameObject.transform.Find("PBuff").gameObject.SetActive(true);
                other.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                for (int i = 0; i < DataManager._Instance.mapreb.Count; i++)
                {
                    if (DataManager._Instance.mapreb[i].Id == RebID)
                    {
                        other.gameObject.GetComponent<Animator>().SetBool(DataManager._Instance.mapreb[i].ShopA, true);
                        return;
                    }
                }
                return;
            }
            // Mode 3 reseats the member and then moves them 100 units down in Pd's local space,
            // out of sight.
            if (BnR == 3)
            {
                other.gameObject.transform.SetParent(gameObject.transform.Find("Pd").gameObject.transform);
                other.gameObject.transform.localPosition = Vector3.zero;
                other.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
                gameObject.transform.Find("PBuff").gameObject.SetActive(true);
                other.gameObject.transform.localPosition = Vector3.up * -100;
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Npc")
        {
            Debug.Log(FamNpc);
            if (other.gameObject.transform.GetComponent<FamilyAi>().NpcId == FamNpc)
            {
                // On first contact, modes 1 and 2 seat the member the same way; mode 1 sets no
                // animation here and leaves that to OnTriggerStay.
                if (BnR == 1)
                {
                    other.gameObject.transform.SetParent(gameObject.transform.Find("Pd").gameObject.transform);
                    other.gameObject.transform.localPosition = Vector3.zero;
                    other.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    gameObject.transform.Find("PBuff").gameObject.SetActive(true);
                    other.gameObject.GetComponent<CapsuleCollider>().enabled = false;

                    return;
                }
                if (BnR == 2)
                {
                    other.gameObject.transform.SetParent(gameObject.transform.Find("Pd").gameObject.transform);
                    other.gameObject.transform.localPosition = Vector3.zero;
                    other.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    gameObject.transform.Find("PBuff").gameObject.SetActive(true);
                    other.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                    // "Yule" and "YLtype" are the same animator parameters that FamilyAi.Tuoli
                    // resets to false and 0 when the member leaves.
                    other.gameObject.GetComponent<Animator>().SetBool("Yule", true);
                    other.gameObject.GetComponent<Animator>().SetInteger("YLtype", YuType);
                    return;
                }
                if (BnR == 3)
                {
                    other.gameObject.transform.SetParent(gameObject.transform.Find("Pd").gameObject.transform);
                    other.gameObject.transform.localPosition = Vector3.zero;
                    other.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    gameObject.transform.Find("PBuff").gameObject.SetActive(true);
                    other.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                    // Seating is applied first so the 100-unit drop is measured from Pd.
                    other.gameObject.transform.localPosition = Vector3.up * -100;
                }
            }
        }
    }
}
