/*
 * Drives the settings panel: it toggles a day/night flag and a camera image-effect preset, routes
 * light, music and sound sliders into the save data, and moves the player to a map's convey point.
 * Init must run before anything else so SetPanelmanager is set, and Refresh then loads Type and
 * two slider values. Day, SetEff and Refresh read or write UiManager's playerdata archive. The
 * sliders and CD write the Curret AcctonData entry whose Id equals AcctonDataId. Each slider
 * change serializes DataManager's acc object to Accout.txt, while Quit saves through
 * Tools.UpdateAccount.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class SetPanelCtrl : MonoBehaviour
{
    public SetPanelManager SetPanelmanager;
    /// <summary>
    /// Effect preset: 1 enables all six camera effects, 0 the reduced set; it is mirrored into the
    /// archive's Eff field.
    /// </summary>
    public int Type;
    int m;
    public void Init()
    {
        SetPanelmanager = this.gameObject.GetComponent<SetPanelManager>();
        // Refresh later overwrites this default from the saved Eff value.
        Type = 1;
    }
    public void Back()
    {
        System.GC.Collect();
        this.gameObject.SetActive(false);
    }
    public void CD()
    {
        // Stores this panel object's own local position into the first archive entry of the
        // matching save. The loop stops at the first Id match and changes nothing if none matches.
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlaceX = this.gameObject.transform.localPosition.x;
                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlaceY = this.gameObject.transform.localPosition.y;
                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlaceZ = this.gameObject.transform.localPosition.z;
                break;
            }
        }
    }
    public void Quit()
    {
        // The account is written before Application.Quit, which has no effect inside the editor.
        Tools.UpdateAccount(DataManager._Instance.Curret);
        Application.Quit();
    }
    public void Day()
    {
        // In these four scenes the toggle is refused and hint string 747 is shown instead.
        if (SceneManager.GetActiveScene().name == "Map009"|| SceneManager.GetActiveScene().name == "Map100" || SceneManager.GetActiveScene().name == "Map000" || SceneManager.GetActiveScene().name == "Map101")
        {
            Tools.HinPanel(Tools.StrHin(747));
        }
        else
        {
            // DorN flips between 1 and 0. Going to 0 clears isOperation on Li's LiMove and the
            // sun's sunMove, disables both and hides Li. Going to 1 activates Li before enabling
            // its component, then sets isOperation. The label ids 745 and 746 match those in
            // SetEffText.
            if (UiManager._Instance.playerdata.AcctonArchive[0].DorN == 1)
            {
                UiManager._Instance.playerdata.AcctonArchive[0].DorN = 0;
                UiManager._Instance.player.transform.Find("Li").gameObject.GetComponent<LiMove>().isOperation = false;
                UiManager._Instance.player.transform.Find("Li").gameObject.GetComponent<LiMove>().enabled = false;
                UiManager._Instance.player.transform.Find("Li").gameObject.SetActive(false);
                DataManager._Instance.sun.GetComponent<sunMove>().isOperation = false;
                DataManager._Instance.sun.GetComponent<sunMove>().enabled = false;
                SetPanelmanager.SetPanelview.DayText.text = Tools.StrHin(746);
            }
            else
            {
                UiManager._Instance.playerdata.AcctonArchive[0].DorN = 1;
                UiManager._Instance.player.transform.Find("Li").gameObject.SetActive(true);
                UiManager._Instance.player.transform.Find("Li").gameObject.GetComponent<LiMove>().enabled = true;
                UiManager._Instance.player.transform.Find("Li").gameObject.GetComponent<LiMove>().isOperation = true;
                DataManager._Instance.sun.GetComponent<sunMove>().enabled = true;
                DataManager._Instance.sun.GetComponent<sunMove>().isOperation = true;
                SetPanelmanager.SetPanelview.DayText.text = Tools.StrHin(745);
            }
        }
    }
    public void SetEff()
    {
        // Going from 1 to 0 keeps vignette and edge detection on and turns the other four effects
        // off, while going back to 1 turns all six on. Each component must exist on the main
        // camera, or the enabled access throws.
        if (Type == 1)
        {
            Type = 0;
            Camera.main.gameObject.transform.GetComponent<VignetteAndChromaticAberration>().enabled = true;
            Camera.main.gameObject.transform.GetComponent<ColorCorrectionCurves>().enabled = false;
            Camera.main.gameObject.transform.GetComponent<Bloom>().enabled = false;
            Camera.main.gameObject.transform.GetComponent<ScreenSpaceAmbientObscurance>().enabled=false;
            Camera.main.gameObject.transform.GetComponent<EdgeDetection>().enabled = true;
            Camera.main.gameObject.transform.GetComponent<GlobalFog>().enabled = false;
        }
        else
        {
            Type = 1;
            Camera.main.gameObject.transform.GetComponent<VignetteAndChromaticAberration>().enabled = true;
            Camera.main.gameObject.transform.GetComponent<ColorCorrectionCurves>().enabled = true;
            Camera.main.gameObject.transform.GetComponent<Bloom>().enabled = true;
            Camera.main.gameObject.transform.GetComponent<ScreenSpaceAmbientObscurance>().enabled = true;
            Camera.main.gameObject.transform.GetComponent<EdgeDetection>().enabled = true;
            Camera.main.gameObject.transform.GetComponent<GlobalFog>().enabled = true;
        }
        // The new preset is saved and the labels are refreshed; SetEffText also rewrites the day
        // label.
        UiManager._Instance.playerdata.AcctonArchive[0].Eff = Type;
        SetEffText();
    }
    public void GoHome()
    {
        // Back runs first, so the panel closes and a collection runs before the teleport.
        Back();
        // Map id 100 is the fallback when no map's MapRes equals the active scene name. For
        // example, a scene matching a map with Id 5 uses the first convey row with MapId 5, and if
        // no row matches, the player stays put.
        int i =100;
        for(int j=0;j< DataManager._Instance.map.Count; j++)
        {
            if (SceneManager.GetActiveScene().name == DataManager._Instance.map[j].MapRes)
            {
                i= DataManager._Instance.map[j].Id;
                break;
            }
        }
        for (int j = 0; j < DataManager._Instance.convey.Count; j++)
        {
            if (DataManager._Instance.convey[j].MapId==i )
            {
                UiManager._Instance.player.transform.position = new Vector3(DataManager._Instance.convey[j].PosX, DataManager._Instance.convey[j].PosY, DataManager._Instance.convey[j].PosZ);
                break;
            }
        }
    }
    public void LightSlider()
    {
        // The raw slider value is archived first, then snapped to three steps. A value at or below
        // 0.3 becomes 0 with intensity 0, a value at or above 0.7 becomes 1 with intensity 1.6,
        // and both clear iskai. Anything between becomes 0.5, sets iskai and calls LightMove.Init.
        // So 0.25 is saved as 0.25 while the slider shows 0. This loop has no break, so every
        // entry with the matching Id is updated.
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[i].Id)
            {
                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Light = SetPanelmanager.SetPanelview.LightSlider.value;
                if (SetPanelmanager.SetPanelview.LightSlider.value <= 0.3f)
                {
                    SetPanelmanager.SetPanelview.LightSlider.value = 0;
                    UiManager._Instance.Directionallight.GetComponent<Light>().intensity = 0;
                    UiManager._Instance.Directionallight.GetComponent<LightMove>().iskai = false;
                }
                else if (SetPanelmanager.SetPanelview.LightSlider.value >= 0.7f)
                {
                    SetPanelmanager.SetPanelview.LightSlider.value = 1;
                    UiManager._Instance.Directionallight.GetComponent<Light>().intensity = 1.6f;
                    UiManager._Instance.Directionallight.GetComponent<LightMove>().iskai = false;
                }
                else
                {
                    UiManager._Instance.Directionallight.GetComponent<LightMove>().iskai = true;
                    UiManager._Instance.Directionallight.GetComponent<LightMove>().Init();
                    SetPanelmanager.SetPanelview.LightSlider.value = 0.5f;
                }
                // UiManager.Light receives the snapped value, unlike the archive.
                UiManager._Instance.Light= SetPanelmanager.SetPanelview.LightSlider.value;
            }
        }
        // The whole acc object is serialized with Json.NET and rewritten on every light change.
        string acc = Newtonsoft.Json.JsonConvert.SerializeObject(DataManager._Instance.acc);
        Tools.Save("Accout.txt", acc);

    }
    public void MusicSlider()
{
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[i].Id)
            {
                // The value also sets the Canvas AudioSource volume directly, so the change is
                // audible at once.
                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Music = SetPanelmanager.SetPanelview.MusicSlider.value;
                UiManager._Instance.Music = SetPanelmanager.SetPanelview.MusicSlider.value;
                UiManager._Instance.Canvas.gameObject.transform.GetComponent<AudioSource>().volume = SetPanelmanager.SetPanelview.MusicSlider.value;
                break;
            }
        }
        string acc = Newtonsoft.Json.JsonConvert.SerializeObject(DataManager._Instance.acc);
        Tools.Save("Accout.txt", acc);
    }
    public void SoundSlider()
    {
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[i].Id)
            {
                // Only the archive and UiManager.Sound change here; no AudioSource is touched.
                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Sound = SetPanelmanager.SetPanelview.SoundSlider.value;
                UiManager._Instance.Sound = SetPanelmanager.SetPanelview.SoundSlider.value;
                break;
            }
        }
        string acc = Newtonsoft.Json.JsonConvert.SerializeObject(DataManager._Instance.acc);
        Tools.Save("Accout.txt", acc);
    }
    private void SetEffText()
    {
        // Label texts come from Tools.StrHin ids: 668 or 669 for the preset, and 745 or 746 for
        // DorN 1 or 0.
        if (Type == 1)
        {
            SetPanelmanager.SetPanelview.EffText.text = Tools.StrHin(668);
        }
        else
        {
            SetPanelmanager.SetPanelview.EffText.text = Tools.StrHin(669);
        }
        if (UiManager._Instance.playerdata.AcctonArchive[0].DorN == 1)
        {
            SetPanelmanager.SetPanelview.DayText.text = Tools.StrHin(745);
        }
        else
        {
            SetPanelmanager.SetPanelview.DayText.text = Tools.StrHin(746);
        }
    }
    public void Refresh()
    {
        // Only the labels follow the saved preset; the camera components are not reapplied here.
        // The light slider is not restored, only sound and music from the matching save.
        Type= UiManager._Instance.playerdata.AcctonArchive[0].Eff;
        SetEffText();
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[i].Id)
            {
                SetPanelmanager.SetPanelview.SoundSlider.value = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Sound;
                SetPanelmanager.SetPanelview.MusicSlider.value = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Music;
                break;
            }
        }
    }
}
