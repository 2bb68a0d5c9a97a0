/*
 * Checks saving two ways: GameTests.Play runs the host several times on one data folder, and the
 * in-process tests read the PlayerPrefs strings SData_Client writes, then reload them through
 * RuleTests.InitShipped.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Save and load: across runs of the host, and the rules of SData_Client's save.</summary>
public class SaveTests
{
    [Fact]
    public void QuitSavesEverythingForTheNextRunAndTheDeleteToggleMakesItNew()
    {
        string dir = Host.NewDataDir();
        // While the toggle is chosen nothing is saved; unchosen again, the quit at the end of input saves it all.
        GameTests.Play(dir, GameTests.ToHouse, "click 17", "click 2", "click 22", "click 18", "click 17");
        string[] screens = GameTests.Play(dir, GameTests.ToHouse, "click 2", "screen", "click 18", "click 17", "quit");
        // Cat1 is listed at #19 in this run and at #22 in the next, so the two starts load
        // different saved placements.
        Assert.Contains("== CManage_Client_Box_Cat\n#18 Back\n#19 Cat1\n#20 \n#21 \n#22 \n", screens[0]);
        screens = GameTests.Play(dir, GameTests.ToHouse, "click 2", "screen");
        Assert.Contains("== CManage_Client_Box_Cat\n#18 Back\n#19 \n#20 \n#21 \n#22 Cat1\n", screens[0]);
    }

    [Fact]
    public void EachKeyHoldsItsListWithMinusOneForEmptyAndNothingIsSavedWhileNew()
    {
        Host.FreshPrefs();
        RuleTests.InitShipped();
        Assert.Equal("false", PlayerPrefs.GetString("isNewGame"));
        // An empty list is stored as -1; a cat is its name and numbers joined by underscores, and
        // a fight room keeps its furniture comma-separated.
        Assert.Equal("-1", PlayerPrefs.GetString("listUpTCat"));
        Assert.Equal("Cat1_10_2_2_7", PlayerPrefs.GetString("listDownTCat"));
        Assert.Equal("Room0_Room1_None_0", PlayerPrefs.GetString("listOpenTRoom"));
        Assert.Equal("Room1_Room12_Furniture1,Furniture2,Furniture3_0", PlayerPrefs.GetString("listFightTRoom"));
        Assert.Equal("10", PlayerPrefs.GetString("catGold"));
        // FitOnCat saves at once: Cat1's string moves from listDownTCat to listUpTCat.
        SData_Client.FitOnCat(0);
        Assert.Equal("Cat1_10_2_2_7", PlayerPrefs.GetString("listUpTCat"));
        Assert.Equal("-1", PlayerPrefs.GetString("listDownTCat"));
        PlayerPrefs.SetString("isNewGame", "true");
        SData_Client.catGold = 50;
        // With isNewGame set to true, ToSave writes nothing, so catGold still reads 10, not 50.
        SData_Client.ToSave("-1");
        Assert.Equal("10", PlayerPrefs.GetString("catGold"));
        Assert.Equal("Cat1_10_2_2_7", PlayerPrefs.GetString("listUpTCat"));
    }

    [Fact]
    public void ASaveLoadsAndABrokenOneStartsANewGame()
    {
        Host.FreshPrefs();
        RuleTests.InitShipped();
        SData_Client.FitOnCat(0);
        SData_Client.catGold = 35;
        RuleTests.InitShipped();
        Assert.Equal(new[] { "Cat1" }, SData_Client.listUpTCat.Select(c => c.catName));
        Assert.Empty(SData_Client.listDownTCat);
        Assert.Equal(35, SData_Client.catGold);
        // One unreadable key makes the whole load fall back to a new game, resetting team,
        // standby, rooms and gold, not just the fight rooms.
        PlayerPrefs.SetString("listFightTRoom", "Room1_broken");
        RuleTests.InitShipped();
        Assert.Empty(SData_Client.listUpTCat);
        Assert.Equal(new[] { "Cat1" }, SData_Client.listDownTCat.Select(c => c.catName));
        Assert.Equal(new[] { "Room0" }, SData_Client.listOpenTRoom.Select(r => r.roomName));
        Assert.Equal(new[] { "Room1" }, SData_Client.listFightTRoom.Select(r => r.roomName));
        Assert.Equal(10, SData_Client.catGold);
    }
}
