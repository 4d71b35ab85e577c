/*
 * Drives the first screen, login, sign-up, password reset and save slots through a GamePlayer,
 * which takes text commands ("click", "type", "toggle", "show") and returns the screen as text.
 * Each test checks two things: the panels that are open, read from UiManager._Instance, and the
 * accounts written to disk, read back by Saved. AtLogin and AtNewPassword reach the deeper panels
 * by clicking from a new game. Where a test starts a second GamePlayer on the same
 * persistentDataPath, it is checking what the game reloads from the file rather than what it still
 * holds in memory.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The first screen, login, sign-up, password reset, save slots.
public class AccountTests
{
    /// <summary>
    /// Reads the whole accounts file again on each call, so it sees the last write and not the
    /// in-memory DataManager lists. File.ReadAllText throws if nothing has been saved yet.
    /// </summary>
    public static List<AcctonModel> Saved()
    {
        return JsonConvert.DeserializeObject<List<AcctonModel>>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "Accout.txt")));
    }

    // The login panel, reached from the save-slot panel's Return.
    static GamePlayer AtLogin()
    {
        GamePlayer game = StartTests.NewGame();
        game.Do("click EnterBtn");
        game.Do("click ReturnBtn");
        return game;
    }

    [Fact]
    public void EnterMakesTheDeviceAccountWithThreeEmptySlotsAndReloadsItLater()
    {
        GamePlayer game = StartTests.NewGame();
        game.Do("click EnterBtn");
        // The #3 suffix picks the third ArchiveItem clone in the show output. Checking its label
        // here, and three AcctonData entries below, pins the slot count at three right after the
        // first Enter.
        Assert.Contains("ArchivePanel/Bg/Scroll View/Viewport/Content/ArchiveItem(Clone)#3/Text: " + Tools.StrHin(2), game.Do("show"));
        AcctonModel saved = Assert.Single(Saved());
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, saved.Account);
        Assert.Equal(3, saved.AcctonData.Count);

        // A second player on the same folder rereads the file. Its Enter must load the stored
        // account instead of adding a new one, so the file still holds one entry, and Curret is
        // that loaded first entry of acc.
        GamePlayer again = GamePlayer.Start(Application.persistentDataPath);
        again.Do("click EnterBtn");
        Assert.Single(Saved());
        Assert.Same(DataManager._Instance.acc[0], DataManager._Instance.Curret);
        Assert.False(UiManager._Instance.UpdatePanelManager.gameObject.activeSelf);
    }

    [Fact]
    public void LoginRefusesEmptyFieldsAndAWrongPair()
    {
        // Each click adds one field. With both fields empty the message is text 612, with only the
        // account it is 607, and with a wrong password it is 613. None of these refusals opens the
        // slot panel.
        GamePlayer game = AtLogin();
        game.Do("click RegisterBtn");
        Assert.Contains("Text: " + Tools.StrHin(612), game.Do("show"));
        game.Do("type AccountInput " + UiManager._Instance.b);
        game.Do("click RegisterBtn");
        Assert.Contains("Text: " + Tools.StrHin(607), game.Do("show"));
        // The panel path tells this field apart from NewRegPanel's PasswordInput, which has the
        // same name.
        game.Do("type RegisterPanel/Bg/PasswordInput wrong");
        game.Do("click RegisterBtn");
        Assert.Contains("Text: " + Tools.StrHin(613), game.Do("show"));
        Assert.False(UiManager._Instance.ArchivePanelManager.gameObject.activeSelf);
    }

    [Fact]
    public void LoginWithTheRightPairAndTouristBothOpenTheSlotsOfThatAccount()
    {
        GamePlayer game = AtLogin();
        game.Do("type AccountInput " + UiManager._Instance.b);
        game.Do("type RegisterPanel/Bg/PasswordInput " + UiManager._Instance.b);
        game.Do("click RegisterBtn");
        Assert.True(UiManager._Instance.ArchivePanelManager.gameObject.activeSelf);
        Assert.False(UiManager._Instance.RegisterPanelManager.gameObject.activeSelf);

        // ReturnBtn goes from the slots back to login. TouristBtn then opens the slots for account
        // str without saving a second account.
        game.Do("click ReturnBtn");
        game.Do("click TouristBtn");
        Assert.True(UiManager._Instance.ArchivePanelManager.gameObject.activeSelf);
        Assert.Equal(UiManager._Instance.str, DataManager._Instance.Curret.Account);
        Assert.Single(Saved());
    }

    [Fact]
    public void SignUpAddsTheAccountWithThreeEmptySlotsAndReturnsToLogin()
    {
        GamePlayer game = AtLogin();
        game.Do("click NewRegBtn");
        game.Do("type CellphoneInput 5550100");
        game.Do("type NewRegPanel/Bg/PasswordInput pw");
        game.Do("type NewRegPanel/Bg/EnterPasswordInput pw");
        // The sign-up succeeds only after the agreement toggle is on. The button is addressed by
        // path because the login panel has its own RegisterBtn.
        game.Do("toggle AgreementToggle");
        game.Do("click NewRegPanel/Bg/RegisterBtn");
        Assert.False(UiManager._Instance.NewRegPanelManager.gameObject.activeSelf);
        Assert.True(UiManager._Instance.RegisterPanelManager.gameObject.activeSelf);
        // The new account is appended after the device account, so it is index 1. Its password is
        // stored exactly as typed, and each of its slots starts at Type 0.
        AcctonModel added = Saved()[1];
        Assert.Equal("pw", added.Passwode);
        Assert.All(added.AcctonData, d => Assert.Equal(0, d.Type));

        // Logging in with the new pair shows that it was added to the loaded list as well as to
        // the file.
        game.Do("type AccountInput 5550100");
        game.Do("type RegisterPanel/Bg/PasswordInput pw");
        game.Do("click RegisterPanel/Bg/RegisterBtn");
        Assert.Equal("5550100", DataManager._Instance.Curret.Account);
        Assert.Equal(3, DataManager._Instance.Curret.AcctonData.Count);
    }

    [Fact]
    public void SignUpRefusesMissingFieldsAMismatchNoAgreementAndATakenAccount()
    {
        GamePlayer game = AtLogin();
        game.Do("click NewRegBtn");
        string[] steps = { "", "type CellphoneInput " + UiManager._Instance.b, "type NewRegPanel/Bg/PasswordInput pw",
            "type NewRegPanel/Bg/EnterPasswordInput pw", "toggle AgreementToggle" };
        // texts[i] is the refusal expected after steps 0..i have been applied. Nothing typed gives
        // 604, then 607, then 608, then 609. With every field filled and agreed, the last refusal
        // is 610 for phone b, which already logs in (see the login test).
        int[] texts = { 604, 607, 608, 609, 610 };
        for (int i = 0; i < steps.Length; i++)
        {
            game.Do(steps[i]);
            game.Do("click NewRegPanel/Bg/RegisterBtn");
            // EndsWith with "\n" requires the expected text on the last line of the show output,
            // so an older message higher up does not pass.
            Assert.EndsWith("Text: " + Tools.StrHin(texts[i]) + "\n", game.Do("show"));
        }
        // After all five refusals, nothing has been written and the sign-up panel is still open.
        Assert.Single(Saved());
        Assert.True(UiManager._Instance.NewRegPanelManager.gameObject.activeSelf);
    }

    [Fact]
    public void GetAsksForThePhoneThenSaysTheCodeIsSent()
    {
        GamePlayer game = AtLogin();
        game.Do("click NewRegBtn");
        // With no phone, GainBtn gives 604. With a phone, its own label changes to text 648 and
        // the last line shows 650.
        game.Do("click GainBtn");
        Assert.EndsWith("Text: " + Tools.StrHin(604) + "\n", game.Do("show"));
        game.Do("type CellphoneInput 5550100");
        game.Do("click GainBtn");
        string shown = game.Do("show");
        Assert.Contains("NewRegPanel/Bg/GainBtn/Text: " + Tools.StrHin(648), shown);
        Assert.EndsWith("Text: " + Tools.StrHin(650) + "\n", shown);
        game.Do("click NewRegPanel/Bg/BackBtn");
        Assert.False(UiManager._Instance.NewRegPanelManager.gameObject.activeSelf);
    }

    /// <summary>
    /// Leaves the player on the new-password panel. NextStepBtn lets even an unknown phone through,
    /// because that phone is refused only at EnterBtn (text 605 in the test below).
    /// </summary>
    static GamePlayer AtNewPassword(string phone)
    {
        GamePlayer game = AtLogin();
        game.Do("click FindBtn");
        // The FindPanel path is needed because the sign-up panel also has a CellphoneInput.
        game.Do("type FindPanel/Bg/CellphoneInput " + phone);
        game.Do("type VerificationCodeInput 1234");
        game.Do("click NextStepBtn");
        return game;
    }

    [Fact]
    public void ResetSetsTheNewPasswordOfThePhonesAccountAndClosesBackToLogin()
    {
        // Resetting phone b rewrites the password of the first saved account and closes both the
        // reset panel and the find panel. The login that follows with the new password proves it
        // works.
        GamePlayer game = AtNewPassword(UiManager._Instance.b);
        game.Do("type NewPasswordInput secret");
        game.Do("type NewPasswrodPanel/Bg/EnterPasswordInput secret");
        game.Do("click NewPasswrodPanel/Bg/EnterBtn");
        Assert.Equal("secret", Saved()[0].Passwode);
        Assert.False(UiManager._Instance.NewPasswrodPanelManager.gameObject.activeSelf);
        Assert.False(UiManager._Instance.FindPanelManager.gameObject.activeSelf);

        game.Do("type AccountInput " + UiManager._Instance.b);
        game.Do("type RegisterPanel/Bg/PasswordInput secret");
        game.Do("click RegisterBtn");
        Assert.True(UiManager._Instance.ArchivePanelManager.gameObject.activeSelf);
    }

    [Fact]
    public void ResetRefusesAMismatchAndAnUnknownPhone()
    {
        GamePlayer game = AtNewPassword("5550199");
        game.Do("type NewPasswordInput secret");
        game.Do("type NewPasswrodPanel/Bg/EnterPasswordInput other");
        game.Do("click NewPasswrodPanel/Bg/EnterBtn");
        // The mismatch is caught before the phone is looked up, so 608 comes first. Only once the
        // two entries match does the unknown phone give 605, and the stored password stays b.
        Assert.EndsWith("Text: " + Tools.StrHin(608) + "\n", game.Do("show"));
        game.Do("type NewPasswrodPanel/Bg/EnterPasswordInput secret");
        game.Do("click NewPasswrodPanel/Bg/EnterBtn");
        Assert.EndsWith("Text: " + Tools.StrHin(605) + "\n", game.Do("show"));
        Assert.True(UiManager._Instance.NewPasswrodPanelManager.gameObject.activeSelf);
        Assert.Equal(UiManager._Instance.b, Saved()[0].Passwode);
    }

    [Fact]
    public void StartWithNoSlotPickedSays632AndPickingASlotMarksIt()
    {
        GamePlayer game = StartTests.NewGame();
        game.Do("click EnterBtn");
        // With no slot picked, StarGameBtn only shows 632, and the scene is still Boot at the end.
        game.Do("click StarGameBtn");
        Assert.EndsWith("Text: " + Tools.StrHin(632) + "\n", game.Do("show"));
        game.Do("click ArchiveItem(Clone)#2");
        // str holds the item number as shown: ArchiveItem #2 gives 2. Only the picked item's Image
        // turns red.
        Assert.Equal(2, UiManager._Instance.ArchivePanelManager.ArchivePanelctrl.str);
        Assert.Equal(Color.red, game.Find("ArchiveItem(Clone)#2/Image").GetComponent<Image>().color);
        Assert.Equal(Color.white, game.Find("ArchiveItem(Clone)#1/Image").GetComponent<Image>().color);
        Assert.Equal("Boot", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartOnAnEmptySlotMakesTheArchiveSeedsTheListsSavesAndEntersTheWorld()
    {
        GamePlayer game = StartTests.NewGame();
        game.Do("click EnterBtn");
        game.Do("click ArchiveItem(Clone)#2");
        game.Do("click StarGameBtn");
        // Item #2 maps to AcctonData[1], while AcctonDataId keeps 2, the 1-based number.
        Data slot = Saved()[0].AcctonData[1];
        Archive a = slot.AcctonArchive[0];
        Assert.Equal(1, slot.Type);
        Assert.Equal(2, Saved()[0].AcctonDataId);
        Assert.Equal(new[] { 100, 100, 100, 100, 100, 1, 15 }, new[] { a.Food, a.Ore, a.Wood, a.Gold, a.Crystal, a.LV, a.GridNumber });
        Assert.Equal(new[] { 0.5f, 1.6f, 0.5f }, new[] { a.Music, a.Light, a.Sound });
        Assert.Equal(new[] { 100, 100, 100, 100 }, new[] { a.Hp, a.MaxHp, a.PlayerPower, a.MaxExp });
        Assert.Equal("Main", a.PlayerSence);
        // Each per-slot list is seeded with one entry per row of the matching DataManager table,
        // so the counts must be equal.
        Assert.Equal(DataManager._Instance.weapon.Count, slot.AcctonWeapon.Count);
        Assert.Equal(DataManager._Instance.friend.Count, slot.Frienddata.Count);
        Assert.Equal(DataManager._Instance.mapreb.Count, slot.completed.Count);
        Assert.Equal(DataManager._Instance.mappron.Count, slot.mapPn.Count);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // Assert.Same shows that playerdata is the slot object itself, not a copy, so changes made
        // through it reach Curret.
        Assert.Same(DataManager._Instance.Curret.AcctonData[1], UiManager._Instance.playerdata);
    }

    [Fact]
    public void StartOnAUsedSlotRunsTheSaveUpgradesSavesAndEntersTheWorld()
    {
        GamePlayer game = StartTests.NewGame();
        game.Do("click EnterBtn");
        game.Do("click ArchiveItem(Clone)#1");
        game.Do("click StarGameBtn");
        // an older save: a map resource it does not know yet, too much EP, a guide step past its level cap
        Data slot = UiManager._Instance.playerdata;
        // Edits go through the live playerdata and are written with UpdateAccount, so the restart
        // below reads them from the file.
        slot.mapPn.Clear();
        slot.AcctonArchive[0].PlayerPower = 999;
        slot.AcctonArchive[0].GuideId = 70;
        Tools.UpdateAccount(DataManager._Instance.Curret);

        // Now slot #1 is a used slot, so this StarGameBtn takes the upgrade path. For example, 999
        // comes back as 100, GuideId 70 as 61, and the emptied mapPn regains one entry per mappron
        // row. All of this is read from the saved file.
        game = GamePlayer.Start(Application.persistentDataPath);
        game.Do("click EnterBtn");
        game.Do("click ArchiveItem(Clone)#1");
        game.Do("click StarGameBtn");
        Archive a = Saved()[0].AcctonData[0].AcctonArchive[0];
        Assert.Equal(DataManager._Instance.mappron.Count, Saved()[0].AcctonData[0].mapPn.Count);
        Assert.Equal(100, a.PlayerPower);
        Assert.Equal(61, a.GuideId);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.NotNull(UiManager._Instance.player);
    }
}
