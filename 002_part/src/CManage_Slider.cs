/*
 * Wraps the children of one container as an indexed set of sliders. The constructor adapts the
 * children's positions, keeps them in sliderTras, gives each an EventTrigger whose Drag entry
 * calls theBoxC.SliderButtonDrag, and renames each child to its array index. The other methods
 * take that index to read or change activation, the Button's enabled flag together with the
 * trigger, and the Slider value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// ToMove控制
/// </summary>
public class CManage_Slider
{
    public Transform[] sliderTras;
    public CManage_Slider(AManage_Box theBoxC, Transform theTra)
    {
        // ToAdapt runs on the container, so it moves the sliders themselves before they are
        // stored.
        SManage_Box.ToAdapt(theTra);
        sliderTras = new Transform[theTra.childCount];
        int sliderTraIndex = 0;
        foreach (Transform sliderTra in theTra)
        {
            sliderTras[sliderTraIndex] = sliderTra;
            EventTrigger theTrigger = sliderTra.gameObject.AddComponent<EventTrigger>();
            // A fresh list replaces any entries the trigger already had, so Drag is its only
            // event.
            theTrigger.delegates = new List<EventTrigger.Entry>();
            EventTrigger.Entry theEntry = new EventTrigger.Entry();
            theEntry.eventID = EventTriggerType.Drag;
            theEntry.callback = new EventTrigger.TriggerEvent();
            theEntry.callback.AddListener(theBoxC.SliderButtonDrag);
            theTrigger.delegates.Add(theEntry);
            // Renaming to "0", "1", ... makes a dragged object's name match its slot in
            // sliderTras.
            sliderTra.name = sliderTraIndex.ToString();
            sliderTraIndex++;
        }
    }
    /// <summary>
    /// 返回激活
    /// </summary>
    /// <returns></returns>
    public bool GetActive(int theIndex)
    {
        bool result = false;
        result = sliderTras[theIndex].gameObject.activeInHierarchy;
        return result;
    }
    /// <summary>
    /// 设置激活
    /// </summary>
    /// <param name="theBool"></param>
    public void SetActive(int theIndex, int theState)
    {
        GameObject sliderTraObj = sliderTras[theIndex].gameObject;
        bool nowSetActiveBool = false;
        // theState 0 toggles, 1 ensures active and -1 ensures inactive; any other value falls
        // through with false and deactivates. Checks use activeInHierarchy, so under an inactive
        // parent state 1 still calls SetActive(true), yet the object stays hidden.
        if (theState == 0)
        {
            if (!sliderTraObj.activeInHierarchy)
                nowSetActiveBool = true;
            else nowSetActiveBool = false;
        }
        else if (theState == 1)
        {
            if (sliderTraObj.activeInHierarchy)
                return;
            else nowSetActiveBool = true;
        }
        else if (theState == -1)
        {
            if (!sliderTraObj.activeInHierarchy)
                return;
            else nowSetActiveBool = false;
        }
        sliderTraObj.SetActive(nowSetActiveBool);
    }
    /// <summary>
    /// 返回能用
    /// </summary>
    /// <returns></returns>
    public bool GetEnable(int theIndex)
    {
        bool result = false;
        // Each slot needs a Button component here and in SetEnable.
        Button theBtn = sliderTras[theIndex].GetComponent<Button>();
        result = theBtn.enabled;
        return result;
    }
    /// <summary>
    /// 设置能用
    /// </summary>
    /// <param name="theBool"></param>
    public void SetEnable(int theIndex, bool theBool)
    {
        // Only the Button's flag is compared, but both it and the EventTrigger added in the
        // constructor are switched, so a disabled slider also stops forwarding drags.
        if (GetEnable(theIndex) == theBool)
            return;
        Button theBtn = sliderTras[theIndex].GetComponent<Button>();
        theBtn.enabled = theBool;
        theBtn.GetComponent<EventTrigger>().enabled = theBool;
    }
    /// <summary>
    /// 返回滑动条的Value数值
    /// </summary>
    /// <returns></returns>
    public float GetSliderValue(int theIndex)
    {
        float result = 0;
        result = sliderTras[theIndex].GetComponent<Slider>().value;
        return result;
    }
    /// <summary>
    /// 设置滑动条的Value数值
    /// </summary>
    /// <param name="theValue"></param>
    public void SetSliderValue(int theIndex, float theValue)
    {
        Slider theSlider = sliderTras[theIndex].GetComponent<Slider>();
        // Slider clamps the value to its own min and max range.
        theSlider.value = theValue;
    }
}
