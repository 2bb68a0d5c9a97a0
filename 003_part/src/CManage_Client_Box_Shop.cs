/*
 * Shop box: SData_Client.shopDatasStr is split once into entries of the form
 * type_name_currency:amount. A list refresh writes each entry into a row under the GoodsSingle
 * transform. The selected row decides the text and enabled state of the buy button. Buying
 * subtracts the price from catGold, adds the cat and redraws the buy button. shopDataStrs is
 * filled on Init, so every other branch depends on that call coming first.
 */
using FDAsset;
using UnityEngine;

public class CManage_Client_Box_Shop : AManage_Box
{
    public enum ELayoutName
    {
        GoodsListRefresh,
        GoodsSingleRefresh,
    }

    public enum ESingleName
    {
        GoodsSingle,
    }

    public enum EButtonName
    {
        BackButton,
        BuyButton,
    }

    private string[] shopDataStrs;

    public override int GetEBoxInt()
    {
        return (int)MiveVik_Client.EBox.CManage_Client_Box_Shop;
    }

    public override void ToRefreshLayout(int theNum)
    {
        // The shop string is read once, when the box loads.
        if (theNum == (int)EXRefreshName.Init)
        {
            // Entries are separated by '|'; a first entry of "-1" marks an empty shop and is
            // tested in both refresh branches.
            shopDataStrs = SData_Client.shopDatasStr.Split('|');
        }
        if (theNum == (int)EXRefreshName.Refresh)
        {
            ToRefreshLayout((int)ELayoutName.GoodsListRefresh);
            ToRefreshLayout((int)ELayoutName.GoodsSingleRefresh);
        }
        else if (theNum == (int)ELayoutName.GoodsListRefresh)
        {
            // The row count comes from the transform's children, not from the entry count; rows
            // past the last entry are blanked.
            int childCount = singleC.singleTras[(int)ESingleName.GoodsSingle].childCount;
            for (int i = 0; i <= childCount - 1; i++)
            {
                if (i <= shopDataStrs.Length - 1 && shopDataStrs[0] != "-1")
                {
                    string[] theStrs = shopDataStrs[i].Split('_');
                    // Only Cat entries write text, so a row holding another type keeps whatever
                    // text it had. For example, "Cat_A_CatGold:50" shows "A(CatGold:50)".
                    if (theStrs[0] == "Cat")
                    {
                        singleC.SetTextContent((int)ESingleName.GoodsSingle, i, theStrs[1] + "(" + theStrs[2] + ")");
                    }
                }
                else
                {
                    singleC.SetTextContent((int)ESingleName.GoodsSingle, i, string.Empty);
                }
            }
        }
        else if (theNum == (int)ELayoutName.GoodsSingleRefresh)
        {
            int index = singleC.GetCurrentSingle((int)ESingleName.GoodsSingle);
            // Uses the selected row directly as the entry index; a row with no entry has nothing to buy.
            if (index > shopDataStrs.Length - 1 || shopDataStrs[0] == "-1")
            {
                buttonC.SetEnable((int)EButtonName.BuyButton, false);
                return;
            }
            string[] tempStrs = shopDataStrs[index].Split('_');
            // The third part holds the currency and the amount, separated by ':'.
            string[] theitemStrs = tempStrs[2].Split(':');

            bool isCanBuy = true;
            if (isCanBuy)
            {
                if (tempStrs[0] == "Cat")//是猫
                {
                    // A cat already in either the top or the bottom list can't be bought again;
                    // the bottom list also caps purchases at three cats.
                    if (SData_Client.GetUpCatListIndex(tempStrs[1]) != -1)//已有这只猫
                    {
                        buttonC.SetTextContent((int)EButtonName.BuyButton, SManage_Box.SwitchTargetLanguage("Already Existed"));
                        isCanBuy = false;
                    }
                    else if (SData_Client.GetDownCatListIndex(tempStrs[1]) != -1)//已有这只猫
                    {
                        buttonC.SetTextContent((int)EButtonName.BuyButton,  SManage_Box.SwitchTargetLanguage("Already Existed"));
                        isCanBuy = false;
                    }
                    else if (SData_Client.listDownTCat.Count >= 3)//待机猫队列满了
                    {
                        buttonC.SetTextContent((int)EButtonName.BuyButton,  SManage_Box.SwitchTargetLanguage("Standby Max"));
                        isCanBuy = false;
                    }
                }
            }
            if (isCanBuy)
            {
                if (theitemStrs[0] == "CatGold")
                {
                    // This tests catGold < price. For example, with a price of 50, a catGold of 49
                    // gives 49 <= 49 and blocks the purchase, while 50 allows it.
                    if (SData_Client.catGold <= int.Parse(theitemStrs[1]) - 1)
                    {
                        buttonC.SetTextContent((int)EButtonName.BuyButton, SManage_Box.SwitchTargetLanguage("NotEnough CatGold"));
                        isCanBuy = false;
                    }
                }
            }
            if (isCanBuy)
            {
                buttonC.SetTextContent((int)EButtonName.BuyButton,  SManage_Box.SwitchTargetLanguage("Buy"));
            }

            // Each failed check has already set its own label, so only the enabled state is left
            // to set here.
            buttonC.SetEnable((int)EButtonName.BuyButton, isCanBuy);
        }
    }

    protected override void ToButtonDown(int theIndex)
    {
        if (theIndex == (int)EButtonName.BackButton)
        {
            CloseBox();
        }
        else if (theIndex == (int)EButtonName.BuyButton)
        {
            // No condition is checked again here; the buy step relies on GoodsSingleRefresh having
            // disabled the button. Gold is taken first, then the cat is added, and the button is
            // redrawn to recheck ownership and gold.
            int index = singleC.GetCurrentSingle((int)ESingleName.GoodsSingle);
            string[] tempStrs = shopDataStrs[index].Split('_');
            string[] theitemStrs = tempStrs[2].Split(':');

            if (theitemStrs[0] == "CatGold")
            {
                SData_Client.catGold -= int.Parse(theitemStrs[1]);
            }
            if (tempStrs[0] == "Cat")
            {
                SData_Client.AddCat(tempStrs[1]);
                ToRefreshLayout((int)ELayoutName.GoodsSingleRefresh);
            }
        }
    }

    protected override void ToSingleButtonDown(int theIndex, int theCurrentSingle)
    {
        if (theIndex == (int)ESingleName.GoodsSingle)
        {
            // Picking a row only redraws the buy button for the new selection.
            ToRefreshLayout((int)ELayoutName.GoodsSingleRefresh);
        }
    }
}
