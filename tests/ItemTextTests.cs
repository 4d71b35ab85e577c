using System.Linq;
using Xunit;

public class ItemTextTests
{
    [Fact]
    public void PutPackPropNumCountsTheRoomInPartStacksAndFreeCells()
    {
        MainPanelTests.InWorld();
        MainPanelTests.Give(201, 7, 1);
        Assert.True(Tools.PutPackPropNum(201, 3 + 14 * 10));
        Assert.False(Tools.PutPackPropNum(201, 3 + 14 * 10 + 1));
        for (int num = 2; num <= 15; num++)
        {
            MainPanelTests.Give(202, 10, num);
        }
        Assert.True(Tools.PutPackPropNum(201, 3));
        Assert.False(Tools.PutPackPropNum(201, 4));
        Assert.False(Tools.PutPackPropNum(202, 1));
    }

    [Fact]
    public void ABookOpensWhenTheTalentAndFriendLevelsItNamesAreReached()
    {
        GamePlayer game = MainPanelTests.InWorld();
        Data slot = UiManager._Instance.playerdata;
        DataManager._Instance.friendship.Add(new Friendship { Id = 9, FriendId = 1, Lv = 2 });
        DataManager._Instance.book.First(b => b.Id == 100).FriendC = 9;
        Assert.Equal(new[] { 0, 0 }, new[] { Tools.BookOpen(100), Tools.BookOpen(101) });
        MainPanelTests.Click(game, "Architecture");
        MainPanelTests.Click(game, "Resident");
        Assert.Contains("ShowText(Clone)#2/Text: " + Tools.StrHin(568) + "Villager " + Tools.StrHin(598) + "2" + Tools.StrHin(33), game.Do("show"));
        slot.Frienddata.First(f => f.Id == 1).Lv = 2;
        slot.Talentdata.First(t => t.ID == 1).Lv = 2;
        Assert.Equal(new[] { 1, 1, 0 }, new[] { Tools.BookOpen(100), Tools.BookOpen(101), Tools.BookOpen(999) });
    }
}
