/*
 * Holds the children of one container as indexed text slots and reads or writes their UI Text. The
 * two-argument setter and the getter use the slot's own Text, while the three-argument setter
 * writes the Text of the slot's first child and can pass the string through
 * SManage_Box.SwitchTargetLanguage first. Text written through that overload is therefore not what
 * GetTextContent returns.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CManage_Text
{
    public Transform[] textTras;
    public CManage_Text(AManage_Box theBoxC, Transform theTra)
    {
        // Positions are adapted on the container before the slots are collected, as in the slider
        // wrapper.
        SManage_Box.ToAdapt(theTra);
        textTras = new Transform[theTra.childCount];
        int textTraIndex = 0;
        foreach (Transform textTra in theTra)
        {
            textTras[textTraIndex] = textTra;
            textTraIndex++;
        }
    }
    /// <summary>
    /// 返回激活
    /// </summary>
    /// <returns></returns>
    public bool GetActive(int theIndex)
    {
        bool result = false;
        result = textTras[theIndex].gameObject.activeInHierarchy;
        return result;
    }
    /// <summary>
    /// 设置激活
    /// </summary>
    /// <param name="theBool"></param>
    public void SetActive(int theIndex, int theState)
    {
        GameObject textTraObj = textTras[theIndex].gameObject;
        bool nowSetActiveBool = false;
        // 0 toggles, 1 ensures active, -1 ensures inactive, and any other value falls through to
        // deactivation.
        if (theState == 0)
        {
            if (!textTraObj.activeInHierarchy)
                nowSetActiveBool = true;
            else nowSetActiveBool = false;
        }
        else if (theState == 1)
        {
            if (textTraObj.activeInHierarchy)
                return;
            else nowSetActiveBool = true;
        }
        else if (theState == -1)
        {
            if (!textTraObj.activeInHierarchy)
                return;
            else nowSetActiveBool = false;
        }
        textTraObj.SetActive(nowSetActiveBool);
    }
    /// <summary>
    /// 返回UI文本内容
    /// </summary>
    /// <returns></returns>
    public string GetTextContent(int theIndex)
    {
        string result = "";
        result = textTras[theIndex].GetComponent<Text>().text;
        return result;
    }
    /// <summary>
    /// 设置UI文本内容
    /// </summary>
    /// <param name="theStr"></param>
    public void SetTextContent(int theIndex, string theStr)
    {
        Text wantText = textTras[theIndex].GetComponent<Text>();
        wantText.text = theStr;
    }
    /// <summary>
    /// 设置UI文本内容
    /// </summary>
    /// <param name="theStr"></param>
    public void SetTextContent(int theIndex, string theStr, bool theIsSwitchTargetLanguage)
    {
        // The target is child 0, not the slot itself.
        Text subWantText = textTras[theIndex].GetChild(0).GetComponent<Text>();
        if (theIsSwitchTargetLanguage)
            subWantText.text = SManage_Box.SwitchTargetLanguage(theStr);
        else subWantText.text = theStr;
    }
}
