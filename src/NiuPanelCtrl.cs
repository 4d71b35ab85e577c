/*
 * Runs a draw panel with two actions. One spends 3 Crystal on a draw that either wins a featured
 * grand prize or gives one of four slot items; the other spends Gold to reroll a single slot.
 * Refresh must run before drawing: LuckProp picks the grand prize into DaJi, and GaiA to GaiD fill
 * propa to propd from DataManager.niudan rows, and NiuD reads all of them. Back zeroes that state,
 * so a draw made without a new Refresh uses DaJi 0 and item ids 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class NiuPanelCtrl : MonoBehaviour {
    public NiuPanelManager NiuPanelmanager;//引用
    /// <summary>
    /// GpA to GpD hold the niudan row Id last rolled for each slot, 1 to 50 after a reroll and 0
    /// after Back.
    /// </summary>
    public int GpA;//池子
    public int GpB;//池子
    public int GpC;//池子
    public int GpD;//池子
    /// <summary>
    /// propa to propd are item ids copied from the matching niudan row; a draw that misses the
    /// grand prize passes one of them to Tools.PlayerGatherTWO.
    /// </summary>
    private int propa;//物品a
    private int propb;//物品b
    private int propc;//物品c
    private int propd;//物品d
    /// <summary>
    /// Grand prize chosen by LuckProp: 2 for pet Id 1, 1 for car Id 3, 0 for 888 Gold.
    /// </summary>
    private int DaJi;
    /// <summary>
    /// Caches the manager on the same GameObject; LuckProp and GaiA to GaiD go through it to reach
    /// the view.
    /// </summary>
    public void Init() {
        NiuPanelmanager = gameObject.GetComponent<NiuPanelManager>();
    }
    /// <summary>
    /// Everything is zeroed so the next opening starts blank until Refresh runs again.
    /// </summary>
    public void Back() {
        GpA = 0;
        GpB = 0;
        GpC = 0;
        GpD = 0;
        propa = 0;
        propb = 0;
        propc = 0;
        propd = 0;
        DaJi = 0;
        Tools.UpdateAccount(DataManager._Instance.Curret);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Picks the grand prize by priority. Pet Id 1 wins if its State is not 2. If that pet is at
    /// State 2 or absent, the car check runs, and car Id 3 wins on the same rule. If neither
    /// applies, DaJi stays 0, the Gold prize.
    /// </summary>
    public void LuckProp() {
        DaJi = 0;
        for (int i = 0; i < UiManager._Instance.playerdata.AcctonPet.Count; i++) {
            if (UiManager._Instance.playerdata.AcctonPet[i].Id == 1) {
                if (UiManager._Instance.playerdata.AcctonPet[i].State == 2) {
                    DaJi = 0;
                    break;
                } else {
                    DaJi = 2;
                    break;
                }
            }
        }
        if (DaJi == 0) {
            for (int i = 0; i < UiManager._Instance.playerdata.AcctonCar.Count; i++) {
                if (UiManager._Instance.playerdata.AcctonCar[i].Id == 3) {
                    if (UiManager._Instance.playerdata.AcctonCar[i].State == 2) {
                        DaJi = 0;
                        break;
                    } else {
                        DaJi = 1;
                        break;
                    }
                }
            }
        }
        // The featured icon and name follow DaJi; the numbers are icon and string keys handed to
        // Tools.
        if (DaJi == 1) {
            NiuPanelmanager.NiuPanelview.Prop.sprite = Tools.PlayerAccoutIcon(91);
            NiuPanelmanager.NiuPanelview.PropN.text = Tools.StrHin(732);

        } else if (DaJi == 2) {
            NiuPanelmanager.NiuPanelview.Prop.sprite = Tools.PlayerAccoutIcon(93);
            NiuPanelmanager.NiuPanelview.PropN.text = Tools.StrHin(741);
        } else {
            NiuPanelmanager.NiuPanelview.Prop.sprite = Tools.PlayerAccoutIcon(2001);
            NiuPanelmanager.NiuPanelview.PropN.text = "888" + Tools.StrHin(106);
        }
    }

    /// <summary>
    /// Rerolls all four slots without charging Gold, unlike GaA to GaD.
    /// </summary>
    public void Refresh() {
        LuckProp();
        GaiA();
        GaiB();
        GaiC();
        GaiD();
    }
    /// <summary>
    /// Costs 3 Crystal and raises the DjMaxNum counter before rolling; Random.Range with ints
    /// excludes the upper bound, so the roll is 1 to 10000. With fewer than 3 Crystal it only shows
    /// message 696.
    /// </summary>
    public void NiuD() {
        if (UiManager._Instance.playerdata.AcctonArchive[0].Crystal < 3) {
            Tools.HinPanel(Tools.StrHin(696));
            return;
        }
        UiManager._Instance.playerdata.AcctonArchive[0].Crystal = UiManager._Instance.playerdata.AcctonArchive[0].Crystal - 3;
        UiManager._Instance.playerdata.AcctonArchive[0].DjMaxNum = UiManager._Instance.playerdata.AcctonArchive[0].DjMaxNum + 1;
        // The counter overrides the roll. Above 300 (the 301st draw since the last hit), i becomes
        // 1, a sure hit. Below 100, i becomes 100, a sure miss. In between, i < 51 is a 50 in
        // 10000 (0.5%) chance.
        int i = Random.Range(1, 10001);
        if (UiManager._Instance.playerdata.AcctonArchive[0].DjMaxNum > 300) {
            i = 1;
        } else if (UiManager._Instance.playerdata.AcctonArchive[0].DjMaxNum < 100) {
            i = 100;
        }
        if (i < 51) {
            // A hit resets the counter and grants whatever DaJi held. LuckProp then reselects,
            // since the granted pet or car now has State 2.
            UiManager._Instance.playerdata.AcctonArchive[0].DjMaxNum = 0;
            if (DaJi == 0) {
                UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold + 888;
                Tools.HinPanel(Tools.StrHin(733) + "888");
                Tools.UpdateAccount(DataManager._Instance.Curret);
            } else if (DaJi == 1) {
                // Sets the first car Id 3 whose State isn't 2 to State 2; if none qualifies,
                // nothing is granted or shown.
                for (int i2 = 0; i2 < UiManager._Instance.playerdata.AcctonCar.Count; i2++) {
                    if (UiManager._Instance.playerdata.AcctonCar[i2].Id == 3 && UiManager._Instance.playerdata.AcctonCar[i2].State != 2) {
                        UiManager._Instance.playerdata.AcctonCar[i2].State = 2;
                        Tools.HinPanel(Tools.StrHin(734));
                        Tools.UpdateAccount(DataManager._Instance.Curret);
                        break;
                    }
                }
            } else if (DaJi == 2) {
                for (int i2 = 0; i2 < UiManager._Instance.playerdata.AcctonPet.Count; i2++) {
                    if (UiManager._Instance.playerdata.AcctonPet[i2].Id == 1 && UiManager._Instance.playerdata.AcctonPet[i2].State != 2) {
                        UiManager._Instance.playerdata.AcctonPet[i2].State = 2;
                        Tools.HinPanel(Tools.StrHin(742));
                        Tools.UpdateAccount(DataManager._Instance.Curret);
                        break;
                    }
                }
            }
            LuckProp();

        } else {
            // On a miss, a roll of 1 to 100 picks a slot with weights 10% A (1–10), 20% B (11–30),
            // 30% C (31–60) and 40% D (61–100).
            int i1 = Random.Range(1, 101);
            if (i1 < 11) {
                Tools.PlayerGatherTWO(propa, 1);
            } else if (i1 < 31) {
                Tools.PlayerGatherTWO(propb, 1);
            } else if (i1 < 61) {
                Tools.PlayerGatherTWO(propc, 1);
            } else {
                Tools.PlayerGatherTWO(propd, 1);
            }
        }
        // Reached after both a hit and a miss, but not after the early return for too few Crystal.
        UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
    }
    /// <summary>
    /// GaA to GaD charge 1, 2, 3 and 4 Gold to reroll slot A to D; with too little Gold they show
    /// message 536 and change nothing.
    /// </summary>
    public void GaA() {
        if (UiManager._Instance.playerdata.AcctonArchive[0].Gold < 1) {
            Tools.HinPanel(Tools.StrHin(536));
            return;
        }

        UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold - 1;
        GaiA();

        UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
    }
    public void GaB() {
        if (UiManager._Instance.playerdata.AcctonArchive[0].Gold < 2) {
            Tools.HinPanel(Tools.StrHin(536));
            return;
        }

        UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold - 2;
        GaiB();

        UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
    }
    public void GaC() {
        if (UiManager._Instance.playerdata.AcctonArchive[0].Gold < 3) {
            Tools.HinPanel(Tools.StrHin(536));
            return;
        }

        UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold - 3;
        GaiC();

        UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
    }
    public void GaD() {
        if (UiManager._Instance.playerdata.AcctonArchive[0].Gold < 4) {
            Tools.HinPanel(Tools.StrHin(536));
            return;
        }
        UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold - 4;
        GaiD();
        UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
    }

    /// <summary>
    /// Rolls 1 to 49. A roll equal to the current Id is bumped by one so a reroll always changes
    /// the slot: GpA 7 rolled 7 becomes 8, and 49 becomes 50.
    /// </summary>
    private void GaiA() {
        int i = Random.Range(1, 50);
        if (GpA == i) {
            if (GpA == 1) {
                GpA = i + 1;
            } else if (GpA == 50) {
                GpA = i - 1;
            } else {
                GpA = i + 1;
            }

        } else {
            GpA = i;
        }
        // Uses the first niudan row with that Id; if none matches, propa and the view keep their
        // previous values.
        for (int t = 0; t < DataManager._Instance.niudan.Count; t++) {
            if (DataManager._Instance.niudan[t].Id == GpA) {
                propa = DataManager._Instance.niudan[t].AId;

                NiuPanelmanager.NiuPanelview.PropA.sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(propa));
                NiuPanelmanager.NiuPanelview.APropN.text = Tools.StrHin(Tools.PropName(propa));

                break;
            }
        }
    }
    /// <summary>
    /// Same roll and lookup as GaiA, taking the row's BId for slot B.
    /// </summary>
    private void GaiB() {
        int i = Random.Range(1, 50);
        if (GpB == i) {
            if (GpB == 1) {
                GpB = i + 1;
            } else if (GpB == 50) {
                GpB = i - 1;
            } else {
                GpB = i + 1;
            }

        } else {
            GpB = i;
        }
        for (int t = 0; t < DataManager._Instance.niudan.Count; t++) {
            if (DataManager._Instance.niudan[t].Id == GpB) {
                propb = DataManager._Instance.niudan[t].BId;

                NiuPanelmanager.NiuPanelview.PropB.sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(propb));
                NiuPanelmanager.NiuPanelview.BPropN.text = Tools.StrHin(Tools.PropName(propb));

                break;
            }
        }
    }
    /// <summary>
    /// Same as GaiA for slot C, using CId.
    /// </summary>
    private void GaiC() {
        int i = Random.Range(1, 50);
        if (GpC == i) {
            if (GpC == 1) {
                GpC = i + 1;
            } else if (GpC == 50) {
                GpC = i - 1;
            } else {
                GpC = i + 1;
            }

        } else {
            GpC = i;
        }
        for (int t = 0; t < DataManager._Instance.niudan.Count; t++) {
            if (DataManager._Instance.niudan[t].Id == GpC) {
                propc = DataManager._Instance.niudan[t].CId;
                NiuPanelmanager.NiuPanelview.PropC.sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(propc));
                NiuPanelmanager.NiuPanelview.CPropN.text = Tools.StrHin(Tools.PropName(propc));

                break;
            }
        }
    }
    /// <summary>
    /// Same as GaiA for slot D, using DId.
    /// </summary>
    private void GaiD() {
        int i = Random.Range(1, 50);
        if (GpD == i) {
            if (GpD == 1) {
                GpD = i + 1;
            } else if (GpD == 50) {
                GpD = i - 1;
            } else {
                GpD = i + 1;
            }

        } else {
            GpD = i;
        }
        for (int t = 0; t < DataManager._Instance.niudan.Count; t++) {
            if (DataManager._Instance.niudan[t].Id == GpD) {
                propd = DataManager._Instance.niudan[t].DId;
                NiuPanelmanager.NiuPanelview.PropD.sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(propd));
                NiuPanelmanager.NiuPanelview.DPropN.text = Tools.StrHin(Tools.PropName(propd));

                break;
            }
        }
    }

}
