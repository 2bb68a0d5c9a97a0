/*
 * Tracks the current scene index and a pending target, and runs four static events around scene
 * changes. Only the Perpetual switch event keeps its subscribers across switches; the three Once
 * events are invoked and then cleared in ToReInit, so their handlers last for one scene. Each
 * switch resets SManage_Box, fires both switch events, clears the Once events, and then quits or
 * loads the level. Each event call is wrapped in try/catch with a log, so a throwing handler stops
 * the later handlers of that event but not the switch.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 场景管理
/// </summary>
public class SManage_Scene
{
    //数据成员
    /// <summary>
    /// 当前场景Int索引
    /// </summary>
    private static int ownCurrentESceneInt = 0;
    public static int currentESceneInt
    {
        get
        {
            return ownCurrentESceneInt;
        }
        private set
        {
            ownCurrentESceneInt = value;
        }
    }
    /// <summary>
    /// 下一个场景索引
    /// </summary>
    public static int targetESceneInt = -1;

    //功能性集合
    /// <summary>
    /// 切换场景委托
    /// </summary>
    public delegate void WhenPerpetualSwitchSceneDelegate();
    public static event WhenPerpetualSwitchSceneDelegate WhenPerpetualSwitchSceneEvent;
    public delegate void WhenOnceSwitchSceneDelegate();
    public static event WhenOnceSwitchSceneDelegate WhenOnceSwitchSceneEvent;
    public delegate void WhenOnceStartSceneDelegate();
    public static event WhenOnceStartSceneDelegate WhenOnceStartSceneEvent;
    public delegate void WhenOnceUpdateSceneDelegate();
    public static event WhenOnceUpdateSceneDelegate WhenOnceUpdateSceneEvent;

    /// <summary>
    /// 场景切换时恒需操作
    /// </summary>
    private static void ToReInit()
    {
        SManage_Box.ReInit();
        try
        {
            if (WhenPerpetualSwitchSceneEvent != null)
                WhenPerpetualSwitchSceneEvent();
        }
        catch { Debug.LogError("WhenPerpetualSwitchSceneEvent Error!"); }
        try
        {
            if (WhenOnceSwitchSceneEvent != null)
                WhenOnceSwitchSceneEvent();
        }
        catch { Debug.LogError("WhenOnceSwitchSceneEvent Error!"); }
        // Clearing after invoking keeps this scene's once-handlers from running in the next scene;
        // the Perpetual event is left intact.
        WhenOnceSwitchSceneEvent = null;
        WhenOnceStartSceneEvent = null;
        WhenOnceUpdateSceneEvent = null;
    }
    /// <summary>
    /// 场景启用时事件
    /// </summary>
    public static void StartSceneEvent()
    {
        try
        {
            if (WhenOnceStartSceneEvent != null)
                WhenOnceStartSceneEvent();
        }
        catch { Debug.LogError("WhenOnceStartSceneEvent Error!"); }
    }
    /// <summary>
    /// 场景刷帧时事件
    /// </summary>
    public static void UpdateSceneEvent()
    {
        try
        {
            if (WhenOnceUpdateSceneEvent != null)
                WhenOnceUpdateSceneEvent();
        }
        catch { Debug.LogError("WhenOnceUpdateSceneEvent Error!"); }
    }
    /// <summary>
    /// 依据场景索引进行切换(注:-1为退出场景)
    /// </summary>
    public static void SwitchScene(int theESceneInt)
    {
        ToReInit();
        // -1 quits the application instead of loading; ToReInit has already run either way.
        if (theESceneInt == -1)
            Application.Quit();
        else Application.LoadLevel(theESceneInt);
    }
    /// <summary>
    /// 依据场景Str进行切换
    /// </summary>
    public static void SwitchScene(string theSceneNameStr)
    {
        ToReInit();
        // The name "Quit" is reserved to exit rather than load a scene of that name.
        if (theSceneNameStr == "Quit")
            Application.Quit();
        else Application.LoadLevel(theSceneNameStr);
    }
    /// <summary>
    /// 加载场景完成
    /// </summary>
    public static void LoadSceneFinish()
    {
        // Called from AManage_Scene.Awake, so the index is updated when the scene controller wakes
        // after a load.
        currentESceneInt = Application.loadedLevel;
    }
}
