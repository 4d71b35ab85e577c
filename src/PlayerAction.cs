using UnityEngine;

/// <summary>
/// On the player's Body, beside its Animator: takes the events of the Body's clips.
/// </summary>
public class PlayerAction : MonoBehaviour
{
    //攻击力
    public int Attack;
    //弓的射程
    public float Range;

    /// <summary>
    /// Hit frame of a melee clip: the target within the weapon's MaxRange (2 bare-handed, as PlayerAttack) takes Attack.
    /// </summary>
    private void Hit()
    {
        GameObject go = UiManager._Instance.player.GetComponent<PlayerMoveAi>().go;
        if (go == null)
            return;
        float max = 2;
        for (int i = 0; i < DataManager._Instance.weapon.Count; i++)
        {
            if (DataManager._Instance.weapon[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon && DataManager._Instance.weapon[i].Id != 1)
            {
                max = DataManager._Instance.weapon[i].MaxRange;
                break;
            }
        }
        if (Vector3.Distance(UiManager._Instance.player.transform.position, go.transform.position) <= max)
        {
            Damage(go);
        }
    }

    private void Damage(GameObject go)
    {
        if (go.tag == "Prey" && go.GetComponent<PreyMoveAi>().Hp > 0)
        {
            go.GetComponent<PreyMoveAi>().Hp -= Attack;
            go.GetComponent<PreyMoveAi>().ByAtt(UiManager._Instance.player);
            go.GetComponent<PreyMoveAi>().AttRepel();
            Tools.SubtractHp(go.transform.position, Attack, 0);
        }
        else if (go.tag == "Enemy" && go.GetComponent<EnemyMoveAi>().Hp > 0)
        {
            go.GetComponent<EnemyMoveAi>().Hp -= Attack;
            go.GetComponent<EnemyMoveAi>().ByAtt(UiManager._Instance.player);
            go.GetComponent<EnemyMoveAi>().AttRepel();
            Tools.SubtractHp(go.transform.position, Attack, 0);
        }
    }

    /// <summary>
    /// Last frame of a work clip: the target is harvested once and the player is free again.
    /// </summary>
    private void Work()
    {
        PlayerMoveAi playerMoveAi = UiManager._Instance.player.GetComponent<PlayerMoveAi>();
        if (playerMoveAi.go != null)
        {
            if (playerMoveAi.go.tag == "Res")
            {
                playerMoveAi.go.GetComponent<BotanyInteraction>().BotanyOne();
            }
            else if (playerMoveAi.go.tag == "Prey")
            {
                playerMoveAi.go.GetComponent<PreyMoveAi>().BotanyOne();
            }
        }
        playerMoveAi.isBusy = false;
    }

    /// <summary>
    /// Last frame of an attack clip.
    /// </summary>
    private void OutBusy()
    {
        UiManager._Instance.player.GetComponent<PlayerMoveAi>().isBusy = false;
    }

    /// <summary>
    /// The cast of the fishing clip lands: the wait for a bite begins and the Tool button pulls (MainPanelCtrl.fish 2).
    /// </summary>
    private void FishThrow()
    {
        UiManager._Instance.player.GetComponent<PlayerMoveAi>().Fish();
        UiManager._Instance.MainPanelManager.MainPanelctrl.fish = 2;
        UiManager._Instance.player.GetComponent<PlayerMoveAi>().isBusy = false;
    }

    /// <summary>
    /// Last frame of the pull: the Tool button casts again (MainPanelCtrl.fish 0).
    /// </summary>
    private void FishOver()
    {
        UiManager._Instance.MainPanelManager.MainPanelctrl.fish = 0;
    }
}
