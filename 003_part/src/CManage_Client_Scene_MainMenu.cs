/*
 * Main menu controller: it loads the menu and shared dialog boxes, runs client and data setup on
 * start, and then opens the main menu box.
 */
using UnityEngine;

public class CManage_Client_Scene_MainMenu : AManage_Scene 
{
    protected override void ToAwake()
    {
       SManage_Box.LoadManageBox
            (transform, new string[] {
            "CManage_Client_Box_MainMenu",
            "CManage_Client_Box_Ask",
            "CManage_Client_Box_Wait",
            "CManage_Client_Box_Info"
            });
    }

    protected override void ToStart()
    {
        MiveVik_Client.ToInit();
        // SData_Client.ToInit is given SData_Client's own static data strings; it runs after
        // MiveVik_Client.ToInit has registered the language tags.
        SData_Client.ToInit(
            SData_Client.tCatDatasStr,
            SData_Client.tRoomDatasStr,
            SData_Client.tFurnitureDatasStr,
            SData_Client.tUnitDatasStr);

        SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_MainMenu).OpenBox();
    }
}
