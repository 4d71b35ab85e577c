/*
 * On start, hands Num to the AI or interaction component that matches the object's tag (Enemy,
 * Prey or Res); ResN lowers the saved count for this ID in player data by one.
 */
using UnityEngine;


public class MapResN : MonoBehaviour
{
    public int ID;
    public int Num;
	// Use this for initialization
	void Start () {
		if(this.gameObject.tag == "Enemy")
        {
            this.gameObject.transform.GetComponent<EnemyMoveAi>().ResNum = Num;
        }
        else if (this.gameObject.tag == "Prey")
        {

            this.gameObject.transform.GetComponent<PreyMoveAi>().ResNum = Num;
        }
        else if (this.gameObject.tag == "Res")
        {

            this.gameObject.transform.GetComponent<BotanyInteraction>().ResNum = Num;
        }
    }
    
    public void ResN()
    {
        for (int i = 0; i < UiManager._Instance.playerdata.mapPn.Count; i++)
        {
            if (UiManager._Instance.playerdata.mapPn[i].Id == ID)
            {
                UiManager._Instance.playerdata.mapPn[i].Num = UiManager._Instance.playerdata.mapPn[i].Num - 1;
                // Clamps at zero, so calling ResN on an entry already at 0 leaves it at 0 rather
                // than -1.
                if (UiManager._Instance.playerdata.mapPn[i].Num < 0)
                {
                    UiManager._Instance.playerdata.mapPn[i].Num = 0;
                }
                // Only the first entry with this ID is changed.
                break;
            }

        }

    }
}
