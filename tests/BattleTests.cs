/*
 * Tests for the cat-versus-dog battle, run two ways. Some play whole scripted sessions through
 * GameTests.Play and read the screen dumps that each "screen" command captures. Others call the
 * battle statics directly after NewBattle resets the prefs, the shipped data and both unit lists.
 * The direct tests share static state (SBattle_Client, SBattle_Client_Unit, SData_Client and the
 * box registry). So each one builds its own battle first, and some put shared state back at the
 * end, such as the battle box's target choice or the cube set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The battle and the fight, played through the host; their rules called directly.</summary>
public class BattleTests
{
    [Fact]
    public void BattleClockGivesTheCatItsTurnAndFleeReturnsToTheHouse()
    {
        // The screens come back in script order: [0] just after entering the battle, [1] after
        // five seconds of battle clock, and [2] after clicking Flee (item 2) and waiting 0.2
        // seconds.
        string[] screens = GameTests.Play(Host.NewDataDir(), GameTests.ToBattle, "screen", "wait 5", "screen", "click 2", "wait 0.2", "screen");
        // At the start both interval bars are at 0%, Dog1 is the chosen target, and every action
        // except Flee is disabled.
        Assert.Equal("== CManage_Client_Box_Battle\nRoomName: Room1\nFurnitureName: Furniture1\n#1 Dog1 (chosen)\nDogHp0 bar 100%\nCatHp0 bar 100%\nDogInterval0 bar 0%\nCatInterval0 bar 0%\n"
            + "#2 Flee\n#3  (disabled)\n#4  (disabled)\n#5  (disabled)\n#6 Fight (disabled)\n#7 Cat1 (disabled)", screens[0]);
        // Five seconds later the dog's bar stands at 70% and the cat's bar is back at 0%. The
        // skills, Fight and Cat1 are now enabled, which shows the cat's turn has come first.
        Assert.EndsWith("DogInterval0 bar 70%\nCatInterval0 bar 0%\n#2 Flee\n#3 \n#4 \n#5 \n#6 Fight\n#7 Cat1", screens[1]);
        // Fleeing lands in the house with the new game's 10 gold unchanged, so fleeing pays
        // nothing. The room box is open over the house.
        Assert.Contains("== CManage_Client_Box_House\nCatGold: 10\n", screens[2]);
        Assert.Contains("== CManage_Client_Box_Room\n", screens[2]);
    }

    [Fact]
    public void FightFiresTheBallOnlyFromAFullAimLineAndTheCatThenHitsTheDog()
    {
        // The script waits for the cat's turn and opens the fight box (item 6). It then drags the
        // Cat button (12) twice: first by 0,10, then by 5,30. Only the second drag is followed by
        // a wait before its screen.
        string[] screens = GameTests.Play(Host.NewDataDir(), GameTests.ToBattle, "wait 5", "click 6", "screen",
            "press 12", "drag 0 10", "release", "screen", "press 12", "drag 5 30", "release", "wait 0.1", "screen", "wait 10", "screen");
        // Each cube line reads "Battle_Cube(Clone): " plus its hp. That prefix is 20 characters
        // long, so Substring(20) leaves just the number.
        string[] cubes = screens[0].Split('\n').Where(line => line.StartsWith("Battle_Cube(Clone): ")).ToArray();
        // A new row holds from one to seven cubes, each with 1 to 3 hp.
        Assert.InRange(cubes.Length, 1, 7);
        Assert.All(cubes, cube => Assert.InRange(int.Parse(cube.Substring(20)), 1, 3));
        Assert.Contains("Power bar 0%\n#8 Prop\n#9 Prop\n#10 \n#11 \n#12 Cat", screens[0]);
        // The short 0,10 drag fires no ball, while the 5,30 drag does.
        Assert.DoesNotContain("Battle_Ball", screens[1]);
        Assert.Contains("Battle_Ball(Clone): ", screens[2]);
        Assert.DoesNotContain("CManage_Client_Box_Fight", screens[3]);
        // The substring skips the 11-character prefix "DogHp0 bar " and the trailing percent sign.
        // A value of at most 80 means the dog has lost at least a fifth of its hp.
        int dogHp = int.Parse(screens[3].Split('\n').First(line => line.StartsWith("DogHp0 bar ")).Substring(11).TrimEnd('%'));
        Assert.InRange(dogHp, 0, 80);
    }

    [Fact]
    public void WinningTheNextFurnitureGivesGoldAndEnablesTheNextPiece()
    {
        // Eight copies of FightOnce are joined into one script string, each ending in a newline,
        // and Play splits them back into commands.
        string[] screens = GameTests.Play(Host.NewDataDir(), GameTests.ToBattle, string.Concat(Enumerable.Repeat(GameTests.FightOnce + "\n", 8)), "screen");
        string house = screens.Last(screen => screen.Contains("== CManage_Client_Box_House"));
        // Gold is 20, the starting 10 plus 10 for the beaten piece. Furniture2 is now enabled
        // while Furniture3 stays disabled.
        Assert.Contains("CatGold: 20\n", house);
        Assert.Contains("== CManage_Client_Box_Room\n#18 Back\n#19 Cat\n#20 Furniture1\n#21 Furniture2\n#22 Furniture3 (disabled)\n", house);
    }

    /// <summary>A box of the game, loaded in this process under the main menu's scene.</summary>
    public static AManage_Box Box(MiveVik_Client.EBox theEBox)
    {
        // The game is started before the registry lookup. The box is loaded only on the first call
        // in this process and is reused after that, keyed by the enum's int value.
        Host.StartGame();
        if (SManage_Box.GetBoxC((int)theEBox) == null)
            SManage_Box.LoadManageBox(SManage.uiCanvas.transform.FindChild("CManage_Scene"), new[] { theEBox.ToString() });
        return SManage_Box.GetBoxC((int)theEBox);
    }

    /// <summary>
    /// Builds a battle of Cat1 against the dogs named in the comma-separated list, on fresh prefs
    /// and freshly loaded shipped data.
    /// </summary>
    private static void NewBattle(string theDogs)
    {
        Host.FreshPrefs();
        RuleTests.InitShipped();
        SBattle_Client.ToInit();
        SBattle_Client_Unit.InitCatUnitData(new[] { (SData_Client.TCat)SData_Client.hashCatNameAndTCat["Cat1"] });
        SBattle_Client_Unit.InitDogUnitData(theDogs);
    }

    [Fact]
    public void DamageIsAttackLessHalfTheDefenceAtLeastOneAndPowerAddsForOneHit()
    {
        // The battle box is loaded because ChooseAttack reads its single group to find the target.
        // The test changes that target further down.
        Box(MiveVik_Client.EBox.CManage_Client_Box_Battle);
        NewBattle("Dog1,Dog2");
        CBattle_Client_Unit cat = SBattle_Client_Unit.listCatUnitC[0];
        CBattle_Client_Unit dog = SBattle_Client_Unit.listDogUnitC[1];
        // Dog2 starts at 20 hp and loses 2 to the cat.
        SBattle_Client_Unit.AttackUnit(cat, dog);
        Assert.Equal(20 - 2, dog.hp);
        // The dog's blow is held to the floor of one damage, so the cat goes from 10 to 9.
        SBattle_Client_Unit.AttackUnit(dog, cat);
        Assert.Equal(10 - 1, cat.hp);
        SBattle_Client_Unit.AttackUnit(SBattle_Client_Unit.listDogUnitC[0], cat);
        Assert.Equal(9 - 1, cat.hp);
        // Skill 3 hits the chosen Dog1 for 5, taking it from 10 to 5. The cat's atk reads 2 again
        // afterwards, so the power bonus lasts for that one hit only.
        cat.ChooseAttack(3);
        Assert.Equal(10 - 5, SBattle_Client_Unit.listDogUnitC[0].hp);
        Assert.Equal(2, cat.atk);
        // Choosing dog 1 in the battle box makes ChooseAttack(0) hit Dog2 for the plain 2, taking
        // it from 18 to 16.
        SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_Battle).singleC.SetCurrentSingle(0, 1);
        cat.ChooseAttack(0);
        Assert.Equal(18 - 2, dog.hp);
        // The choice is set back to 0 because the battle box is shared with the other tests.
        SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_Battle).singleC.SetCurrentSingle(0, 0);
    }

    [Fact]
    public void TurnsGoToTheFirstDueUnitCatsBeforeDogsAndTheClockStopsMeanwhile()
    {
        NewBattle("Dog1");
        CBattle_Client_Unit cat = SBattle_Client_Unit.listCatUnitC[0];
        CBattle_Client_Unit dog = SBattle_Client_Unit.listDogUnitC[0];
        // Setting the cat's count to 10 makes it due after ten clock updates. The eleventh update
        // hands it the turn, and by then its count has moved on to 17.
        cat.beforeAttackRound = 10;
        for (int i = 0; i < 11; i++) SBattle_Client.RoundUpdate();
        Assert.Same(cat, SBattle_Client_Unit.currentRoundUnitC);
        Assert.Equal(17, cat.beforeAttackRound);
        SBattle_Client.RoundUpdate();
        // The update count is still 10 after twelve calls. While a unit holds its turn,
        // RoundUpdate does not advance the clock.
        Assert.Equal(10, SBattle_Client.roundCount);
        cat.RoundEnd();
        SBattle_Client.RoundUpdate();
        Assert.Same(dog, SBattle_Client_Unit.currentRoundUnitC);
        // The dog's turn hits the cat for 1 (10 to 9) and clears the current unit, and the battle
        // keeps running.
        dog.ToUpdate();
        Assert.Equal(9, cat.hp);
        Assert.Null(SBattle_Client_Unit.currentRoundUnitC);
        Assert.True(SBattle_Client.isRun);
    }

    [Fact]
    public void EachBeatenPieceGivesTenAndTheLastFiftyAndOpensTheRoom()
    {
        // Unlocking pieces of Room1: the first two unlocks each add 10, so the starting 10 becomes
        // 30.
        Host.FreshPrefs();
        RuleTests.InitShipped();
        SData_Client.UnlockFightRoomFurniture("Room1");
        SData_Client.UnlockFightRoomFurniture("Room1");
        Assert.Equal(30, SData_Client.catGold);
        Assert.DoesNotContain(SData_Client.listOpenTRoom, room => room.roomName == "Room1");
        // The third unlock beats the last piece. It adds 50 (30 to 80) and puts Room1 among the
        // open rooms.
        SData_Client.UnlockFightRoomFurniture("Room1");
        Assert.Equal(80, SData_Client.catGold);
        Assert.Contains(SData_Client.listOpenTRoom, room => room.roomName == "Room1");
        Assert.Equal(new[] { "Room1", "Room12" }, SData_Client.listFightTRoom.Select(room => room.roomName));
        // A fourth unlock past the last piece adds nothing, and the count stays at 3.
        SData_Client.UnlockFightRoomFurniture("Room1");
        Assert.Equal(80, SData_Client.catGold);
        Assert.Equal(3, SData_Client.listFightTRoom[0].currentFurnitureCount);
    }

    [Fact]
    public void LosingEveryCatEndsInTheHouseAndOnlyTheNextPieceCounts()
    {
        Host.StartGame();
        NewBattle("Dog1");
        SData_Client.currentRoomName = "Room1";
        // One piece is already beaten, so gold is 20 and the room's count is 1. Index 0 therefore
        // points at a piece that is already won.
        SData_Client.UnlockFightRoomFurniture("Room1");
        SData_Client.currentFurnitureListIndex = 0;
        CBattle_Client_Unit cat = SBattle_Client_Unit.listCatUnitC[0];
        CBattle_Client_Unit dog = SBattle_Client_Unit.listDogUnitC[0];
        // Ten dog blows of at least 1 each bring the cat's 10 hp to zero. The three steps that
        // follow let the scene switch to the house.
        for (int i = 0; i < 10; i++) SBattle_Client_Unit.AttackUnit(dog, cat);
        for (int step = 0; step < 3; step++) Player.Step();
        Assert.Equal((int)MiveVik_Client.EScene.Client_House, Application.loadedLevel);
        // Losing leaves the gold at 20.
        Assert.Equal(20, SData_Client.catGold);

        // A second battle over piece 0 reuses the same save. Winning it removes Dog1, but because
        // piece 0 is not the next piece, neither the gold nor the count changes.
        SBattle_Client.ToInit();
        SBattle_Client_Unit.InitCatUnitData(new[] { (SData_Client.TCat)SData_Client.hashCatNameAndTCat["Cat1"] });
        SBattle_Client_Unit.InitDogUnitData("Dog1");
        for (int i = 0; i < 5; i++) SBattle_Client_Unit.AttackUnit(SBattle_Client_Unit.listCatUnitC[0], SBattle_Client_Unit.listDogUnitC[0]);
        Assert.Empty(SBattle_Client_Unit.listDogUnitC);
        Assert.Equal(20, SData_Client.catGold);
        Assert.Equal(1, SData_Client.listFightTRoom[0].currentFurnitureCount);
        SData_Client.currentRoomName = "None";
        for (int step = 0; step < 3; step++) Player.Step();
    }

    [Fact]
    public void AimLineTurnsFromStraightUpToTheDrag()
    {
        AManage_Box fight = Box(MiveVik_Client.EBox.CManage_Client_Box_Fight);
        SBattle_Client_Cube.ToInit();
        // The ball layout is refreshed before the box opens, so the Cat button and the aim line
        // are in place for the press.
        fight.ToRefreshLayout((int)CManage_Client_Box_Fight.ELayoutName.InitBallRefresh);
        fight.OpenBox();
        Player.Press(fight.buttonC.buttonTras[(int)CManage_Client_Box_Fight.EButtonName.CatButton].gameObject);
        Player.Drag(0, 30);
        for (int step = 0; step < 3; step++) Player.Step();
        // Straight up: the line keeps only its fixed turn of -60 degrees.
        Assert.Equal(300, SManage.uiCanvas.transform.FindChild("Battle_Line(Clone)").localEulerAngles.z, 0.01);
        // The drag is pulled back down before the release that ends the aim.
        Player.Drag(0, -25);
        Player.Release();
        fight.CloseBox();
        SBattle_Client_Cube.ToDestroy();
    }

    [Fact]
    public void CubeRowsSlideDownAndExpireAfterEightRows()
    {
        Transform fixedTra = Box(MiveVik_Client.EBox.CManage_Client_Box_Fight).fixedTra;
        SBattle_Client_Cube.ToInit();
        SBattle_Client_Cube.CreateRowCube();
        CBattle_Client_Cube[] firstRow = SBattle_Client_Cube.hashCubeIndexAndCubeC.Values.Cast<CBattle_Client_Cube>().ToArray();
        // A new row appears at y 230 under the fight box's fixed part.
        Assert.All(firstRow, cube => Assert.Equal(230, cube.transform.localPosition.y, 0.01));
        Assert.All(firstRow, cube => Assert.Equal(fixedTra, cube.transform.parent));
        // Seven more rows follow. Each one is followed by 100 scene updates so the slide down can
        // finish.
        for (int row = 2; row <= 8; row++)
        {
            SBattle_Client_Cube.CreateRowCube();
            for (int step = 0; step < 100; step++) SManage_Scene.UpdateSceneEvent();
        }
        Assert.All(firstRow, cube => Assert.True(SBattle_Client_Cube.hashCubeIndexAndCubeC.ContainsKey(cube.cubeIndex)));
        // After seven slides of 60 each, the first row sits at 230 - 420 = -190 and is still kept.
        Assert.All(firstRow, cube => Assert.Equal(230 - 7 * 60, cube.transform.localPosition.y, 0.01));
        // The ninth row removes every cube of the first row, so a row lives for eight rows.
        SBattle_Client_Cube.CreateRowCube();
        Assert.All(firstRow, cube => Assert.False(SBattle_Client_Cube.hashCubeIndexAndCubeC.ContainsKey(cube.cubeIndex)));
        // A cube with more than 1 hp is picked so that one point of hurt leaves it alive. Its Text
        // child then shows the new hp.
        CBattle_Client_Cube survivor = SBattle_Client_Cube.hashCubeIndexAndCubeC.Values.Cast<CBattle_Client_Cube>().First(cube => cube.hp > 1);
        survivor.ToHurt(1);
        Assert.Equal(survivor.maxHp - 1, survivor.hp);
        Assert.Equal((survivor.maxHp - 1).ToString(), survivor.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text);
        SBattle_Client_Cube.ToDestroy();
    }
}
