/*
 * Runs a sleep session that refills player power. Sleep starts it, LateUpdate adds 2 power each
 * second until MaxEp, and a second Sleep press or Back ends it. Starting hides the player's Body,
 * marks PlayerMoveAi busy, and tells the SleepTree and the main panel. Back reverses those steps,
 * saves the account and closes the panel. Ep and MaxEp are cached copies of PlayerPower and
 * MaxPlayerPower, renewed by Init, Refresh and RefreshTwo. The four Dream methods record a
 * dreamType, then load and show a reward ad through the Canvas's Example component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class SleepPanelCtrl : MonoBehaviour
{
    public SleepPanelManager SleepPanelmanager;
    public int Ep;
    public int MaxEp=1;
    /// <summary>
    /// Countdown in seconds to the next power tick; it is reset to 1 after each tick and whenever
    /// sleeping stops.
    /// </summary>
    public float SleepTime=1;
    public bool isSleep;
    /// <summary>
    /// Holds the candidate power value computed in LateUpdate before capping.
    /// </summary>
    public int m;
    public void Init()
    {
        SleepPanelmanager = this.gameObject.GetComponent<SleepPanelManager>();
        Ep= UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower;
        MaxEp = UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower;
    }
    public void Back()
    {
        // Refresh clears isSleep first, so LateUpdate adds no more power once Back begins.
        Refresh();
        UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().isBusy = false;
        // Passes 0 to the same SleepTree that received 1 when sleeping started.
        UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<SleepTree>().Sleep(0);
        SleepPanelmanager.SleepPanelview.Tips.gameObject.SetActive(false);
        UiManager._Instance.MainPanelManager.MainPanelctrl.IsSleep(0);
        UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
        UiManager._Instance.player.transform.Find("Body").gameObject.SetActive(true);
        UiManager._Instance.isSleepNow=false;
        // Saving here lets every stop path keep the power gained.
        Tools.UpdateAccount(DataManager._Instance.Curret);
        this.gameObject.SetActive(false);
    }
    public void GuideR()
    {
        UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
    }
    public void CmDream()
    {
        // dreamType values 1 to 4 tell which Dream button started the ad; the load and show calls
        // are made back to back.
        UiManager._Instance.dreamType = 1;
        UiManager._Instance.Canvas.GetComponent<Example>().LoadExpressRewardAd();
        UiManager._Instance.Canvas.GetComponent<Example>().ShowExpressRewardAd();
    }
    public void QmDream()
    {
        UiManager._Instance.dreamType = 2;
        UiManager._Instance.Canvas.GetComponent<Example>().LoadExpressRewardAd();
        UiManager._Instance.Canvas.GetComponent<Example>().ShowExpressRewardAd();
    }
    public void FtDream()
    {
        UiManager._Instance.dreamType = 3;
        UiManager._Instance.Canvas.GetComponent<Example>().LoadExpressRewardAd();
        UiManager._Instance.Canvas.GetComponent<Example>().ShowExpressRewardAd();
    }
    public void LcDream()
    {
        UiManager._Instance.dreamType = 4;
        UiManager._Instance.Canvas.GetComponent<Example>().LoadExpressRewardAd();
        UiManager._Instance.Canvas.GetComponent<Example>().ShowExpressRewardAd();
    }
    public void Sleep()
    {
        // With power already full, sleeping is refused: Back closes and saves, then hint 563 is
        // shown.
        if (MaxEp==Ep)
        {
            Back();
            Tools.HinPanel(Tools.StrHin(563));
        }
        else
        {
            // One button toggles: the first press starts sleeping, the second stops it through
            // Back.
            if (!isSleep)
            {
                UiManager._Instance.isSleepNow = true;
                SleepPanelmanager.SleepPanelview.SleepBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(564);
                SleepPanelmanager.SleepPanelview.Bg.gameObject.SetActive(false);
                SleepPanelmanager.SleepPanelview.Tips.gameObject.SetActive(true);
                UiManager._Instance.MainPanelManager.MainPanelctrl.IsSleep(1);
                UiManager._Instance.player.transform.Find("Body").gameObject.SetActive(false);
                UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().isBusy = true;
                UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<SleepTree>().Sleep(1);
                isSleep = true;
                // If the current guide step has Type 6, each sleep start adds 1 to GuidePar. When
                // GuidePar reaches the step's Par, it resets to 0, GuideId advances, and GuideR
                // refreshes the diary one second later. With Par 3, the third sleep completes the
                // step.
                for (int i = 0; i < DataManager._Instance.guide.Count; i++)
                {
                    if (DataManager._Instance.guide[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId)
                    {
                        if (DataManager._Instance.guide[i].Type == 6)
                        {
                            UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = UiManager._Instance.playerdata.AcctonArchive[0].GuidePar + 1;
                            UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                            if (UiManager._Instance.playerdata.AcctonArchive[0].GuidePar >= DataManager._Instance.guide[i].Par)
                            {
                                Tools.HinPanel(Tools.StrHin(619));
                                 UiManager._Instance.playerdata.AcctonArchive[0].GuidePar =0;
                                 UiManager._Instance.playerdata.AcctonArchive[0].GuideId = UiManager._Instance.playerdata.AcctonArchive[0].GuideId + 1;
                                Invoke("GuideR", 1);
                            }
                        }
                        break;
                    }
                }
            }
            else
            {
                isSleep = false;
                SleepPanelmanager.SleepPanelview.SleepBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(565);
                SleepPanelmanager.SleepPanelview.Bg.gameObject.SetActive(true);
                // Resetting means the next session waits a full second before its first tick.
                SleepTime = 1;
                Back();
            }
        }
        
       
    }
    public void Refresh()
    {
        // Besides reloading the ad, Refresh rereads power, clears isSleep and restores the button
        // label and background.
        UiManager._Instance.Canvas.GetComponent<Example>().LoadExpressRewardAd();
        isSleep = false;
        Ep = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower;
        MaxEp = UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower;
        SleepPanelmanager.SleepPanelview.NowEp.text = Ep.ToString()+"/" + MaxEp.ToString();
        // Float division, so 30 of 100 gives 0.3, and a MaxEp of 0 yields infinity or NaN rather
        // than an exception.
        SleepPanelmanager.SleepPanelview.Ep.value = (float)Ep / (float)MaxEp;
        SleepPanelmanager.SleepPanelview.Face.GetComponent<Image>().sprite= Tools.PlayerAccoutIcon(UiManager._Instance.playerdata.Face);
        SleepPanelmanager.SleepPanelview.SleepBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(565);
        SleepPanelmanager.SleepPanelview.Bg.gameObject.SetActive(true);
    }
    public void RefreshTwo()
    {
        // Updates only the power text and bar, so it is cheap enough to run on every tick.
        Ep = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower;
        MaxEp = UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower;
        SleepPanelmanager.SleepPanelview.NowEp.text = Ep.ToString() + "/" + MaxEp.ToString();
        SleepPanelmanager.SleepPanelview.Ep.value = (float)Ep / (float)MaxEp;
    }
    void LateUpdate()
    {
        if (isSleep)
        {
            // Each second below max, power rises by 2 and is capped at MaxEp: from 97 of 100 the
            // ticks give 99, then 100. RefreshTwo rereads Ep so the next frame sees the new value.
            if (Ep < MaxEp)
            {
                SleepTime -= Time.deltaTime;
                if (SleepTime <= 0)
                {
                     m = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower + 2;
                    if (m< MaxEp)
                    {
                        UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = m;
                    }
                    else
                    {
                        UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = MaxEp;
                    }


                    RefreshTwo();
                    SleepTime = 1;
                }
            }
            else
            {
                // At full power sleeping stops on its own, but the Body stays hidden and the panel
                // stays open. A later press then takes Sleep's full-power branch, which calls
                // Back.
                SleepPanelmanager.SleepPanelview.SleepBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(564);
                SleepTime = 1;
                isSleep = false;
            }
        }
        
    }
}
