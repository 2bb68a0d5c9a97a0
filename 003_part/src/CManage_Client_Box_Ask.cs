/*
 * Two-button prompt box: the cancel and the confirm button both only close it, and a full refresh
 * changes nothing on screen.
 */
using FDAsset;
using UnityEngine;

public class CManage_Client_Box_Ask : AManage_Box 
{
    public enum ETextName
    {
        AskContentText,
    }

    public enum EButtonName
    {
        CancelButton,
        ConfirmButton,
    }

    public override int GetEBoxInt()
    {
        // Returns this box's member of MiveVik_Client.EBox as an int.
        return (int)MiveVik_Client.EBox.CManage_Client_Box_Ask;
    }

    public override void ToRefreshLayout(int theNum)
    {
        if (theNum == (int)EXRefreshName.Refresh)
        {
        }
    }

    protected override void ToButtonDown(int theIndex)
    {
        if (theIndex == (int)EButtonName.CancelButton)
        {
            CloseBox();
        }
        else if (theIndex == (int)EButtonName.ConfirmButton)
        {
            // Confirm takes no action besides closing, so it behaves the same as cancel.
            CloseBox();
        }
    }
}
