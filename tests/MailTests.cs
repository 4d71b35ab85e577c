/*
 * Runs mail at a Post Box built next to the player. It covers the empty-box tip, opening a mail,
 * accepting or refusing its delivery, and deleting a declined mail. Each test goes through
 * AtPostBox, which builds the box, may add one mail to the slot, and then clicks Tool to open the
 * box.
 */
using System.Linq;
using Xunit;

// Nothing in the game's code adds a mail (Data.maildata): each test puts one in the slot, as a save holding it would.
public class MailTests
{
    static Data Slot { get { return BuildTests.Slot; } }

    // A new game with a Post Box built beside the player; `mail`: a delivery request (innmenu 1: a Plank for 30 gold) in the slot.
    static GamePlayer AtPostBox(bool mail)
    {
        GamePlayer game = BuildTests.Home();
        Tools.PlayerGatherTWO(202, 1);
        BuildTests.BuildBeside(game, 1, 2);
        // Opt 9 confirms the built box is the target. The mail is added before the Tool click, so
        // the list the box opens with already holds it.
        Assert.Equal(9, UiManager._Instance.MainPanelManager.MainPanelctrl.Opt);
        if (mail) Slot.maildata.Add(new MailData { Id = 1, state = 0, orderNum = 1 });
        game.Do("click Tool");
        return game;
    }

    [Fact]
    public void AnEmptyMailBoxShows690()
    {
        GamePlayer game = AtPostBox(false);
        Assert.Contains("MailBoxPanel/Bg/Tips: " + Tools.StrHin(690), game.Do("show"));
    }

    [Fact]
    public void OpeningAMailMarksItReadAndAcceptingTheDeliveryTakesItsItemAndOneEpAndPaysGoldAndExp()
    {
        GamePlayer game = AtPostBox(true);
        string shown = game.Do("show");
        // Before the mail is opened, its item shows text 622. Clicking it sets state 1 and the
        // text changes to 623.
        Assert.Contains("MailItem(Clone)/State: " + Tools.StrHin(622), shown);
        Assert.DoesNotContain("MailBoxPanel/Bg/Tips", shown);
        game.Do("click MailItem(Clone)");
        Assert.Equal(1, Slot.maildata.Single().state);
        shown = game.Do("show");
        Assert.Contains("MailItem(Clone)/State: " + Tools.StrHin(623), shown);
        Assert.Contains("MailPanel/Bg/Name: Plank × 1", shown);
        Assert.Contains("MailPanel/Bg/Gold: Reward: 30 Gold", shown);
        Tools.PlayerGatherTWO(204, 1);
        game.Do("click ON");
        // Accepting the delivery takes the one prop 204 and moves PlayerPower from 100 to 99. Gold
        // goes from 100 to 130 with the 30 reward, Exp ends at 2 and Mw at 1. The mail then leaves
        // the slot and the empty tip returns.
        Assert.Equal(0, Tools.PropNum(204));
        Assert.Equal(99, Slot.AcctonArchive[0].PlayerPower);
        Assert.Equal(130, Slot.AcctonArchive[0].Gold);
        Assert.Equal(2, Slot.AcctonArchive[0].Exp);
        Assert.Equal(1, Slot.AcctonArchive[0].Mw);
        Assert.Empty(Slot.maildata);
        Assert.Contains("MailBoxPanel/Bg/Tips: " + Tools.StrHin(690), game.Do("show"));
    }

    [Fact]
    public void AcceptingShortOfTheItemShows511OrOfEnergy513AndRefusingOrDeletingADeclinedMailRemovesIt()
    {
        GamePlayer game = AtPostBox(true);
        game.Do("click MailItem(Clone)");
        game.Do("click ON");
        // Without any prop 204, accepting is refused with text 511.
        Assert.Contains(Tools.StrHin(511), game.Do("show"));
        Tools.PlayerGatherTWO(204, 1);
        // With the prop now held, PlayerPower 0 gives text 513 instead, and the mail stays.
        Slot.AcctonArchive[0].PlayerPower = 0;
        game.Do("click ON");
        Assert.Contains(Tools.StrHin(513), game.Do("show"));
        Assert.Single(Slot.maildata);
        Slot.AcctonArchive[0].Mw = 3;
        // Refusing with OFF removes the mail and lowers Mw from 3 to 2. Prop 204 stays in the bag,
        // and the mail panel closes.
        game.Do("click OFF");
        Assert.Empty(Slot.maildata);
        Assert.Equal(2, Slot.AcctonArchive[0].Mw);
        Assert.Equal(1, Tools.PropNum(204));
        Assert.False(UiManager._Instance.MailPanelManager.gameObject.activeSelf);

        // This mail is added straight to the slot while the box is open, so Refresh rebuilds the
        // list before it can be clicked. A state 3 mail opens with text 628, and Del removes it.
        Slot.maildata.Add(new MailData { Id = 1, state = 3, orderNum = 2 });
        UiManager._Instance.MailBoxPanelManager.MailBoxPanelctrl.Refresh();
        game.Do("click MailItem(Clone)");
        Assert.Contains("MailPanel/Bg/Text: " + Tools.StrHin(628), game.Do("show"));
        game.Do("click MailPanel/Bg/Del");
        Assert.Empty(Slot.maildata);
        Assert.Contains("MailBoxPanel/Bg/Tips: " + Tools.StrHin(690), game.Do("show"));
    }
}
