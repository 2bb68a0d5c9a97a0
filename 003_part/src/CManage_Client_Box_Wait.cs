/*
 * Text-only box that shows the caller's dataStr on a full refresh; it has no button handling, so
 * nothing in it closes the box.
 */
using FDAsset;
using UnityEngine;

public class CManage_Client_Box_Wait : AManage_Box
{
    public enum ETextName
    {
        InfoText,
    }

    public override int GetEBoxInt()
    {
        return (int)MiveVik_Client.EBox.CManage_Client_Box_Wait;
    }

    public override void ToRefreshLayout(int theNum)
    {
        if (theNum == (int)EXRefreshName.Refresh)
        {
            textC.SetTextContent((int)ETextName.InfoText, dataStr);
        }
    }
}
