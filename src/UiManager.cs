/*
 * The scene-level owner of the UI: the game's start class. Awake sets up what the game needs
 * (the save folder, DataManager with its tables, the canvas, the network client) and each
 * InitXxxPanel creates its panel once under the canvas and shows it again on later calls.
 * InitLoadpanl loads a map and sets up its world once the scene is there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class UiManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake before anything else runs there; other classes reach the UI through it, e.g.
    /// WMapItem gets WMapPanelManager this way.
    /// </summary>
    public static UiManager _Instance;

    /// <summary>
    /// Reloaded from Tools.PlayerCurretData both in InitLoadpanl and again in SceneLoaded, so it
    /// follows whatever Tools returns at scene load.
    /// </summary>
    public Data playerdata;
    /// <summary>
    /// SceneLoaded reads this right after Tools.PlayerGenerate, to place the camera and to find the
    /// "Li" child, so it must be set by then.
    /// </summary>
    public GameObject player;
    /// <summary>
    /// Looked up by name once in Awake and kept across scene loads; OpenPanel parents every panel
    /// under it.
    /// </summary>
    public GameObject Canvas;
    /// <summary>
    /// This field and the three after it are looked up by name again after each scene load, since
    /// the objects belong to the new scene.
    /// </summary>
    public GameObject GroundGrid;
    public GameObject Ground;
    public GameObject GameMap;
    public GameObject Directionallight;
    public GameObject OptForObject;
    public GameObject AtPresentObj;
    public GameObject GeneratePlayer;
    /// <summary>
    /// Set only by InitReadPanel, after the panel exists.
    /// </summary>
    public GameObject ReadPanel;
    /// <summary>
    /// Set only by InitAccoutDesPanel, after the panel exists.
    /// </summary>
    public GameObject AccoutDesPanel;
    /// <summary>
    /// These three names are passed unchanged to Tools.Generate for each rebuilt player building.
    /// </summary>
    public string WeaponRig = "WeaponRig";
    public string WeaponLeft = "WeaponLeft";
    public string BackObj = "BackObj";
    /// <summary>
    /// Both hold the device identifier read in Awake.
    /// </summary>
    public string str;
    public string b;
    /// <summary>
    /// Added to this same GameObject in Awake, so it survives scene loads with UiManager.
    /// </summary>
    public NetworkSocketManager NetworkSocketManager;
    public work work;

    public int isplayerMount;
    /// <summary>
    /// SceneLoaded sets this back to true on every scene load.
    /// </summary>
    public bool isWhetherAttack = true;
    public bool isBuild;
    public bool BoxOpen;
    public bool PackOpen;
    public bool isSleepNow;
    public float Rebate = 1;
    public float Music;
    public float Sound;
    public float Light;
    public int dreamType;
    public int keji;
    public int MaxPackNum = 20;//背包格子上限: JiePanelCtrl 只有第16-20格的价格
    public int GetIntId;

    /// <summary>
    /// Each panel manager stays null until its InitXxxPanel first runs; OpenPanel then fills the
    /// field through ref and keeps it for later calls.
    /// </summary>
    public AccoutDesPanelManager AccoutDesPanelManager;
    public ArchivePanelManager ArchivePanelManager;
    public BoxPanelManager BoxPanelManager;
    public BuildPanelManager BuildPanelManager;
    public DiaryPanelManager DiaryPanelManager;
    public DiePanelManager DiePanelManager;
    public EntPanelManager EntPanelManager;
    public EquipPanelManager EquipPanelManager;
    public FarmPanelManager FarmPanelManager;
    public FavorabilityPanelManager FavorabilityPanelManager;
    public FindPanelManager FindPanelManager;
    public GatherPanelManager GatherPanelManager;
    public HeadPanelManager HeadPanelManager;
    public HintPanelManager HintPanelManager;
    public IntensifyPanelManager IntensifyPanelManager;
    public InventoryPanelManager InventoryPanelManager;
    public JiePanelManager JiePanelManager;
    public MailBoxPanelManager MailBoxPanelManager;
    public MailPanelManager MailPanelManager;
    public MainPanelManager MainPanelManager;
    public MakePanelManager MakePanelManager;
    public MatrixPanelManager MatrixPanelManager;
    public MetroPanelManager MetroPanelManager;
    public NewPasswrodPanelManager NewPasswrodPanelManager;
    public NewRegPanelManager NewRegPanelManager;
    public NiuPanelManager NiuPanelManager;
    public NpcRequirePanelManager NpcRequirePanelManager;
    public PackPanelManager PackPanelManager;
    public PedlarPanelManager PedlarPanelManager;
    public PrayPanelManager PrayPanelManager;
    public PropShowPanelManager PropShowPanelManager;
    public RaisePanelManager RaisePanelManager;
    public ReBuildPanelManager ReBuildPanelManager;
    public ReadPanelManager ReadPanelManager;
    public RecPanelManager RecPanelManager;
    public RegisterPanelManager RegisterPanelManager;
    public RenamePanelManager RenamePanelManager;
    public SciencePanelManager SciencePanelManager;
    public SelectPanelManager SelectPanelManager;
    public SetPanelManager SetPanelManager;
    public SleepPanelManager SleepPanelManager;
    public StudyPanelManager StudyPanelManager;
    public TalentPanelManager TalentPanelManager;
    public TaskPanelManager TaskPanelManager;
    public UpdatePanelManager UpdatePanelManager;
    public WMapPanelManager WMapPanelManager;
    public SelectServerPanelManager SelectServerPanelManager;

    /// <summary>
    /// Order matters: the instance and save folder are set before DataManager is built, and the
    /// sceneLoaded handler is attached before any InitLoadpanl can load a scene.
    /// </summary>
    void Awake()
    {
        _Instance = this;
        // Keeps this object, and the NetworkSocketManager added to it, alive through
        // SceneManager.LoadScene.
        DontDestroyOnLoad(gameObject);
        Tools.AccountStr = Application.persistentDataPath;
        str = SystemInfo.deviceUniqueIdentifier;
        b = str;
        // The new object is not kept here; SceneLoaded reaches the tables through
        // DataManager._Instance.
        new DataManager();
        Canvas = GameObject.Find("Canvas");
        // Without this, every panel under the canvas would be destroyed with the old scene while
        // the manager fields still pointed at them.
        DontDestroyOnLoad(Canvas);
        SceneManager.sceneLoaded += SceneLoaded;
        NetworkSocketManager = gameObject.AddComponent<NetworkSocketManager>();
        NetworkSocketManager.Init();
    }

    // 加载地图
    public void InitLoadpanl(string scene)
    {
        // LoadScene finishes on a later frame; the world for the new scene is built in
        // SceneLoaded.
        playerdata = Tools.PlayerCurretData();
        SceneManager.LoadScene(scene);
    }

    // 地图加载完成: 生成玩家与地图内容, 打开主界面
    void SceneLoaded(Scene scene, LoadSceneMode mode)
    {
        playerdata = Tools.PlayerCurretData();
        // Takes the Id of the map row whose MapRes equals the scene name; if several match the
        // last wins, and if none match MapId keeps its earlier value.
        for (int i = 0; i < DataManager._Instance.map.Count; i++)
        {
            if (DataManager._Instance.map[i].MapRes == scene.name)
            {
                playerdata.MapId = DataManager._Instance.map[i].Id;
            }
        }
        // Only the first archive is used; an empty AcctonArchive list throws here.
        Archive archive = playerdata.AcctonArchive[0];
        archive.PlayerSence = scene.name;
        // 新场景的物体
        GroundGrid = GameObject.Find("GroundGrid");
        Ground = GameObject.Find("Ground");
        GameMap = GameObject.Find("GameMap");
        // Found by its exact name "Directional light"; the same object is handed to DataManager as
        // sun.
        Directionallight = GameObject.Find("Directional light");
        DataManager._Instance.sun = Directionallight;
        Camera.main.GetComponent<MainCameraNove>().isCameraMove = true;
        isWhetherAttack = true;
        // Spawns the player at the archive's saved position; the lines below depend on player
        // being set by this call.
        Tools.PlayerGenerate(new Vector3(archive.PlaceX, archive.PlaceY, archive.PlaceZ));
        // 场景相机的位置 (同 CameraFollow.Init 的地图相机)
        Camera.main.transform.position = new Vector3(player.transform.position.x + 14.851f, 30, player.transform.position.z + 14.851f);
        // The offset puts the camera about 21 units from the player horizontally (14.851 × √2),
        // and with a 55° pitch tan(55°) × 21 ≈ 30, so it aims at ground height 0 under the player.
        Camera.main.transform.rotation = Quaternion.Euler(55, 225, 0);
        // 存档的昼夜与画质 (同 SetPanelCtrl.Day 与 SetEff)
        bool dayNight = archive.DorN == 1;
        // Li must be a direct child of the player; Find returns null otherwise and .gameObject
        // throws.
        GameObject li = player.transform.Find("Li").gameObject;
        li.SetActive(dayNight);
        li.GetComponent<LiMove>().enabled = dayNight;
        li.GetComponent<LiMove>().isOperation = dayNight;
        // Both flags are set: sunMove turns the light only while isOperation is true, and
        // disabling the component stops its Update as well.
        Directionallight.GetComponent<sunMove>().enabled = dayNight;
        Directionallight.GetComponent<sunMove>().isOperation = dayNight;
        // Any Eff value other than 1 turns all four camera effects off.
        bool high = archive.Eff == 1;
        Camera.main.GetComponent<ColorCorrectionCurves>().enabled = high;
        Camera.main.GetComponent<Bloom>().enabled = high;
        Camera.main.GetComponent<ScreenSpaceAmbientObscurance>().enabled = high;
        Camera.main.GetComponent<GlobalFog>().enabled = high;
        // Map, then enemies, then Restore, all for the MapId chosen above.
        Tools.GenerateMap(playerdata.MapId);
        Tools.GenerateEnemy(playerdata.MapId);
        Tools.Restore(playerdata.MapId);
        // Only the map with Id 100 rebuilds the player's saved buildings and the family and shop
        // content.
        if (playerdata.MapId == 100)
        {
            // 玩家建造的建筑
            for (int i = 0; i < playerdata.PlayerArchitecture.Count; i++)
            {
                Architecture a = playerdata.PlayerArchitecture[i];
                Tools.Generate(0, a.ID, new Vector3(a.x, a.y, a.z), a.Rotx, a.Roty, a.Rotz, WeaponRig, WeaponLeft, BackObj);
            }
            Tools.MapFamily();
            Tools.HomeShop();
            ShopDeal.Generate();
            // Init runs after Generate.
            ShopDeal.Init(0);
        }
        // 主界面随场景新建: 摇杆接上新的玩家, 显示地图名
        if (MainPanelManager != null)
        {
            // Destroy takes effect at the end of the frame, so the panel is hidden at once and the
            // field cleared, which makes InitMainPanel build a new one.
            MainPanelManager.gameObject.SetActive(false);
            Destroy(MainPanelManager.gameObject);
            MainPanelManager = null;
        }
        InitMainPanel();
        // Refresh runs after the new panel's Init, so it sees the new player and map.
        MainPanelManager.MainPanelctrl.Refresh();
    }

    // 界面: 第一次创建于Canvas下, 之后重新显示并置顶
    // (the field is set before Init runs: the panels' Init reach their manager through it; a panel its Init closed stays closed)
    void OpenPanel<T>(ref T manager, System.Action<T> init) where T : MonoBehaviour
    {
        if (manager == null)
        {
            // The prefab name comes from the type: UpdatePanelManager gives "UpdatePanel", loaded
            // from Resources under that name; every "Manager" in the name is removed.
            string name = typeof(T).Name.Replace("Manager", "");
            GameObject panel = Instantiate(Resources.Load(name), Canvas.transform) as GameObject;
            // Instantiate names the copy with a "(Clone)" suffix; this gives it back the prefab
            // name.
            panel.name = name;
            manager = panel.AddComponent<T>();
            init(manager);
        }
        else
        {
            // Init is not run again here, so the panel keeps whatever state it had when it was
            // hidden.
            manager.gameObject.SetActive(true);
        }
        // The last sibling under the canvas is drawn on top, so a reopened panel comes in front of
        // the others.
        manager.transform.SetAsLastSibling();
    }

    public void InitAccoutDesPanel()
    {
        OpenPanel(ref AccoutDesPanelManager, m => m.Init());
        // Mirrors the manager's object after every open.
        AccoutDesPanel = AccoutDesPanelManager.gameObject;
    }

    public void InitArchivePanel()
    {
        OpenPanel(ref ArchivePanelManager, m => m.Init());
    }

    public void InitBoxPanel()
    {
        OpenPanel(ref BoxPanelManager, m => m.Init());
    }

    public void InitBuildPanel()
    {
        OpenPanel(ref BuildPanelManager, m => m.Init());
    }

    public void InitDiaryPanel()
    {
        OpenPanel(ref DiaryPanelManager, m => m.Init());
    }

    public void InitDiePanel()
    {
        OpenPanel(ref DiePanelManager, m => m.Init());
    }

    public void InitEntPanel()
    {
        OpenPanel(ref EntPanelManager, m => m.Init());
    }

    public void InitEquipPanel()
    {
        OpenPanel(ref EquipPanelManager, m => m.Init());
    }

    public void InitFarmPanel()
    {
        OpenPanel(ref FarmPanelManager, m => m.Init());
    }

    public void InitFavorabilityPanel()
    {
        OpenPanel(ref FavorabilityPanelManager, m => m.Init());
    }

    public void InitFindPanel()
    {
        OpenPanel(ref FindPanelManager, m => m.Init());
    }

    public void InitGatherPanel()
    {
        OpenPanel(ref GatherPanelManager, m => m.Init());
    }

    public void InitHeadPanel()
    {
        OpenPanel(ref HeadPanelManager, m => m.Init());
    }

    public void InitHintPanel()
    {
        OpenPanel(ref HintPanelManager, m => m.Init());
    }

    public void InitIntensifyPanel()
    {
        OpenPanel(ref IntensifyPanelManager, m => m.Init());
    }

    public void InitInventoryPanel()
    {
        OpenPanel(ref InventoryPanelManager, m => m.Init());
    }

    public void InitJiePanel()
    {
        OpenPanel(ref JiePanelManager, m => m.Init());
    }

    public void InitMailBoxPanel()
    {
        OpenPanel(ref MailBoxPanelManager, m => m.Init());
    }

    public void InitMailPanel()
    {
        OpenPanel(ref MailPanelManager, m => m.Init());
    }

    /// <summary>
    /// SceneLoaded clears MainPanelManager first, so after a scene load this builds a fresh panel
    /// instead of reshowing the old one.
    /// </summary>
    public void InitMainPanel()
    {
        OpenPanel(ref MainPanelManager, m => m.Init());
    }

    public void InitMakePanel()
    {
        OpenPanel(ref MakePanelManager, m => m.Init());
    }

    public void InitMatrixPanel()
    {
        OpenPanel(ref MatrixPanelManager, m => m.Init());
    }

    public void InitMetroPanel()
    {
        OpenPanel(ref MetroPanelManager, m => m.Init());
    }

    public void InitNewPasswrodPanel()
    {
        OpenPanel(ref NewPasswrodPanelManager, m => m.Init());
    }

    public void InitNewRegPanel()
    {
        OpenPanel(ref NewRegPanelManager, m => m.Init());
    }

    public void InitNiuPanel()
    {
        OpenPanel(ref NiuPanelManager, m => m.Init());
    }

    public void InitNpcRequirePanel()
    {
        OpenPanel(ref NpcRequirePanelManager, m => m.Init());
    }

    public void InitPackPanel()
    {
        OpenPanel(ref PackPanelManager, m => m.Init());
    }

    public void InitPedlarPanel()
    {
        OpenPanel(ref PedlarPanelManager, m => m.Init());
    }

    public void InitPrayPanel()
    {
        OpenPanel(ref PrayPanelManager, m => m.Init());
    }

    public void InitPropShowPanel()
    {
        OpenPanel(ref PropShowPanelManager, m => m.Init());
    }

    public void InitRaisePanel()
    {
        OpenPanel(ref RaisePanelManager, m => m.Init());
    }

    public void InitReBuildPanel()
    {
        OpenPanel(ref ReBuildPanelManager, m => m.Init());
    }

    public void InitReadPanel()
    {
        OpenPanel(ref ReadPanelManager, m => m.Init());
        // Mirrors the manager's object after every open.
        ReadPanel = ReadPanelManager.gameObject;
    }

    public void InitRecPanel()
    {
        OpenPanel(ref RecPanelManager, m => m.Init());
    }

    public void InitRegisterPanel()
    {
        OpenPanel(ref RegisterPanelManager, m => m.Init());
    }

    public void InitRenamePanel()
    {
        OpenPanel(ref RenamePanelManager, m => m.Init());
    }

    public void InitSciencePanel()
    {
        OpenPanel(ref SciencePanelManager, m => m.Init());
    }

    public void InitSelectPanel()
    {
        OpenPanel(ref SelectPanelManager, m => m.Init());
    }

    public void InitSetPanel()
    {
        OpenPanel(ref SetPanelManager, m => m.Init());
    }

    public void InitSleepPanel()
    {
        OpenPanel(ref SleepPanelManager, m => m.Init());
    }

    public void InitStudyPanel()
    {
        OpenPanel(ref StudyPanelManager, m => m.Init());
    }

    public void InitTalentPanel()
    {
        OpenPanel(ref TalentPanelManager, m => m.Init());
    }

    public void InitTaskPanel()
    {
        OpenPanel(ref TaskPanelManager, m => m.Init());
    }

    public void InitUpdatePanel()
    {
        OpenPanel(ref UpdatePanelManager, m => m.Init());
    }

    public void InitWMapPanel()
    {
        OpenPanel(ref WMapPanelManager, m => m.Init());
    }
}
