/*
 * Drives one button of the building panel. Init hooks its click to Onclick, and the Type field
 * picks what a click does to the building held in UiManager._Instance.OptForObject: confirm
 * placement, delete, rotate, or start a countdown. Confirm, delete and rotate keep the saved list
 * playerdata.PlayerArchitecture and the storage counters in step with the scene, and they write
 * the account through Tools.UpdateAccount. A saved building's record is found by its Id plus its
 * BuilPos, so BuilPos must always equal the coordinates last written to that record. Separately,
 * FixedUpdate slides this button's own transform up or down when BodyStr is set, and the end of a
 * downward slide re-enables the build panel and clears the selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BodyBtnItem : MonoBehaviour
{
    /// <summary>
    /// Button on this same object, fetched in Init.
    /// </summary>
    public Button Btn;
    public int str;
    // 类型 1 建造确认   2 删除   3 旋转  4 建造自己
    public int Type;
    /// <summary>
    /// Zero means no movement. FixedUpdate sets it back to 0 once the button is within 2 units of
    /// the target height.
    /// </summary>
    public int BodyStr; //1 是上升  2是下降
    /// <summary>
    /// Child object named "CountDownBtn", found in Init. The Type 4 branch hands it to the selected
    /// building and shows it.
    /// </summary>
    public Button CountDownBtn;
    /// <summary>
    /// Must run before any click is handled and before a Type 4 click, since it fills Btn and
    /// CountDownBtn. Each call adds another listener, so calling it twice makes one click run
    /// Onclick twice.
    /// </summary>
    public void Init()
    {
        Btn = transform.GetComponent<Button>();
        Btn.onClick.AddListener(Onclick);
        CountDownBtn = transform.Find("CountDownBtn").GetComponent<Button>();
    }
    /// <summary>
    /// Moves at 1000 units per second of fixed time. With a fixedDeltaTime of 0.02 each step is 20
    /// units, so sinking from 132 to -131 (263 units) takes about 14 steps.
    /// </summary>
    void FixedUpdate()
    {
        // Rising: aims at y = 132 and keeps the current x and z.
        if(BodyStr == 1)
        {
            Vector3 target = new Vector3(transform.position.x, 132f, transform.position.z);
            transform.position = Vector3.MoveTowards(transform.position, target, 1000 * Time.fixedDeltaTime);
            // The slide stops inside a 2-unit tolerance. MoveTowards never overshoots, so the last
            // step lands on the target or short of it.
            if (Vector3.Distance(transform.position, target) <= 2)
            {
                BodyStr = 0;
            }
        }
        else if(BodyStr == 2)
        {
            // Sinking: aims at y = -131. Reaching it also restores the build panel below, once per
            // slide, because BodyStr is then reset.
            Vector3 target = new Vector3(transform.position.x, -131, transform.position.z);
            transform.position = Vector3.MoveTowards(transform.position, target, 1000 * Time.fixedDeltaTime);
            if (Vector3.Distance(transform.position, target) <= 2)
            {
                // Undoes the state Onclick sets at its start: the panel buttons come back and
                // isMouseDown is set true again.
                UiManager._Instance.BuildPanelManager.BuildPanelctrl.BtnTrue();
                UiManager._Instance.BuildPanelManager.BuildPanelview.isMouseDown = true;
                if (UiManager._Instance.OptForObject != null)
                {
                    // Restores the selected building's material colours and drops the selection,
                    // so later code that checks OptForObject sees nothing selected.
                    Tools.MaterColorEntity(UiManager._Instance.OptForObject);
                    UiManager._Instance.OptForObject = null;
                }
                BodyStr = 0;
            }
        }
    }
    /// <summary>
    /// Called through Invoke by its name as a string, half a second after a guide step completes,
    /// to refresh the diary. Renaming it breaks that Invoke.
    /// </summary>
    public void GuideR()
    {
        UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
    }
    /// <summary>
    /// Every branch dereferences OptForObject, so a building must be selected before any of these
    /// buttons is clicked. isMouseDown is cleared first; the FixedUpdate sinking slide sets it
    /// back.
    /// </summary>
    public void Onclick()
    {
        UiManager._Instance.BuildPanelManager.BuildPanelview.isMouseDown = false;
        // Confirm. Placement goes ahead only when the building's BuildingSize reports isOK;
        // otherwise the else branch shows a hint and snaps a saved building back.
        if (Type == 1)
        {
            if (UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuildingSize.GetComponent<BuildingSize>().isOK)
            {
                // BuilInt 1 takes the purchase path, which charges the player and appends a new
                // record. Any other value is treated as an already saved building being moved.
                if (UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilInt == 1)
                {
                    // If Tools.PlayerDeduct refuses, a hint is shown and the method returns before
                    // any clean-up. The building stays selected and in place.
                    if (Tools.PlayerDeduct(UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Id))
                    {
                        // Storage counters are raised and saved before the new record is built.
                        IsBuyOK();
                        Architecture architecture = new Architecture();
                        architecture.ID = UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Id;
                        // The record takes the parent's world position and Euler angles. The move
                        // branch below writes localPosition instead.
                        architecture.x = UiManager._Instance.OptForObject.transform.parent.transform.position.x;
                        architecture.y = UiManager._Instance.OptForObject.transform.parent.transform.position.y;
                        architecture.z = UiManager._Instance.OptForObject.transform.parent.transform.position.z;
                        architecture.Rotx = UiManager._Instance.OptForObject.transform.parent.transform.eulerAngles.x;
                        architecture.Roty = UiManager._Instance.OptForObject.transform.parent.transform.eulerAngles.y;
                        architecture.Rotz = UiManager._Instance.OptForObject.transform.parent.transform.eulerAngles.z;
                        architecture.Grid = UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Grid;
                        UiManager._Instance.playerdata.PlayerArchitecture.Add(architecture);
                        //建造完成
                        UiManager._Instance.AtPresentObj.GetComponent<ObjectControlManager>().BuilInt = 0;
                        UiManager._Instance.AtPresentObj.GetComponent<ObjectControlManager>().isNo = true;
                        // Guide progress: the first guide entry whose Id equals the current
                        // GuideId is examined. It counts only if it is type 5 and its ObjId
                        // matches the built Id, and the loop stops at that entry either way.
                        for (int i = 0; i < DataManager._Instance.guide.Count; i++)
                        {
                            if (DataManager._Instance.guide[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId)
                            {
                                if (DataManager._Instance.guide[i].Type == 5)
                                {
                                    if (architecture.ID == DataManager._Instance.guide[i].ObjId)
                                    {
                                        // Example: with Par 3 and GuidePar 2, this build raises
                                        // GuidePar to 3, which reaches Par. The code then shows a
                                        // hint, resets GuidePar to 0, moves GuideId to the next
                                        // entry and schedules GuideR after 0.5 s.
                                        UiManager._Instance.playerdata.AcctonArchive[0].GuidePar += 1;
                                        UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                                        if (UiManager._Instance.playerdata.AcctonArchive[0].GuidePar >= DataManager._Instance.guide[i].Par)
                                        {
                                            Tools.HinPanel(Tools.StrHin(619));
                                            UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                                            UiManager._Instance.playerdata.AcctonArchive[0].GuideId += 1;
                                            Invoke("GuideR", 0.5f);
                                           
                                        }
                                    }
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        Tools.HinPanel(Tools.StrHin(524));
                        return;
                    }
                }
                else if (UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilInt != 1)//变更位置
                {
                    for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
                    {
                        // A record matches on Id plus exact float equality of x, y and z with
                        // BuilPos. If two records share an Id and position, only the first is
                        // updated.
                        if (UiManager._Instance.playerdata.PlayerArchitecture[i].ID == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Id && UiManager._Instance.playerdata.PlayerArchitecture[i].x == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.x && UiManager._Instance.playerdata.PlayerArchitecture[i].y == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.y && UiManager._Instance.playerdata.PlayerArchitecture[i].z == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.z )
                        {
                            Debug.Log("变更位置完成");
                            UiManager._Instance.playerdata.PlayerArchitecture[i].x = UiManager._Instance.OptForObject.transform.parent.transform.localPosition.x;
                            UiManager._Instance.playerdata.PlayerArchitecture[i].y = UiManager._Instance.OptForObject.transform.parent.transform.localPosition.y;
                            UiManager._Instance.playerdata.PlayerArchitecture[i].z = UiManager._Instance.OptForObject.transform.parent.transform.localPosition.z;
                            // BuilPos is moved along with the record, so the next rotate, move or
                            // delete still finds this record.
                            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.x = UiManager._Instance.OptForObject.transform.parent.transform.localPosition.x;
                            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.y = UiManager._Instance.OptForObject.transform.parent.transform.localPosition.y;
                            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.z = UiManager._Instance.OptForObject.transform.parent.transform.localPosition.z;
                            Tools.UpdateAccount(DataManager._Instance.Curret);
                            break;
                        }
                    }
                }
                // Clean-up shared by new and moved buildings: save, leave build mode, then release
                // the selection.
                Tools.UpdateAccount(DataManager._Instance.Curret);
                UiManager._Instance.AtPresentObj = null;
                UiManager._Instance.MainPanelManager.MainPanelctrl.isLand = false;
                UiManager._Instance.BuildPanelManager.BuildPanelctrl.BtnFalse();
                Camera.main.GetComponent<ScaleAndMove>().istrue = false;
                UiManager._Instance.MainPanelManager.MainPanelctrl.isLand = true;
                // Clears the selection: hides the Building mesh, clears isTarget, passes go to the
                // main panel as Temp and restores colours.
                if (UiManager._Instance.OptForObject != null)
                {
                    UiManager._Instance.MainPanelManager.MainPanelctrl.Temp = UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().go;
                    UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Building.GetComponent<MeshRenderer>().enabled = false;
                    UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().isTarget = false;
                    Tools.MaterColorEntity(UiManager._Instance.OptForObject);
                    UiManager._Instance.OptForObject = null;
                }
                if (UiManager._Instance.AtPresentObj != null)
                {
                    Destroy(UiManager._Instance.AtPresentObj.transform.parent.gameObject);
                    UiManager._Instance.AtPresentObj = null;
                }
            }
            else
            {
                // Placement rejected: after the hint, a saved building is put back at its recorded
                // BuilPos. A new building has no record, so it stays where it is.
                Tools.HinPanel(Tools.StrHin(735));
                for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
                {
                    if (UiManager._Instance.playerdata.PlayerArchitecture[i].ID == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Id && UiManager._Instance.playerdata.PlayerArchitecture[i].x == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.x && UiManager._Instance.playerdata.PlayerArchitecture[i].y == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.y && UiManager._Instance.playerdata.PlayerArchitecture[i].z == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.z)
                    {
                        UiManager._Instance.OptForObject.transform.parent.transform.localPosition = new Vector3(UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.x, UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.y, UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.z);
                        break;
                    }
                }
            }
        }
        else if (Type == 2)
        {
            // Delete. Response is cleared before anything else, even on the new-building path.
            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Response = false;
            // Only saved buildings lose a record. A building still being placed goes through
            // Tools.BuilBtnBack instead.
            if (UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilInt != 1)
            {
                for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
                {
                    if (UiManager._Instance.playerdata.PlayerArchitecture[i].ID == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Id &&  UiManager._Instance.playerdata.PlayerArchitecture[i].x == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.x && UiManager._Instance.playerdata.PlayerArchitecture[i].y == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.y && UiManager._Instance.playerdata.PlayerArchitecture[i].z == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.z  )
                    {
                        Debug.Log("进入删除");
                        // Undoes what IsBuyOK counted. The first item whose ObjectId equals the
                        // building Id decrements its type counter (when Type > 0) and its item
                        // counter. Neither counter goes below 0, and a missing counter is skipped.
                        for (int j = 0; j < DataManager._Instance.item.Count; j++)
                        {
                            if (DataManager._Instance.item[j].ObjectId == UiManager._Instance.playerdata.PlayerArchitecture[i].ID)
                            {
                                if (DataManager._Instance.item[j].Type > 0)
                                {
                                    for (int l = 0; l < UiManager._Instance.playerdata.PlayerTypeStorageNumber.Count; l++)
                                    {
                                        if (UiManager._Instance.playerdata.PlayerTypeStorageNumber[l].Id == DataManager._Instance.item[j].Type)
                                        {
                                            if (UiManager._Instance.playerdata.PlayerTypeStorageNumber[l].Number > 0)
                                            {
                                                UiManager._Instance.playerdata.PlayerTypeStorageNumber[l].Number -= 1;
                                            }
                                            break;
                                        }
                                    }
                                }
                                for (int k = 0; k < UiManager._Instance.playerdata.PlayerStorageNumber.Count; k++)
                                {
                                    if (DataManager._Instance.item[j].Id == UiManager._Instance.playerdata.PlayerStorageNumber[k].Id)
                                    {
                                        if (UiManager._Instance.playerdata.PlayerStorageNumber[k].Number > 0)
                                        {
                                            UiManager._Instance.playerdata.PlayerStorageNumber[k].Number -= 1;
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        // Removes that exact record object. The loop then breaks, so only one
                        // record is removed even if duplicates exist.
                        UiManager._Instance.playerdata.PlayerArchitecture.Remove(UiManager._Instance.playerdata.PlayerArchitecture[i]);
                        Tools.UpdateAccount(DataManager._Instance.Curret);
                        UiManager._Instance.MainPanelManager.MainPanelctrl.isLand = false;
                        UiManager._Instance.BuildPanelManager.BuildPanelctrl.BtnFalse();
                        Camera.main.GetComponent<ScaleAndMove>().istrue = false;
                        UiManager._Instance.MainPanelManager.MainPanelctrl.isLand = true;
                        if (UiManager._Instance.OptForObject != null)
                        {
                            UiManager._Instance.MainPanelManager.MainPanelctrl.Temp = UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().go;
                            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Building.GetComponent<MeshRenderer>().enabled = false;
                            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().isTarget = false;
                            Tools.MaterColorEntity(UiManager._Instance.OptForObject);
                            // Destroys the parent, so the whole placed building leaves the scene,
                            // not just the selected child.
                            Destroy(UiManager._Instance.OptForObject.transform.parent.gameObject);
                            UiManager._Instance.OptForObject = null;
                        }
                        if (UiManager._Instance.AtPresentObj != null)
                        {
                            Destroy(UiManager._Instance.AtPresentObj.transform.parent.gameObject);
                        }
                        break;
                    }

                }

            }
            else
            {
                Tools.BuilBtnBack();
            }
            // Logged whichever path ran.
            Debug.Log("删除自身完毕！");
        }
        else if (Type == 3)
        {
            // Rotate. Turns the parent 90 degrees about its own up axis, then calls AttackPoint on
            // the building.
            UiManager._Instance.OptForObject.transform.parent.transform.Rotate(Vector3.up, 90);
            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().AttackPoint();
            // A new building only turns in the scene; its angles are captured when it is
            // confirmed. A saved record gets the new angles, read back normalised, so y 270 plus
            // 90 is stored as 0.
            if (UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilInt != 1)
            {
                for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
                {
                    if (UiManager._Instance.playerdata.PlayerArchitecture[i].ID == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Id && UiManager._Instance.playerdata.PlayerArchitecture[i].x == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.x && UiManager._Instance.playerdata.PlayerArchitecture[i].y == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.y && UiManager._Instance.playerdata.PlayerArchitecture[i].z == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.z )
                    {
                        UiManager._Instance.playerdata.PlayerArchitecture[i].Rotx = UiManager._Instance.OptForObject.transform.parent.transform.eulerAngles.x;
                        UiManager._Instance.playerdata.PlayerArchitecture[i].Roty = UiManager._Instance.OptForObject.transform.parent.transform.eulerAngles.y;
                        UiManager._Instance.playerdata.PlayerArchitecture[i].Rotz = UiManager._Instance.OptForObject.transform.parent.transform.eulerAngles.z;
                        Debug.Log("旋转完成");
                        break;
                    }
                }
            }

            // The account is saved even when no record changed.
            Tools.UpdateAccount(DataManager._Instance.Curret);                    
        }
        else if(Type == 4)
        {
            // Countdown. Flags the selected building with isClock, gives it this button's
            // CountDownBtn and shows it. Init must have run first.
            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().isClock = true;
            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().CountDownBtn = CountDownBtn;
            CountDownBtn.gameObject.SetActive(true);
        }  
    }
    /// <summary>
    /// Counts one more of the bought item. The PlayerStorageNumber entry with the building's ItemId
    /// gains 1, or a new entry with Number 1 is added. The same happens in PlayerTypeStorageNumber
    /// for ItemType when it is not 0. The account is then saved and the build panel's ShowRe is
    /// called.
    /// </summary>
    void IsBuyOK()
    {
        bool isPD = false;
        for (int i = 0; i < UiManager._Instance.playerdata.PlayerStorageNumber.Count; i++)
        {
            if (UiManager._Instance.playerdata.PlayerStorageNumber[i].Id == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().ItemId)
            {
                UiManager._Instance.playerdata.PlayerStorageNumber[i].Number += 1;
                isPD = true;
                break;
            }
        }
        if (!isPD)
        {
            StorageNumber storageNumber = new StorageNumber();
            storageNumber.Id = UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().ItemId;
            storageNumber.Number = 1;
            UiManager._Instance.playerdata.PlayerStorageNumber.Add(storageNumber);
        }

        if (UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().ItemType != 0)
        {
            bool isPD1 = false;
            for (int i = 0; i < UiManager._Instance.playerdata.PlayerTypeStorageNumber.Count; i++)
            {
                if (UiManager._Instance.playerdata.PlayerTypeStorageNumber[i].Id == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().ItemType)
                {
                    UiManager._Instance.playerdata.PlayerTypeStorageNumber[i].Number += 1;
                    isPD1 = true;
                    break;
                }
            }
            if (!isPD1)
            {
                TypeStorageNumber storageNumber = new TypeStorageNumber();
                storageNumber.Id = UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().ItemType;
                storageNumber.Number = 1;
                UiManager._Instance.playerdata.PlayerTypeStorageNumber.Add(storageNumber);
            }
        }
        Tools.UpdateAccount(DataManager._Instance.Curret);
        UiManager._Instance.BuildPanelManager.BuildPanelctrl.ShowRe();
    }
}
