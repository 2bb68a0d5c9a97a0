/*
 * Drives fill bars: each child of the container is a bar whose second child is a RectTransform
 * whose width shows a fraction. The constructor adapts each bar's children and records each fill's
 * starting width as the 100% mark. GetTexBarPercent divides the current width by that mark, and
 * SetTexBarPercent multiplies the mark by the fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class CManage_TexBar
{
    public Transform[] texBarTras;
    private float[] startLenghts;
    public CManage_TexBar(AManage_Box theBoxC, Transform theTra)
    {
        texBarTras = new Transform[theTra.childCount];
        startLenghts = new float[theTra.childCount];
        int texBarTraIndex = 0;
        foreach (Transform texBarTra in theTra)
        {
            // Unlike the slider and text wrappers, adaptation runs on each bar's own children
            // rather than on the container.
            SManage_Box.ToAdapt(texBarTra);
            texBarTras[texBarTraIndex] = texBarTra;
            // ToAdapt only moves localPosition, so the width read here is the unadapted one; the
            // fill must be child index 1 of every bar.
            startLenghts[texBarTraIndex] = texBarTra.GetChild(1).GetComponent<RectTransform>().sizeDelta.x;
            texBarTraIndex++;
        }
    }
    /// <summary>
    /// 返回激活
    /// </summary>
    /// <returns></returns>
    public bool GetActive(int theIndex)
    {
        bool result = false;
        result = texBarTras[theIndex].gameObject.activeInHierarchy;
        return result;
    }
    /// <summary>
    /// 设置激活
    /// </summary>
    /// <param name="theBool"></param>
    public void SetActive(int theIndex, int theState)
    {
        GameObject texBarTraObj = texBarTras[theIndex].gameObject;
        bool nowSetActiveBool = false;
        // Same rule as the other wrappers: 0 toggles, 1 ensures active, -1 ensures inactive, and
        // any other value deactivates.
        if (theState == 0)
        {
            if (!texBarTraObj.activeInHierarchy)
                nowSetActiveBool = true;
            else nowSetActiveBool = false;
        }
        else if (theState == 1)
        {
            if (texBarTraObj.activeInHierarchy)
                return;
            else nowSetActiveBool = true;
        }
        else if (theState == -1)
        {
            if (!texBarTraObj.activeInHierarchy)
                return;
            else nowSetActiveBool = false;
        }
        texBarTraObj.SetActive(nowSetActiveBool);
    }
    /// <summary>
    /// 返回变长UI比例
    /// </summary>
    /// <returns></returns>
    public float GetTexBarPercent(int theIndex)
    {
        float result = 0;
        RectTransform subTexBarRTra = texBarTras[theIndex].GetChild(1).GetComponent<RectTransform>();
        result = subTexBarRTra.sizeDelta.x / startLenghts[theIndex];
        return result;
    }
    /// <summary>
    /// 设置变长UI比例
    /// </summary>
    /// <param name="thePercent"></param>
    public void SetTexBarPercent(int theIndex, float thePercent)
    {
        RectTransform subTexBarRTra = texBarTras[theIndex].GetChild(1).GetComponent<RectTransform>();
        Vector2 texBarSizeNum = subTexBarRTra.sizeDelta;
        // Example: start width 200 and 0.35 give 70; 1.2 gives 240, capped to 200. Only the upper
        // end is capped, so a negative fraction yields a negative width.
        texBarSizeNum.x = startLenghts[theIndex] * thePercent;
        if (texBarSizeNum.x >= startLenghts[theIndex])
            texBarSizeNum.x = startLenghts[theIndex];
        subTexBarRTra.sizeDelta = texBarSizeNum;
    }
}
