/*
 * House scene controller: on awake it loads the house, shop, room, cat and shared dialog boxes,
 * and on start it opens the house box.
 */
using UnityEngine;

public class CManage_Client_Scene_House : AManage_Scene 
{

    protected override void ToAwake()
    {
       SManage_Box.LoadManageBox
            (transform, new string[] {
            "CManage_Client_Box_House",
            "CManage_Client_Box_Shop",
            "CManage_Client_Box_Room",
            "CManage_Client_Box_Cat",
            "CManage_Client_Box_Ask",
            "CManage_Client_Box_Wait",
            "CManage_Client_Box_Info"
            });
    }

    protected override void ToStart()
    {
        SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_House).OpenBox();

        // Any value other than "None" also opens the Room box for that room on top of the house
        // box.
        if (SData_Client.currentRoomName != "None")
        {
            SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_Room).OpenBox();
        }
    }
}
