/*
 * Message box: on a full refresh it shows whatever text its opener put in dataStr, and its only
 * button closes it.
 */
using FDAsset;
using UnityEngine;

public class CManage_Client_Box_Info : AManage_Box
{
    public enum ETextName
    {
        InfoText,
    }

    public enum EButtonName
    {
        CancelButton,
    }

    public override int GetEBoxInt()
    {
        return (int)MiveVik_Client.EBox.CManage_Client_Box_Info;
    }

    public override void ToRefreshLayout(int theNum)
    {
        if (theNum == (int)EXRefreshName.Refresh)
        {
            // The opener sets dataStr before OpenBox; the Room box does this for its no-cat
            // warning.
            textC.SetTextContent((int)ETextName.InfoText, dataStr);
        }
    }

    protected override void ToButtonDown(int theIndex)
    {
        if (theIndex == (int)EButtonName.CancelButton)
        {
            CloseBox();
        }
    }
}
