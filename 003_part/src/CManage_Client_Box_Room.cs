/*
 * Room box for the room named in SData_Client.currentRoomName. Its furniture slots come from that
 * room's entry in listFightTRoom. A furniture click checks that at least one cat is in listUpTCat.
 * It then stores the slot index in currentFurnitureListIndex and switches to the battle scene,
 * whose start code reads both values to pick the furniture. The back button closes the box, and
 * the cat button opens the Cat box.
 */
using FDAsset;
using UnityEngine;

public class CManage_Client_Box_Room : AManage_Box
{
    public enum ELayoutName
    {
        FurnitureListRefresh,
    }

    public enum EButtonName
    {
        BackButton,
        CatButton,
        FurnitureButton,
        /// <summary>
        /// Five furniture slots, buttons 2 to 6, which are indices 0 to 4.
        /// </summary>
        FurnitureButtonE = FurnitureButton + 4
    }

    public override int GetEBoxInt()
    {
        return (int)MiveVik_Client.EBox.CManage_Client_Box_Room;
    }

    public override void ToRefreshLayout(int theNum)
    {
        if (theNum == (int)EXRefreshName.Refresh)
        {
            ToRefreshLayout((int)ELayoutName.FurnitureListRefresh);
        }
        else if (theNum == (int)ELayoutName.FurnitureListRefresh)
        {
            // A result of -1 means the current room is not in the fight list, so every slot is
            // blanked and disabled.
            int FightRoomListIndex = SData_Client.GetFightRoomListIndex(SData_Client.currentRoomName);
            if (FightRoomListIndex != -1)
            {
                SData_Client.TRoom tRoom = SData_Client.listFightTRoom[FightRoomListIndex];
                // furnitureNamesStr is a comma-separated list of names; names beyond the fifth get
                // no slot.
                string[] furnitureNamesStr = tRoom.furnitureNamesStr.Split(',');
                for (int i = (int)EButtonName.FurnitureButton; i <= (int)EButtonName.FurnitureButtonE; i++)
                {
                    int index = i - (int)EButtonName.FurnitureButton;
                    if (index <= furnitureNamesStr.Length - 1)
                    {
                        buttonC.SetTextContent(i, furnitureNamesStr[index]);

                        // Slots up to and including currentFurnitureCount are enabled. For
                        // example, with count 1 and names "a,b,c", slots 0 and 1 are enabled, and
                        // slot 2 shows "c" but is disabled.
                        if (index <= tRoom.currentFurnitureCount)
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
                        buttonC.SetEnable(i, false);
                    }
                }
            }
            else
            {
                for (int i = (int)EButtonName.FurnitureButton; i <= (int)EButtonName.FurnitureButtonE; i++)
                {
                    buttonC.SetTextContent(i, string.Empty);
                    buttonC.SetEnable(i, false);
                }
            }
        }
    }

    protected override void ToButtonDown(int theIndex)
    {
        if (theIndex == (int)EButtonName.BackButton)
        {
            CloseBox();
        }
        else if (theIndex == (int)EButtonName.CatButton)
        {
            SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_Cat).OpenBox();
        }
        else if (theIndex >= (int)EButtonName.FurnitureButton && theIndex <= (int)EButtonName.FurnitureButtonE)
        {
            // A battle needs at least one cat in listUpTCat. Without one, the Info box shows a
            // message and no scene switch happens.
            if (SData_Client.listUpTCat.Count <= 0)
            {
                AManage_Box tempC = SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_Info);
                tempC.dataStr = "没有一只猫勇敢地走出来！出来！来！";
                tempC.OpenBox();
                return;
            }

            int index = theIndex - (int)EButtonName.FurnitureButton;
            // The index is stored before the switch because the battle scene's start code uses it
            // to choose from the comma list.
            SData_Client.currentFurnitureListIndex = index;
            SManage_Scene.SwitchScene((int)MiveVik_Client.EScene.Client_Battle);
        }
    }
}
