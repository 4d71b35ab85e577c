/*
 * Wires up a detail panel of eleven Text labels and a back button: Init fetches the
 * ParticularsPanelManager on the same GameObject, FindUI resolves each control by its path under
 * the child Bg, and EventBind sends back-button clicks to the manager's controller. The labels are
 * only located here; nothing in this class writes their text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ParticularsPanelView : MonoBehaviour
{
    public ParticularsPanelManager ParticularsPanelmanager;
    public void Init()
    {
        // GetComponent returns null when no manager is on this GameObject, and EventBind would
        // then throw when it reads the controller through it.
        ParticularsPanelmanager = this.gameObject.GetComponent<ParticularsPanelManager>();
        //组件查找
        FindUI();
        //事件绑定
        EventBind();

    }
    public Text ClassText;
    public Text UseLandText;
    public Text LandText;
    public Text EnvironmentText;
    public Text ProvideText;
    public Text SanitationText;
    public Text SafetyText;
    public Text RecreationText;
    public Text ComfortText;
    public Text EvaluateText;
    public Text UpgradeText;
    public Button BackBtn;

    public void FindUI()
    {
        ClassText = transform.Find("Bg/ClassText").GetComponent<Text>();
        UseLandText = transform.Find("Bg/UseLandText").GetComponent<Text>();
        LandText = transform.Find("Bg/LandText").GetComponent<Text>();
        EnvironmentText = transform.Find("Bg/EnvironmentText").GetComponent<Text>();
        ProvideText = transform.Find("Bg/ProvideText").GetComponent<Text>();
        SanitationText = transform.Find("Bg/SanitationText").GetComponent<Text>();
        SafetyText = transform.Find("Bg/SafetyText").GetComponent<Text>();
        RecreationText = transform.Find("Bg/RecreationText").GetComponent<Text>();
        ComfortText = transform.Find("Bg/ComfortText").GetComponent<Text>();
        EvaluateText = transform.Find("Bg/EvaluateText").GetComponent<Text>();
        UpgradeText = transform.Find("Bg/UpgradeText").GetComponent<Text>();
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
	}
    /// <summary>
    /// Back is bound to the controller instance that exists when the listener is added, so
    /// ParticularsPanelctrl must already be set before Init runs.
    /// </summary>
    public void EventBind()
	{
        BackBtn.onClick.AddListener(ParticularsPanelmanager.ParticularsPanelctrl.Back);
    }
}
