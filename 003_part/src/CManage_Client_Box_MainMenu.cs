/*
 * Main menu box whose single start button switches to the house scene through
 * SManage_Scene.SwitchScene; it defines no refresh handling of its own.
 */
using UnityEngine;

public class CManage_Client_Box_MainMenu : AManage_Box
{
    public enum EButtonName
    {
        StartButton,
    }

    public override int GetEBoxInt()
    {
        return (int)MiveVik_Client.EBox.CManage_Client_Box_MainMenu;
    }

    protected override void ToButtonDown(int theIndex)
    {
        if (theIndex == (int)EButtonName.StartButton)
        {
            SManage_Scene.SwitchScene((int)MiveVik_Client.EScene.Client_House);
        }
    }
}
