/*
 * Starts every game in its own random temp folder, so no save carries over, and checks the first
 * screen. The assembly attribute runs tests one at a time because they share the static
 * UiManager._Instance.
 */
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    public static GamePlayer NewGame()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-test-" + Path.GetRandomFileName());
        return GamePlayer.Start(data);
    }

    [Fact]
    public void TheBootEndsWithTheUpdatePanelShownWithItsTexts()
    {
        GamePlayer game = NewGame();
        string shown = game.Do("show");
        Assert.Contains("UpdatePanel/Bg/EnterBtn [button]", shown);
        Assert.Contains("UpdatePanel/Bg/TuanBtn [button]", shown);
        Assert.Contains("UpdatePanel/Bg/Image/Image/QdText: " + Tools.StrHin(15001), shown);
        // Text 15001 must come back as loaded text, not as its own id.
        Assert.NotEqual("15001", Tools.StrHin(15001));
    }
}
