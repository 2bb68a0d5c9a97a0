/*
 * Main house screen: a grid of room buttons, a shop button, a cat-gold label and a new-game
 * toggle. A full refresh writes catGold to its label and enables each grid slot by looking up
 * rooms named "Room" plus the slot index in listOpenTRoom and listFightTRoom. A room click stores
 * that name in SData_Client.currentRoomName and then opens the Room box. Slot 0 opens the Cat box
 * instead, and the shop button opens the Shop box. The toggle only writes a PlayerPrefs flag.
 */
using FDAsset;
using UnityEngine;

public class CManage_Client_Box_House : AManage_Box
{
    public enum ELayoutName
    {
        RoomListRefresh,
    }

    public enum EButtonName
    {
        ShopButton,
        RoomGridButton,
        /// <summary>
        /// The grid has fifteen slots, buttons 1 to 15, which are indices 0 to 14.
        /// </summary>
        RoomGridButtonE = RoomGridButton + 14
    }

    public enum ETextName
    {
        CatGoldText,
    }

    public enum EMoreName
    {
        DeleteSaveMore,
    }

    public override int GetEBoxInt()
    {
        return (int)MiveVik_Client.EBox.CManage_Client_Box_House;
    }

    public override void ToRefreshLayout(int theNum)
    {
        if (theNum == (int)EXRefreshName.Refresh)
        {
            ToRefreshLayout((int)ELayoutName.RoomListRefresh);

            textC.SetTextContent((int)ETextName.CatGoldText, SData_Client.catGold.ToString());
        }
        else if (theNum == (int)ELayoutName.RoomListRefresh)
        {
            for (int num = (int)EButtonName.RoomGridButton; num <= (int)EButtonName.RoomGridButtonE; num++)
            {
                int index = num - (int)EButtonName.RoomGridButton;

                bool isEnable = false;
                if (isEnable == false)
                {
                    // A slot is enabled when a room named "Room" plus its index is in the open
                    // list or, failing that, in the fight list; for example, index 4 needs a room
                    // named "Room4". Indices 2 and 6 are enabled as soon as a list has any entry,
                    // because their test runs inside the loop.
                    foreach (SData_Client.TRoom tRoom in SData_Client.listOpenTRoom)
                    {
                        if (index == 2 || index == 6)
                        {
                            isEnable = true;
                        }
                        else if (tRoom.roomName == "Room" + index.ToString())
                        {
                            isEnable = true;
                        }
                        if (isEnable)
                        {
                            break;
                        }
                    }
                }
                if (isEnable == false)
                {
                    foreach (SData_Client.TRoom tRoom in SData_Client.listFightTRoom)
                    {
                        if (index == 2 || index == 6)
                        {
                            isEnable = true;
                        }
                        else if (tRoom.roomName == "Room" + index.ToString())
                        {
                            isEnable = true;
                        }
                        if (isEnable)
                        {
                            break;
                        }
                    }
                }

                // With both lists empty, every slot is disabled, including 2 and 6.
                buttonC.SetEnable(num, isEnable);
            }
        }
    }

    protected override void ToButtonDown(int theIndex)
    {
        if (theIndex == (int)EButtonName.ShopButton)
        {
            SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_Shop).OpenBox();
        }
        else if (theIndex >= (int)EButtonName.RoomGridButton && theIndex <= (int)EButtonName.RoomGridButtonE)
        {
            int index = theIndex - (int)EButtonName.RoomGridButton;

            // Indices 2 and 6 do nothing when clicked, even though they can be enabled.
            if (index == 2 || index == 6)
            {
                return;
            }
            else if (index == 0)
            {
                SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_Cat).OpenBox();
            }
            else
            {
                // The Room box redraws its furniture list from currentRoomName, so the name is set
                // before the box opens.
                SData_Client.currentRoomName = "Room" + index.ToString();
                SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_Room).OpenBox();
            }
        }
    }

    protected override void ToMoreButtonDown(int theIndex)
    {
        if (theIndex == (int)EMoreName.DeleteSaveMore)
        {
            // The toggle state is stored as the string "true" or "false" under "isNewGame"; no
            // other saved data is touched here.
            if (moreC.GetChoose(theIndex))
            {
                PlayerPrefs.SetString("isNewGame", "true");
            }
            else
            {
                PlayerPrefs.SetString("isNewGame", "false");
            }
        }
    }
}
