/*
 * End-to-end tests that run scripted player commands (click, wait, press, drag, release, screen)
 * through Host.Run on a fresh data dir and check the text screens that come back. The script
 * constants chain into each other: ToBattle starts with ToHouse, and FightOnce assumes the battle
 * box is already open. Some tests write prefs between runs or call a box directly to reach cases a
 * script cannot.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The game's jobs, played through the host example as a player would. Item numbers are those of
/// the listing: the house box has 1 to 17 (Shop, the 15 grid cells, DeleteSave), the room box
/// 18 to 24 (Back, Cat, five furniture), the team box after it 25 to 32 (Back, three team slots,
/// four standby slots); in a battle, the battle box has 1 to 7 (Dog, Flee, three skills, Fight,
/// Cat1) and the fight box's Cat button is 12.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Item 1 is the main menu's start button. The short wait lets the house load.
    /// </summary>
    public const string ToHouse = "click 1\nwait 0.1";
    /// <summary>
    /// The script opens Room1 (3) and then the team box (19). Item 29, a standby slot, moves Cat1
    /// into the team; 25 goes Back, and Furniture1 (20) starts the battle.
    /// </summary>
    public const string ToBattle = ToHouse + "\nclick 3\nclick 19\nclick 29\nclick 25\nclick 20\nwait 0.2";
    /// <summary>Waits for the cat's turn, opens the fight box and fires a ball a little to the right.</summary>
    public const string FightOnce = "wait 4\nclick 6\npress 12\ndrag 5 30\nrelease\nwait 10";

    public static string[] Play(string theDataDir, params string[] theScripts)
    {
        // The scripts are joined with newlines and split again, so one argument can hold several
        // commands.
        return Host.Screens(Host.Run(theDataDir, string.Join("\n", theScripts).Split('\n')));
    }

    [Fact]
    public void StartShowsTheMainMenu()
    {
        string[] screens = Play(Host.NewDataDir(), "screen");
        Assert.Equal("== CManage_Client_Box_MainMenu\n#1 开始", screens[0]);
    }

    [Fact]
    public void MainMenuStartLoadsTheHouseOfANewGame()
    {
        string screen = Play(Host.NewDataDir(), ToHouse, "screen")[0];
        // A new game opens the house with 10 gold.
        Assert.StartsWith("== CManage_Client_Box_House\nCatGold: 10\n#1 Shop\n", screen);
        Assert.DoesNotContain("MainMenu", screen);
    }

    [Fact]
    public void HouseEnablesOpenAndFightableRoomsAndOpensTheirBoxes()
    {
        string[] screens = Play(Host.NewDataDir(), ToHouse, "screen", "click 4", "click 8", "screen", "click 2", "screen", "click 18", "click 3", "screen", "click 18", "click 17", "screen");
        string[] enabled = screens[0].Split('\n').Where(line => line.StartsWith("#") && !line.EndsWith("(disabled)")).ToArray();
        // Only Shop, DeleteSave and Room0, Room1, Room2 and Room6 are enabled in a new game.
        Assert.Equal(new[] { "#1 Shop", "#2 Room0", "#3 Room1", "#4 Room2", "#8 Room6", "#17 DeleteSave" }, enabled);
        // Clicking Room2 and Room6 leaves the screen unchanged. Room0 (2) opens the cat box
        // instead of a room box, and Room1 (3) opens the room box.
        Assert.Equal(screens[0], screens[1]);
        Assert.Contains("== CManage_Client_Box_Cat", screens[2]);
        Assert.DoesNotContain("== CManage_Client_Box_Room", screens[2]);
        Assert.Contains("== CManage_Client_Box_Room\n#18 Back\n#19 Cat\n#20 Furniture1\n", screens[3]);
        Assert.Contains("#17 DeleteSave (chosen)", screens[4]);
    }

    [Fact]
    public void ShopTellsWhyACatCannotBeBoughtAndBuysWhenItCan()
    {
        string dir = Host.NewDataDir();
        string[] screens = Play(dir, ToHouse, "click 1", "screen", "click 21", "screen", "click 18", "screen");
        // Cat1 is already owned, so Buy reads "Already Existed". The rows list each cat's price.
        Assert.Contains("== CManage_Client_Box_Shop\n#18 Back\n#19 Already Existed (disabled)\n#20 Cat1(CatGold:0) (chosen)\n#21 Cat2(CatGold:20)\n#22 Cat3(CatGold:100)\n#23 Cat4(CatGold:200)\n#24 Cat5(CatGold:300)\n#25 Cat6(CatGold:500)", screens[0]);
        // Cat2 costs 20 against 10 gold, so Buy reads "NotEnough CatGold".
        Assert.Contains("#19 NotEnough CatGold (disabled)\n#20 Cat1(CatGold:0)\n#21 Cat2(CatGold:20) (chosen)", screens[1]);
        Assert.DoesNotContain("CManage_Client_Box_Shop", screens[2]);

        // With 20 gold in the save, Cat2 can be bought: the gold is taken and Cat2 stands by.
        UnityEngine.Application.persistentDataPath = dir;
        UnityEngine.PlayerPrefs.SetString("catGold", "20");
        screens = Play(dir, ToHouse, "click 1", "click 21", "screen", "click 19", "screen", "click 18", "click 2", "screen");
        Assert.Contains("CatGold: 20", screens[0]);
        Assert.Contains("#19 Buy\n", screens[0]);
        Assert.Contains("CatGold: 0", screens[1]);
        Assert.Contains("#19 Already Existed (disabled)", screens[1]);
        // The bought Cat2 stands by next to Cat1 in the team box.
        Assert.Contains("#19 \n#20 \n#21 \n#22 Cat1\n#23 Cat2\n", screens[2]);

        // With three cats on standby, the next one waits for room.
        UnityEngine.PlayerPrefs.SetString("listDownTCat", "Cat1_10_2_2_7|Cat2_20_2_2_7|Cat4_50_3_2_5");
        screens = Play(dir, ToHouse, "click 1", "click 22", "screen");
        Assert.Contains("#19 Standby Max (disabled)\n", screens[0]);

        // A row past the shop's entries has nothing to buy.
        AManage_Box shop = BattleTests.Box(MiveVik_Client.EBox.CManage_Client_Box_Shop);
        Host.FreshPrefs();
        RuleTests.InitShipped();
        string shipped = SData_Client.shopDatasStr;
        // The shop is given a single entry, and the -5 refresh rebuilds its rows from it. Pressing
        // the fourth row, past that entry, disables Buy. The shipped data is restored afterwards.
        SData_Client.shopDatasStr = "Cat_Cat6_CatGold:0";
        shop.ToRefreshLayout(-5);
        shop.OpenBox();
        Assert.True(shop.buttonC.GetEnable((int)CManage_Client_Box_Shop.EButtonName.BuyButton));
        UnityEngine.Player.Press(shop.singleC.singleTras[0].GetChild(3).gameObject);
        UnityEngine.Player.Release();
        Assert.False(shop.buttonC.GetEnable((int)CManage_Client_Box_Shop.EButtonName.BuyButton));
        SData_Client.shopDatasStr = shipped;
        shop.ToRefreshLayout(-5);
        shop.CloseBox();
    }

    [Fact]
    public void TeamBoxMovesACatBetweenStandbyAndTeam()
    {
        string[] screens = Play(Host.NewDataDir(), ToHouse, "click 2", "screen", "click 22", "screen", "click 19", "screen", "click 18", "screen");
        // Opened straight from the house, the cat box numbers from 18. Cat1 waits on standby at
        // 22.
        Assert.Contains("== CManage_Client_Box_Cat\n#18 Back\n#19 \n#20 \n#21 \n#22 Cat1\n#23 \n#24 \n#25  (disabled)", screens[0]);
        Assert.Contains("#19 Cat1\n#20 \n#21 \n#22 \n", screens[1]);
        Assert.Contains("#19 \n#20 \n#21 \n#22 Cat1\n", screens[2]);
        Assert.DoesNotContain("CManage_Client_Box_Cat", screens[3]);
    }

    [Fact]
    public void RoomNeedsATeamCatThenStartsTheBattle()
    {
        string[] screens = Play(Host.NewDataDir(), ToHouse, "click 3", "screen", "click 21", "click 20", "screen", "click 25", "screen",
            "click 19", "click 29", "click 25", "click 20", "wait 0.2", "screen");
        // Only Furniture1 is enabled, and clicking the disabled Furniture2 does nothing.
        Assert.Contains("#20 Furniture1\n#21 Furniture2 (disabled)\n#22 Furniture3 (disabled)\n#23  (disabled)\n#24  (disabled)", screens[0]);
        Assert.StartsWith("click 21: Furniture2 is disabled, nothing happens\n", screens[1]);
        // With no cat in the team, Furniture1 opens the info box instead of a battle, and Cancel
        // (25) closes it.
        Assert.Contains("== CManage_Client_Box_Info\nInfo: 没有一只猫勇敢地走出来！出来！来！\n#25 Cancel", screens[1]);
        Assert.DoesNotContain("Info", screens[2]);
        Assert.StartsWith("== CManage_Client_Box_Battle\nRoomName: Room1\nFurnitureName: Furniture1\n#1 Dog1 (chosen)\n", screens[3]);
    }

    [Fact]
    public void DialogsShowTheirTextAndTheirButtonsClose()
    {
        AManage_Box mainMenu = BattleTests.Box(MiveVik_Client.EBox.CManage_Client_Box_MainMenu);
        mainMenu.OpenBox();
        AManage_Box ask = BattleTests.Box(MiveVik_Client.EBox.CManage_Client_Box_Ask);
        // Both Cancel and Confirm close the ask box and hand the current box back to the main
        // menu.
        foreach (int button in new[] { (int)CManage_Client_Box_Ask.EButtonName.CancelButton, (int)CManage_Client_Box_Ask.EButtonName.ConfirmButton })
        {
            ask.textC.SetTextContent((int)CManage_Client_Box_Ask.ETextName.AskContentText, "Sure?");
            ask.OpenBox();
            Assert.Equal(MiveVik_Client.EBox.CManage_Client_Box_Ask, MiveVik_Client.currentEBox);
            Assert.Equal("Sure?", ask.textC.GetTextContent(0));
            UnityEngine.Player.Press(ask.buttonC.buttonTras[button].gameObject);
            UnityEngine.Player.Release();
            Assert.False(ask.GetActive());
            Assert.Equal(MiveVik_Client.EBox.CManage_Client_Box_MainMenu, MiveVik_Client.currentEBox);
        }
        AManage_Box wait = BattleTests.Box(MiveVik_Client.EBox.CManage_Client_Box_Wait);
        // The wait box shows its data string in its info text when opened.
        wait.dataStr = "Loading";
        wait.OpenBox();
        Assert.Equal("Loading", wait.textC.GetTextContent((int)CManage_Client_Box_Wait.ETextName.InfoText));
        wait.CloseBox();
    }
}
