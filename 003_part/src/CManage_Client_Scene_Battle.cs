/*
 * Battle scene controller. On awake it loads the battle, fight and shared dialog boxes under its
 * transform. On start it initialises SBattle_Client and builds cat units from listUpTCat and dog
 * units from the chosen furniture's unitNamesStr. It then registers battle teardown for the next
 * scene switch and opens the battle box.
 */
using UnityEngine;

public class CManage_Client_Scene_Battle : AManage_Scene 
{

    protected override void ToAwake()
    {
        SManage_Box.LoadManageBox
            (transform, new string[] {
            "CManage_Client_Box_Battle",
            "CManage_Client_Box_Fight",
            "CManage_Client_Box_Ask",
            "CManage_Client_Box_Wait",
            "CManage_Client_Box_Info"
            });
    }

    protected override void ToStart()
    {
        SBattle_Client.ToInit();
        SBattle_Client_Unit.InitCatUnitData(SData_Client.listUpTCat.ToArray());

        // Resolves the furniture chosen in the Room box. It finds the fight room by
        // currentRoomName, takes the name at currentFurnitureListIndex from its comma list and
        // looks that name up in the furniture hash. Both values must be valid before this scene
        // starts.
        SData_Client.TFurniture tFurniture = (SData_Client.TFurniture)(SData_Client.hashFurnitureNameAndTFurniture[SData_Client.listFightTRoom[SData_Client.GetFightRoomListIndex(SData_Client.currentRoomName)].furnitureNamesStr.Split(',')[SData_Client.currentFurnitureListIndex]]);
        SBattle_Client_Unit.InitDogUnitData(tFurniture.unitNamesStr);

        // Attaches SBattle_Client.ToDestroy to WhenOnceSwitchSceneEvent, tying battle cleanup to
        // leaving this scene.
        SManage_Scene.WhenOnceSwitchSceneEvent += SBattle_Client.ToDestroy;
        SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_Battle).OpenBox(); 
    }
}
