/*
 * Fills a scrolling list under the view's Content object with one item per entry of a category
 * picked by an integer code, and hides the panel on Back. Refresh clears the old items through
 * Cancel, then hands the code to one of six builders. The suit, back, weapon and tool builders
 * list every catalogue entry in DataManager, mark the one stored in the current account's first
 * archive, and find each icon sprite by scanning the icon table. The car and pet builders list
 * only entries the player data also holds, and show a generic text and icon unless that entry's
 * State is 2. Init must run before Refresh or Cancel, since both read GatherPanelmanager.
 */
using UnityEngine;

public class GatherPanelCtrl : MonoBehaviour
{
    /// <summary>
    /// Gives access to the view's Content parent, the GatherItem prefab and the Title text used by
    /// every builder below.
    /// </summary>
    public GatherPanelManager GatherPanelmanager;

    public void Init()
    {
        // Replaces any Inspector-assigned value with the GatherPanelManager on this same
        // GameObject, which is null if that component is absent.
        GatherPanelmanager = gameObject.GetComponent<GatherPanelManager>();
    }
    public void Back()
    {

        // Only hides the panel; the items stay as children of Content until the next Refresh
        // clears them.
        gameObject.SetActive(false);

    }
    /// <summary>
    /// Example: Refresh(3) clears the list and runs RefreshPet, and the same 3 is stored on every
    /// item it creates.
    /// </summary>
    public  void Refresh(int str)
    {

        // Clearing first stops items from earlier calls from piling up; Unity destroys them at the
        // end of the frame, so old and new items share Content briefly.
        Cancel();
        if (str == 1)
        {
            RefreshSuit(str);
        }
        else if (str == 2)
        {

            RefreshCar(str);
        }
        else if (str == 3)
        {

            RefreshPet(str);
        }
        else if (str == 4)
        {

            RefreshBack(str);
        }
        else if (str == 5)
        {

            RefreshWepon(str);
        }
        else
        {

            // Every value other than 1 to 5, including 0 and negatives, ends up here.
            RefreshTool(str);

        }
    }
    /// <summary>
    /// The outer loop sets the item order, so items follow the order of DataManager's suit list.
    /// </summary>
    private void RefreshSuit(int number)
    {
        for (int i = 0; i < DataManager._Instance.suit.Count; i++)
        {

            for (int all = 0; all < DataManager._Instance.Curret.AcctonData.Count; all++)
            {
                // Only the account entry whose Id equals AcctonDataId produces items. If no entry
                // matches, the list stays empty; if two match, each suit appears twice.
                if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[all].Id)
                {
                    GameObject ContentItem = Instantiate(GatherPanelmanager.GatherPanelview.GatherItem, GatherPanelmanager.GatherPanelview.Content.transform);
                    ContentItem.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Tools.StrHin(DataManager._Instance.suit[i].NameTX);
                    // The category code and catalogue Id are stored on the item's GatherPanelItem
                    // component.
                    ContentItem.GetComponent<GatherPanelItem>().str = number;
                    ContentItem.GetComponent<GatherPanelItem>().ID = DataManager._Instance.suit[i].Id;
                    // AcctonArchive must hold at least one element. The Image child is shown only
                    // for the suit whose Id equals that archive's Clothing value.
                    if (DataManager._Instance.suit[i].Id == DataManager._Instance.Curret.AcctonData[all].AcctonArchive[0].Clothing)
                    {
                        ContentItem.transform.Find("Image").gameObject.SetActive(true);
                    }
                    else
                    {
                        ContentItem.transform.Find("Image").gameObject.SetActive(false);
                    }

                    // Each icon entry whose Id matches triggers a Resources.LoadAll of its Picture
                    // path. The sprite named Name.ToString() goes onto the item's own Image; if
                    // several sprites share that name the last one wins, and if none match the
                    // prefab's sprite stays.
                    for (int j = 0; j < DataManager._Instance.icon.Count; j++)
                    {
                        if (DataManager._Instance.icon[j].Id == DataManager._Instance.suit[i].IconId)
                        {
                            Sprite[] sprites2 = Resources.LoadAll<Sprite>(DataManager._Instance.icon[j].Picture);

                            foreach (Sprite sprite in sprites2)
                            {

                                if (sprite.name == DataManager._Instance.icon[j].Name.ToString())
                                {
                                    ContentItem.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Unlike the suit builder, this reads ownership from UiManager's playerdata rather than
    /// DataManager.Curret, and it sets the Title text.
    /// </summary>
    private void RefreshCar(int number)
    {
        GatherPanelmanager.GatherPanelview.Title.text = Tools.StrHin(35);
        for (int i = 0; i < DataManager._Instance.car.Count; i++)
        {
            for (int all = 0; all < UiManager._Instance.playerdata.AcctonCar.Count; all++)
            {
                // A car gets an item only if AcctonCar holds its Id. Example: catalogue Ids 4 and
                // 5 with AcctonCar holding only Id 5 yield one item, for 5.
                if (DataManager._Instance.car[i].Id == UiManager._Instance.playerdata.AcctonCar[all].Id)
                {
                    GameObject ContentItem = Instantiate(GatherPanelmanager.GatherPanelview.GatherItem, GatherPanelmanager.GatherPanelview.Content.transform);
                    // State 2 gets the catalogue name, its own icon and the archive marker; any
                    // other State gets the fixed text and icon below with stade 1.
                    if (UiManager._Instance.playerdata.AcctonCar[all].State == 2)
                    {
                        ContentItem.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Tools.StrHin(DataManager._Instance.car[i].NameTX);
                        ContentItem.GetComponent<GatherPanelItem>().str = number;
                        ContentItem.GetComponent<GatherPanelItem>().stade = 2;
                        ContentItem.GetComponent<GatherPanelItem>().ID = DataManager._Instance.car[i].Id;

                        ContentItem.transform.Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.car[i].IconId);
                        // The marker compares against playerdata.AcctonArchive[0].Car, which needs
                        // at least one archive element.
                        if (DataManager._Instance.car[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Car)
                        {
                            ContentItem.transform.Find("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ContentItem.transform.Find("Image").gameObject.SetActive(false);
                        }

                    }
                    else
                    {
                        // In this branch the Image marker is left as the prefab has it.
                        ContentItem.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Tools.StrHin(600);
                        ContentItem.GetComponent<GatherPanelItem>().str = number;
                        ContentItem.GetComponent<GatherPanelItem>().stade = 1;
                        ContentItem.GetComponent<GatherPanelItem>().ID = DataManager._Instance.car[i].Id;
                        ContentItem.transform.Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite = Tools.PlayerAccoutIcon(10);
                    }
                    // Stops at the first matching AcctonCar entry, so a repeated Id in the
                    // player's list still yields only one item per car.
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Follows RefreshCar step for step, but uses the pet catalogue, AcctonPet, the archive's Pet
    /// field and title text 34.
    /// </summary>
    private void RefreshPet(int number)
    {
        GatherPanelmanager.GatherPanelview.Title.text = Tools.StrHin(34);
        for (int i = 0; i < DataManager._Instance.pet.Count; i++)
        {
            for (int all = 0; all < UiManager._Instance.playerdata.AcctonPet.Count; all++)
            {
                if (UiManager._Instance.playerdata.AcctonPet[all].Id == DataManager._Instance.pet[i].Id)
                {

                    GameObject ContentItem = Instantiate(GatherPanelmanager.GatherPanelview.GatherItem, GatherPanelmanager.GatherPanelview.Content.transform);
                    if (UiManager._Instance.playerdata.AcctonPet[all].State == 2)
                    {

                        ContentItem.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Tools.StrHin(DataManager._Instance.pet[i].NameTX);
                        ContentItem.GetComponent<GatherPanelItem>().str = number;
                        ContentItem.GetComponent<GatherPanelItem>().stade = 2;
                        ContentItem.GetComponent<GatherPanelItem>().ID = DataManager._Instance.pet[i].Id;
                        ContentItem.transform.Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.pet[i].IconId);
                       
                        if (DataManager._Instance.pet[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Pet)
                        {                          
                            ContentItem.transform.Find("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ContentItem.transform.Find("Image").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ContentItem.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Tools.StrHin(600);
                        ContentItem.GetComponent<GatherPanelItem>().str = number;
                        ContentItem.GetComponent<GatherPanelItem>().stade = 1;
                        ContentItem.GetComponent<GatherPanelItem>().ID = DataManager._Instance.pet[i].Id;
                        ContentItem.transform.Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite = Tools.PlayerAccoutIcon(10);
                    }
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Same flow as RefreshSuit, but the marker is driven by the archive's Back field.
    /// </summary>
    private void RefreshBack(int number)
    {
        for (int i = 0; i < DataManager._Instance.back.Count; i++)
        {
            for (int all = 0; all < DataManager._Instance.Curret.AcctonData.Count; all++)
            {
                if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[all].Id)
                {
                    GameObject ContentItem = Instantiate(GatherPanelmanager.GatherPanelview.GatherItem, GatherPanelmanager.GatherPanelview.Content.transform);
                    ContentItem.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Tools.StrHin(DataManager._Instance.back[i].NameTX);
                    ContentItem.GetComponent<GatherPanelItem>().str = number;
                    ContentItem.GetComponent<GatherPanelItem>().ID = DataManager._Instance.back[i].Id;
                    if (DataManager._Instance.back[i].Id == DataManager._Instance.Curret.AcctonData[all].AcctonArchive[0].Back)
                    {
                        ContentItem.transform.Find("Image").gameObject.SetActive(true);
                    }
                    else
                    {
                        ContentItem.transform.Find("Image").gameObject.SetActive(false);
                    }

                    for (int j = 0; j < DataManager._Instance.icon.Count; j++)
                    {
                        if (DataManager._Instance.icon[j].Id == DataManager._Instance.back[i].IconId)
                        {
                            Sprite[] sprites2 = Resources.LoadAll<Sprite>(DataManager._Instance.icon[j].Picture);

                            foreach (Sprite sprite in sprites2)
                            {

                                if (sprite.name == DataManager._Instance.icon[j].Name.ToString())
                                {
                                    ContentItem.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
                                }
                            }
                        }
                    }

                }
            }
        }
    }
    /// <summary>
    /// Same flow as RefreshSuit, but the marker is driven by the archive's Weapon field.
    /// </summary>
    private void RefreshWepon(int number)
    {
        for (int i = 0; i < DataManager._Instance.weapon.Count; i++)
        {

            for (int all = 0; all < DataManager._Instance.Curret.AcctonData.Count; all++)
            {
                if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[all].Id)
                {
                    GameObject ContentItem = Instantiate(GatherPanelmanager.GatherPanelview.GatherItem, GatherPanelmanager.GatherPanelview.Content.transform);
                    ContentItem.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Tools.StrHin(DataManager._Instance.weapon[i].NameTX);
                    ContentItem.GetComponent<GatherPanelItem>().str = number;
                    ContentItem.GetComponent<GatherPanelItem>().ID = DataManager._Instance.weapon[i].Id;
                    if (DataManager._Instance.weapon[i].Id == DataManager._Instance.Curret.AcctonData[all].AcctonArchive[0].Weapon)
                    {
                        ContentItem.transform.Find("Image").gameObject.SetActive(true);
                    }
                    else
                    {
                        ContentItem.transform.Find("Image").gameObject.SetActive(false);
                    }

                    for (int j = 0; j < DataManager._Instance.icon.Count; j++)
                    {
                        if (DataManager._Instance.icon[j].Id == DataManager._Instance.weapon[i].IconId)
                        {
                            Sprite[] sprites2 = Resources.LoadAll<Sprite>(DataManager._Instance.icon[j].Picture);

                            foreach (Sprite sprite in sprites2)
                            {

                                if (sprite.name == DataManager._Instance.icon[j].Name.ToString())
                                {
                                    ContentItem.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
                                }
                            }
                        }
                    }

                }
            }
        }
    }
    /// <summary>
    /// Also reached for any unrecognised code. Same flow as RefreshSuit, with the marker driven by
    /// the archive's Tool field.
    /// </summary>
    private void RefreshTool(int number)
    {
        for (int i = 0; i < DataManager._Instance.tool.Count; i++)
        {
            for (int all = 0; all < DataManager._Instance.Curret.AcctonData.Count; all++)
            {
                if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[all].Id)
                {
                    GameObject ContentItem = Instantiate(GatherPanelmanager.GatherPanelview.GatherItem, GatherPanelmanager.GatherPanelview.Content.transform);
                    ContentItem.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Tools.StrHin(DataManager._Instance.tool[i].NameTX);
                    ContentItem.GetComponent<GatherPanelItem>().str = number;
                    ContentItem.GetComponent<GatherPanelItem>().ID = DataManager._Instance.tool[i].Id;
                    if (DataManager._Instance.tool[i].Id == DataManager._Instance.Curret.AcctonData[all].AcctonArchive[0].Tool)
                    {
                        ContentItem.transform.Find("Image").gameObject.SetActive(true);
                    }
                    else
                    {
                        ContentItem.transform.Find("Image").gameObject.SetActive(false);
                    }

                    for (int j = 0; j < DataManager._Instance.icon.Count; j++)
                    {
                        if (DataManager._Instance.icon[j].Id == DataManager._Instance.tool[i].IconId)
                        {
                            Sprite[] sprites2 = Resources.LoadAll<Sprite>(DataManager._Instance.icon[j].Picture);

                            foreach (Sprite sprite in sprites2)
                            {

                                if (sprite.name == DataManager._Instance.icon[j].Name.ToString())
                                {
                                    ContentItem.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    public void Cancel()
    {
        for (int i = 0; i < GatherPanelmanager.GatherPanelview.Content.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount and GetChild(i) stay
            // stable while this loop runs and every child is removed.
            Destroy(GatherPanelmanager.GatherPanelview.Content.transform.GetChild(i).gameObject);
        }
    }
}
