/*
 * Cat roster box with two rows of slot buttons: the top row shows the cats in listUpTCat and the
 * bottom row the cats in listDownTCat. Clicking a filled top slot passes its list index to
 * SData_Client.DisboardCat. Clicking a filled bottom slot passes its index to FitOnCat. After
 * either call both rows are redrawn from the lists. The box keeps no state of its own; it reads
 * the SData_Client lists each time it draws.
 */
using FDAsset;
using UnityEngine;

public class CManage_Client_Box_Cat : AManage_Box
{
    public enum ELayoutName
    {
        UpCatListRefresh,
        DownCatListRefresh,
    }

    public enum EButtonName
    {
        BackButton,
        UpCatButton,
        /// <summary>
        /// The values give BackButton 0, top slots 1 to 3 (three cats), and bottom slots 4 to 7
        /// (four cats), because DownCatButton follows UpCatButtonE.
        /// </summary>
        UpCatButtonE = UpCatButton + 2,
        DownCatButton,
        DownCatButtonE = DownCatButton + 3
    }

    public override int GetEBoxInt()
    {
        return (int)MiveVik_Client.EBox.CManage_Client_Box_Cat;
    }

    public override void ToRefreshLayout(int theNum)
    {
        if (theNum == (int)EXRefreshName.Refresh)
        {
            // A full refresh calls this method again with each list's layout id; these ids must
            // differ from EXRefreshName.Refresh, or the call would recurse forever.
            ToRefreshLayout((int)ELayoutName.UpCatListRefresh);
            ToRefreshLayout((int)ELayoutName.DownCatListRefresh);
        }
        else if (theNum == (int)ELayoutName.UpCatListRefresh)
        {
            for (int i = (int)EButtonName.UpCatButton; i <= (int)EButtonName.UpCatButtonE; i++)
            {
                int index = i - (int)EButtonName.UpCatButton;
                // Slot i shows list entry i minus 1. For example, with two top cats, buttons 1 and
                // 2 get names and button 3 is blanked.
                if (index <= SData_Client.listUpTCat.Count - 1)
                {
                    buttonC.SetTextContent(i, SData_Client.listUpTCat[index].catName);
                }
                else
                {
                    buttonC.SetTextContent(i, string.Empty);
                }
            }
        }
        else if (theNum == (int)ELayoutName.DownCatListRefresh)
        {
            for (int i = (int)EButtonName.DownCatButton; i <= (int)EButtonName.DownCatButtonE; i++)
            {
                int index = i - (int)EButtonName.DownCatButton;
                if (index <= SData_Client.listDownTCat.Count - 1)
                {
                    buttonC.SetTextContent(i, SData_Client.listDownTCat[index].catName);
                }
                else
                {
                    buttonC.SetTextContent(i, string.Empty);
                }
            }
            // Button 7 is disabled on every bottom-row redraw, whether or not a fourth cat fills
            // it.
            buttonC.SetEnable((int)EButtonName.DownCatButtonE, false);
        }
    }

    protected override void ToButtonDown(int theIndex)
    {
        if (theIndex == (int)EButtonName.BackButton)
        {
            CloseBox();
        }
        else if (theIndex >= (int)EButtonName.UpCatButton && theIndex <= (int)EButtonName.UpCatButtonE)
        {
            int index = theIndex - (int)EButtonName.UpCatButton;
            // Clicks on blank slots do nothing; after a filled slot changes the lists, both rows
            // are redrawn.
            if (index <= SData_Client.listUpTCat.Count - 1)
            {
                SData_Client.DisboardCat(index);
                ToRefreshLayout((int)ELayoutName.UpCatListRefresh);
                ToRefreshLayout((int)ELayoutName.DownCatListRefresh);
            }
        }
        else if (theIndex >= (int)EButtonName.DownCatButton && theIndex <= (int)EButtonName.DownCatButtonE)
        {
            int index = theIndex - (int)EButtonName.DownCatButton;
            if (index <= SData_Client.listDownTCat.Count - 1)
            {
                SData_Client.FitOnCat(index);
                ToRefreshLayout((int)ELayoutName.UpCatListRefresh);
                ToRefreshLayout((int)ELayoutName.DownCatListRefresh);
            }
        }
    }
}
