/*
 * Finds a set of guide overlays under Bg, one per topic, and writes a Tools.StrHin string into
 * each overlay's Tips label. Most overlays keep Tips under an inner Bg child, but Chat and SkillF
 * hold it directly. EventBind is empty, so this class binds no button events.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuidePanelView : MonoBehaviour
{
	public GuidePanelManager GuidePanelmanager;
	public GameObject Move;
	public GameObject Tool;
	public GameObject Sleep;
	public GameObject MoveH;
	public GameObject ToolH;
	public GameObject Chat;
	public GameObject Face;
	public GameObject Ride;
	public GameObject ReBuild;
	public GameObject Equip;
	public GameObject Skill;
	public GameObject SkillF;
	public GameObject SkillF01;
	public GameObject SkillF02;
	public GameObject SkillF03;
	public GameObject SkillF04;
	public GameObject SkillF05;
	public GameObject SkillF06;
	public GameObject SkillF07;
	public GameObject SkillF08;
	public GameObject SkillF09;
	public GameObject SkillF10;
	public GameObject Att;
	public void Init()
	{
		GuidePanelmanager = gameObject.GetComponent<GuidePanelManager>();
		FindUI();
		EventBind();
	}

	public void FindUI()
	{
		Move = transform.Find("Bg/Move").gameObject;
		Move.transform.Find("Bg/Tips").GetComponent<Text>().text = Tools.StrHin( 706 );
		// MoveH and ToolH keep the inner Bg child of Move and Tool; the other overlays get no such
		// field.
		MoveH = Move.transform.Find("Bg").gameObject;
		Tool = transform.Find("Bg/Tool").gameObject;
		Tool.transform.Find("Bg/Tips").GetComponent<Text>().text = Tools.StrHin( 707 );
		ToolH = Tool.transform.Find("Bg").gameObject;
		Sleep = transform.Find("Bg/Sleep").gameObject;
		Sleep.transform.Find("Bg/Tips").GetComponent<Text>().text = Tools.StrHin( 708 );
		Face = transform.Find("Bg/Face").gameObject;
		Face.transform.Find("Bg/Tips").GetComponent<Text>().text = Tools.StrHin( 709 );
		Chat = transform.Find("Bg/Chat").gameObject;
		// Chat's Tips sits directly under Chat, not under Chat/Bg, so its path differs from the
		// overlays around it.
		Chat.transform.Find("Tips").GetComponent<Text>().text = Tools.StrHin( 710 );
		Ride = transform.Find("Bg/Ride").gameObject;
		Ride.transform.Find("Bg/Tips").GetComponent<Text>().text = Tools.StrHin( 711 );
		ReBuild = transform.Find("Bg/ReBuild").gameObject;
		ReBuild.transform.Find("Bg/Tips").GetComponent<Text>().text = Tools.StrHin( 718 );
		Equip = transform.Find("Bg/Equip").gameObject;
		Equip.transform.Find("Bg/Tips").GetComponent<Text>().text = Tools.StrHin( 720 );
		Skill = transform.Find("Bg/Skill").gameObject;
		Skill.transform.Find("Bg/Tips").GetComponent<Text>().text = Tools.StrHin( 721 );
		SkillF = transform.Find("Bg/SkillF").gameObject;
		// SkillF also keeps Tips directly under itself, next to its F01 to F10 children.
		SkillF.transform.Find("Tips").GetComponent<Text>().text = Tools.StrHin( 722 );
		// SkillF01 to SkillF10 are the ten children F01 to F10 of SkillF. The names use the
		// two-digit form, so a child named F1 would not be found.
		SkillF01 = SkillF.transform.Find("F01").gameObject;
		SkillF02 = SkillF.transform.Find("F02").gameObject;
		SkillF03 = SkillF.transform.Find("F03").gameObject;
		SkillF04 = SkillF.transform.Find("F04").gameObject;
		SkillF05 = SkillF.transform.Find("F05").gameObject;
		SkillF06 = SkillF.transform.Find("F06").gameObject;
		SkillF07 = SkillF.transform.Find("F07").gameObject;
		SkillF08 = SkillF.transform.Find("F08").gameObject;
		SkillF09 = SkillF.transform.Find("F09").gameObject;
		SkillF10 = SkillF.transform.Find("F10").gameObject;
		Att = transform.Find("Bg/Att").gameObject;
		// Att is found and labelled last. A missing path anywhere above stops FindUI with a
		// NullReferenceException before the later overlays are set.
		Att.transform.Find("Bg/Tips").GetComponent<Text>().text = Tools.StrHin( 723 );
	}
	public void EventBind()
	{
	}
}
