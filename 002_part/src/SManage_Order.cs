/*
 * Queues command strings for a single consumer object. SManage_Order buffers strings in a static
 * list until StartOrderC hands that list to an AManage_Order subclass and hooks its ToAUpdate into
 * the scene update event, which AManage_Scene.FixedUpdate fires each physics step. The consumer
 * then passes one string per step to ToCUpdate. On the next scene switch ToADestroy stops it and
 * clears orderC, so later strings are buffered again.
 */
using System.Collections.Generic;

/// <summary>
/// ToOrder
/// </summary>
public class AManage_Order
{
    public List<string> listMessageStr;
    public bool isRun;
    protected virtual void ToCUpdate(string theMessageStr) { }

    public void ToAUpdate()
    {
        if (!isRun)
            return;
        if (listMessageStr.Count < 1)
            return;
        // Removal comes after the handler returns, so a handler that throws leaves the string at
        // the head; the caught exception in UpdateSceneEvent means it is offered again next step.
        ToCUpdate(listMessageStr[0]);
        listMessageStr.RemoveAt(0);
    }

    public void ToADestroy()
    {
        isRun = false;
        listMessageStr = null;
        SManage_Order.orderC = null;
    }
}

/// <summary>
/// 命令处理
/// </summary>
public class SManage_Order
{
    /// <summary>
    /// 当前执行指针
    /// </summary>
    public static AManage_Order orderC = null;
    /// <summary>
    /// 命令列表
    /// </summary>
    private static List<string> listMessageStr = new List<string>();
    /// <summary>
    /// 开启命令C
    /// </summary>
    /// <param name="theOrderC"></param>
    public static void StartOrderC(AManage_Order theOrderC)
    {
        //载入当前执行指针
        orderC = theOrderC;
        //载入命令列表
        orderC.listMessageStr = listMessageStr;
        //开启监听C指令模式
        orderC.isRun = true;
        // The consumer now owns the old list, and a fresh buffer collects strings sent after it
        // stops.
        listMessageStr = new List<string>();
        SManage_Scene.WhenOnceUpdateSceneEvent += orderC.ToAUpdate;
        // The lambda reads the static orderC when the switch event fires, not the object passed
        // here; both hooks are once-only and are dropped after the next switch.
        SManage_Scene.WhenOnceSwitchSceneEvent += () => orderC.ToADestroy();
    }


    /// <summary>
    /// 添加命令文本
    /// </summary>
    /// <param name="theMessageStr"></param>
    public static void AddMessageStr(string theMessageStr)
    {
        // Without an active consumer strings wait in the buffer; otherwise they go straight onto
        // the consumer's queue.
        if (orderC == null)
            listMessageStr.Add(theMessageStr);
        else
            orderC.listMessageStr.Add(theMessageStr);
    }
}
