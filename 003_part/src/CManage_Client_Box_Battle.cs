/*
 * Drives the battle screen. On each update it advances the battle round, and on refresh it redraws
 * the room info, the dog rows and the cat buttons from the static battle and data state. The
 * layout numbers share one ToRefreshLayout entry point with the base class's Init, Update and
 * Refresh numbers, and Refresh calls the four layout branches in turn. Each slot enum spans an
 * index range, so a unit's list index is added to the range start to reach its bar or button.
 * Pressing Fight resets and opens the fight box, which later ends the current unit's round.
 */
using FDAsset;
using UnityEngine;
using UnityEngine.UI;

public class CManage_Client_Box_Battle : AManage_Box {

    public enum ELayoutName
    {
        BattleInfoRefresh,
        DogListRefresh,
        DogSingleRefresh,
        CatListRefresh,
    }

    /// <summary>
    /// Each bar kind has three consecutive slots: dog HP 0 to 2, cat HP 3 to 5, dog interval 6 to 8
    /// and cat interval 9 to 11. The names ending in E mark the last slot of each range.
    /// </summary>
    public enum ETexBarName
    {
        DogHpTexBar,
        DogHpTexBarE = 2,
        CatHpTexBar = 3,
        CatHpTexBarE = 5,
        DogIntervalTexBar = 6,
        DogIntervalTexBarE = 8,
        CatIntervalTexBar = 9,
        CatIntervalTexBarE = 11
    }

    public enum ETextName
    {
        RoomNameText,
        FurnitureNameText
    }

    public enum ESingleName
    {
        DogSingle
    }

    /// <summary>
    /// CatButton (5) through CatButtonE (7) is three cat slots, and SkillButton (1) through
    /// SkillButtonE (3) is three skill slots.
    /// </summary>
    public enum EButtonName
    {
        FleeButton,
        SkillButton,
        SkillButtonE = 3,
        FightButton,
        CatButton,
        CatButtonE = 7
    }

    public override int GetEBoxInt()
    {
        return (int)MiveVik_Client.EBox.CManage_Client_Box_Battle;
    }

    public override void ToRefreshLayout(int theNum)
    {
        if (theNum == (int)EXRefreshName.Init)
        {
            // Init only sets intervalUpdateTime to 0.5, and each Update pass calls
            // SBattle_Client.RoundUpdate.
            intervalUpdateTime = 0.5f;
        }
        else if (theNum == (int)EXRefreshName.Update)
        {
            SBattle_Client.RoundUpdate();
        }
        else if (theNum == (int)EXRefreshName.Refresh)
        {
            ToRefreshLayout((int)ELayoutName.BattleInfoRefresh);
            ToRefreshLayout((int)ELayoutName.DogListRefresh);
            ToRefreshLayout((int)ELayoutName.DogSingleRefresh);
            ToRefreshLayout((int)ELayoutName.CatListRefresh);
        }
        else if (theNum == (int)ELayoutName.BattleInfoRefresh)
        {            
            // When the current room is not in the fight room list, nothing is written, so both
            // texts keep their previous values.
            int theListIndex = SData_Client.GetFightRoomListIndex(SData_Client.currentRoomName);
            if (theListIndex != -1)
            {
                SData_Client.TRoom tempT = SData_Client.listFightTRoom[theListIndex];

                textC.SetTextContent((int)ETextName.RoomNameText, SData_Client.currentRoomName);
                // Furniture names are a comma list and currentFurnitureListIndex picks one. For
                // example, "Furniture1,Furniture2,Furniture3" with index 1 shows Furniture2.
                textC.SetTextContent((int)ETextName.FurnitureNameText, tempT.furnitureNamesStr.Split(',')[SData_Client.currentFurnitureListIndex]);
            }
        }
        else if (theNum == (int)ELayoutName.DogListRefresh)
        {
            Transform trans = singleC.singleTras[(int)ESingleName.DogSingle];
            // There is one row per child of the dog template, and rows past the last dog unit are
            // blanked and hidden.
            int layoutCount = trans.childCount;

            for (int i = 0; i <= layoutCount - 1; i++)
            {
                if (i <= SBattle_Client_Unit.listDogUnitC.Count - 1)
                {
                    singleC.SetTextContent((int)ESingleName.DogSingle, i, SBattle_Client_Unit.listDogUnitC[i].unitName);
                    singleC.SetActive((int)ESingleName.DogSingle, i, (int)EXActiveName.Active);

                    // Multiplying by 1f forces float division. An hp of 5 out of maxHp 10 gives
                    // 0.5, where integer division would give 0.
                    texBarC.SetTexBarPercent((int)ETexBarName.DogHpTexBar + i,
                        SBattle_Client_Unit.listDogUnitC[i].hp / (SBattle_Client_Unit.listDogUnitC[i].maxHp * 1f));
                    texBarC.SetActive((int)ETexBarName.DogHpTexBar + i, (int)EXActiveName.Active);
                    // The bar fills as the attack round approaches. With beforeAttackRound 10,
                    // roundCount 4 and roundIntervalInt 8, it shows 1 - 6/8 = 0.25.
                    texBarC.SetTexBarPercent((int)ETexBarName.DogIntervalTexBar + i,
                        1 - (SBattle_Client_Unit.listDogUnitC[i].beforeAttackRound - SBattle_Client.roundCount)
                        / (SBattle_Client_Unit.listDogUnitC[i].roundIntervalInt * 1f));
                    texBarC.SetActive((int)ETexBarName.DogIntervalTexBar + i, (int)EXActiveName.Active);
                }
                else
                {
                    singleC.SetTextContent((int)ESingleName.DogSingle, i, string.Empty);
                    singleC.SetActive((int)ESingleName.DogSingle, i, (int)EXActiveName.InActive);

                    texBarC.SetTexBarPercent((int)ETexBarName.DogHpTexBar + i, 0);
                    texBarC.SetActive((int)ETexBarName.DogHpTexBar + i, (int)EXActiveName.InActive);
                    texBarC.SetTexBarPercent((int)ETexBarName.DogIntervalTexBar + i, 0);
                    texBarC.SetActive((int)ETexBarName.DogIntervalTexBar + i, (int)EXActiveName.InActive);
                }
            }
        }
        else if (theNum == (int)ELayoutName.DogSingleRefresh)
        {
        }
        else if (theNum == (int)ELayoutName.CatListRefresh)
        {
            // Cat slots are buttons 5 to 7. Subtracting CatButton turns them into list indexes 0
            // to 2, which also serve as offsets from the start of each cat bar range.
            for (int i = (int)EButtonName.CatButton; i <= (int)EButtonName.CatButtonE; i++)
            {
                int listIndex = i - (int)EButtonName.CatButton;
                if (listIndex <= SBattle_Client_Unit.listCatUnitC.Count - 1)
                {
                    buttonC.SetTextContent(i, SBattle_Client_Unit.listCatUnitC[listIndex].unitName);
                    buttonC.SetActive(i, (int)EXActiveName.Active);

                    texBarC.SetTexBarPercent((int)ETexBarName.CatHpTexBar + i - (int)EButtonName.CatButton,
                        SBattle_Client_Unit.listCatUnitC[listIndex].hp / (SBattle_Client_Unit.listCatUnitC[listIndex].maxHp * 1f));
                    texBarC.SetActive((int)ETexBarName.CatHpTexBar + i - (int)EButtonName.CatButton, (int)EXActiveName.Active);
                    texBarC.SetTexBarPercent((int)ETexBarName.CatIntervalTexBar + i - (int)EButtonName.CatButton,
                        1 - (SBattle_Client_Unit.listCatUnitC[listIndex].beforeAttackRound - SBattle_Client.roundCount) 
                        / (SBattle_Client_Unit.listCatUnitC[listIndex].roundIntervalInt * 1f));
                    texBarC.SetActive((int)ETexBarName.CatIntervalTexBar + i - (int)EButtonName.CatButton, (int)EXActiveName.Active);

                    // Only the button of the cat whose unitIndex matches the unit acting this
                    // round stays clickable; the other cat buttons are shown but disabled.
                    if (SBattle_Client_Unit.currentRoundUnitC != null
                        && SBattle_Client_Unit.listCatUnitC[listIndex].unitIndex == SBattle_Client_Unit.currentRoundUnitC.unitIndex)
                    {
                        buttonC.SetEnable(i, true);
                    }
                    else
                    {
                        buttonC.SetEnable(i, false);
                    }
                }
                else
                {
                    buttonC.SetTextContent(i, string.Empty);
                    buttonC.SetActive(i, (int)EXActiveName.InActive);

                    texBarC.SetTexBarPercent((int)ETexBarName.CatHpTexBar + i - (int)EButtonName.CatButton, 0);
                    texBarC.SetActive((int)ETexBarName.CatHpTexBar + i - (int)EButtonName.CatButton, (int)EXActiveName.InActive);
                    texBarC.SetTexBarPercent((int)ETexBarName.CatIntervalTexBar + i - (int)EButtonName.CatButton, 0);
                    texBarC.SetActive((int)ETexBarName.CatIntervalTexBar + i - (int)EButtonName.CatButton, (int)EXActiveName.InActive);
                }
            }

            // The skill buttons and the Fight button are enabled only while a cat-camp unit holds
            // the current round. The skill labels are cleared either way.
            for (int i = (int)EButtonName.SkillButton; i <= (int)EButtonName.SkillButtonE; i++)
            {
                if (SBattle_Client_Unit.currentRoundUnitC != null
                    && SBattle_Client_Unit.currentRoundUnitC.eCamp
                    == SBattle_Client_Unit.ECamp.Cat)
                {
                    buttonC.SetEnable(i, true);
                    buttonC.SetTextContent(i, string.Empty);

                    buttonC.SetEnable((int)EButtonName.FightButton, true);
                }
                else
                {
                    buttonC.SetEnable(i, false);
                    buttonC.SetTextContent(i, string.Empty);

                    buttonC.SetEnable((int)EButtonName.FightButton, false);
                }
            }
        }
    }

    protected override void ToButtonDown(int theIndex)
    {
        // Fleeing leaves the battle by loading the house scene.
        if (theIndex == (int)EButtonName.FleeButton)
        {
            SManage_Scene.SwitchScene((int)MiveVik_Client.EScene.Client_House);
        }
        else if (theIndex == (int)EButtonName.FightButton)
        {
            CBattle_Client_Unit curUnitC = SBattle_Client_Unit.currentRoundUnitC;
            // This needs a unit acting this round. The currentEBox check keeps a second press from
            // reinitialising a fight box that is already current.
            if (curUnitC != null && MiveVik_Client.currentEBox != MiveVik_Client.EBox.CManage_Client_Box_Fight)
            {
                AManage_Box boxC = SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_Fight);

                // Refreshing before opening gives the fight box ten bounces, zero power and a new
                // row of cubes each time it is shown.
                boxC.ToRefreshLayout((int)CManage_Client_Box_Fight.ELayoutName.InitBallRefresh);
                boxC.OpenBox();
            }
        }
    }

    protected override void ToSingleButtonDown(int theIndex, int theCurrentSingle)
    {
        if (theIndex == (int)ESingleName.DogSingle)
        {
            ToRefreshLayout((int)ELayoutName.DogSingleRefresh);
        }
    }
}
