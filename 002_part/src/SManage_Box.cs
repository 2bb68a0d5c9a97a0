/*
 * Static manager for the UI boxes. It keeps a table from int ids to AManage_Box instances, a
 * current id whose setter refreshes the chosen box, and tools that instantiate the Ui prefab and
 * box prefabs by name through SManage's asset and type tables. It also holds language dictionaries
 * with their lookup, an optional aspect-ratio position adjustment, and helpers that place a UI
 * prefab under the canvas or give it a box collider. SManage_Scene calls ReInit on every scene
 * switch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ToManage
/// </summary>
public class SManage_Box
{
    //数据成员
    /// <summary>
    /// 当前管理器ID
    /// </summary>
    private static int ownCurrentEBoxInt = 0;
    public static int currentEBoxInt
    {
        get
        {
            return ownCurrentEBoxInt;
        }
        set
        {
            ownCurrentEBoxInt = value;
            // Every non-zero assignment refreshes the box, even when the id is unchanged; 0 only
            // stores the value.
            if (ownCurrentEBoxInt != 0)
            {
                AManage_Box useBoxC = GetBoxC(ownCurrentEBoxInt);
                if (useBoxC != null)
                {
                    useBoxC.ToRefreshLayout(-1);
                    useBoxC.RefreshMinusOneLowerBox();
                }
            }
        }
    }
    /// <summary>
    /// 下一个管理器ID
    /// </summary>
    public static int targetEBoxInt = -1;
    /// <summary>
    /// 管理器哈希表
    /// </summary>
    private static Hashtable ownHashBoxC = new Hashtable();
    public static Hashtable hashBoxC
    {
        get
        {
            return ownHashBoxC;
        }
        private set
        {
            ownHashBoxC = value;
        }
    }
    /// <summary>
    /// 图片加载索引
    /// </summary>
    public static int loadImageIndex = 0;
    /// <summary>
    /// 声音加载索引
    /// </summary>
    public static int loadSoundIndex = 0;
    /// <summary>
    /// 语言加载索引
    /// </summary>
    public static int loadLanguageIndex = 0;
    /// <summary>
    /// 目标语言字典列表
    /// </summary>
    public static List<Hashtable> listHashChineseAndOtherLanguage = new List<Hashtable>();
    /// <summary>
    /// 提供此接口以做大的恢复
    /// </summary>
    public static void ReInit()
    {
        // Setting 0 goes through the setter without a refresh; the new table then drops every box
        // registered for the old scene.
        currentEBoxInt = 0;
        hashBoxC = new Hashtable();
    }
    /// <summary>
    /// 添加管理器
    /// </summary>
    /// <param name="theEManageBoxInt"></param>
    /// <param name="theManageBox"></param>
    public static void AddBoxC(int theEBoxInt, AManage_Box theBoxC)
    {
        // The first box registered under an id wins; later ones with the same id are ignored.
        if (!hashBoxC.ContainsKey(theEBoxInt))
            hashBoxC.Add(theEBoxInt, theBoxC);
    }
    /// <summary>
    /// 获取管理器类
    /// </summary>
    /// <param name="theEBoxInt"></param>
    public static AManage_Box GetBoxC(int theEBoxInt)
    {
        AManage_Box result = null;
        if (hashBoxC.ContainsKey(theEBoxInt))
            result = (AManage_Box)hashBoxC[theEBoxInt];
        return result;
    }

    //功能函数

    /// <summary>
    /// 依据比例自动调整变动的位置
    /// </summary>
    /// <param name="theTra"></param>
    /// <param name="theIsAuto"></param>
    public static bool isAutomateAdapt = false;//缺省就是关闭状态
    public static void ToAdapt(Transform theTra)
    {
        // Off by default, so the wrapper constructors leave positions alone unless this flag is
        // set.
        if (!isAutomateAdapt)
            return;
        // Only local y changes, and every call multiplies again, so adapting the same transform
        // twice applies the factor twice.
        foreach (Transform subTra in theTra)
        {
            Vector3 poi1Vec3 = subTra.localPosition;
            float fixResolRatio1Num = 1.5f;//自设的长宽比
            // The 1.0f forces float division of the integer screen size.
            float currentRatioNum = Screen.width / (Screen.height * 1.0f);
            if (currentRatioNum >= fixResolRatio1Num)
            {
                // At 16:9 (1.778) the factor is 1 - (2.667 - 2.25) * 0.2 = 0.917, minus |y|/3200,
                // so y = 160 becomes about 138.7: wider screens pull items toward the centre, far
                // ones more.
                poi1Vec3.y *= 1.0f - (currentRatioNum * fixResolRatio1Num - fixResolRatio1Num * fixResolRatio1Num) * 0.2f - Mathf.Abs(poi1Vec3.y) / 320.0f * 0.1f;
            }
            else
            {
                // Below 1.5 the bracket is negative, so the factor exceeds 1: at 4:3 (1.333) it is
                // 1 + 0.05 = 1.05, and y = 160 becomes 168.
                poi1Vec3.y *= 1.0f - (currentRatioNum * fixResolRatio1Num - fixResolRatio1Num * fixResolRatio1Num) * 0.2f;
            }
            subTra.localPosition = poi1Vec3;
        }
    }
    /// <summary>
    /// 加载必要Ui(Ui)
    /// </summary>
    public static void LoadUi(string theManageSceneClassNameStr)
    {
        // Needs a GameObject asset named "Ui" that contains Canvas/CManage_Scene; the added
        // component reads that layout in its Awake.
        GameObject newUiObj = (GameObject)UnityEngine.Object.Instantiate(SManage.GetAsset(SManage.EAssetType.GameObject, "Ui"));
        newUiObj.transform.position = Vector3.zero;
        newUiObj.transform.localScale = Vector3.one;
        GameObject manageSceneObj = newUiObj.transform.FindChild("Canvas").FindChild("CManage_Scene").gameObject;
        manageSceneObj.AddComponent(SManage.GetClassC(theManageSceneClassNameStr));//此时类中的Awake方法已经执行
    }
    /// <summary>
    /// 加载指定的管理器物体
    /// </summary>
    /// <param name="thManageSceneTra"></param>
    /// <param name="theMangeBoxClassNameStrs"></param>
    public static void LoadManageBox(Transform thManageSceneTra, string[] theMangeBoxClassNameStrs)
    {
        foreach (string theMangeBoxClassNameStr in theMangeBoxClassNameStrs)
        {
            // Each name is used twice, as the prefab's asset name and as the registered class
            // name.
            GameObject newManageBoxObj = (GameObject)UnityEngine.Object.Instantiate(SManage.GetAsset(SManage.EAssetType.GameObject, theMangeBoxClassNameStr));
            newManageBoxObj.transform.SetParent(thManageSceneTra);
            newManageBoxObj.transform.localPosition = Vector3.zero;
            newManageBoxObj.transform.localScale = Vector3.one;
            newManageBoxObj.AddComponent(SManage.GetClassC(theMangeBoxClassNameStr));//此时类中的Awake方法已经执行
        }
    }
    /// <summary>
    /// 添加目标语言字典
    /// </summary>
    /// <param name="theEChineseAndOtherLanguageStrs"></param>
    public static void AddTargetLanguage(string theChineseAndTargetLanguageStr)
    {
        Hashtable subHashChineseAndOtherLanguage = new Hashtable();
        // Input format is "key:value|key:value". Only the first ':' splits, so "a:Start|b:Set:Opt"
        // gives a→Start and b→Set:Opt. Every entry needs a ':' or indexing [1] throws, and a
        // repeated key keeps its first value.
        string[] subSplitStrs = theChineseAndTargetLanguageStr.Split(new char[] { '|' });
        foreach (string subSplitStr in subSplitStrs)
        {
            if (subHashChineseAndOtherLanguage.ContainsKey(subSplitStr.Split(new char[] { ':' })[0]))
                continue;
            subHashChineseAndOtherLanguage.Add(subSplitStr.Split(new char[] { ':' })[0], subSplitStr.Split(new char[] { ':' }, 2)[1]);
        }
        // Dictionaries are appended in order; the n-th one added is selected when
        // loadLanguageIndex is n.
        listHashChineseAndOtherLanguage.Add(subHashChineseAndOtherLanguage);
    }
    /// <summary>
    /// 返回目标字符串
    /// </summary>
    /// <param name="theTextContentStr"></param>
    /// <returns></returns>
    public static string SwitchTargetLanguage(string theTextContentStr)
    {
        string nowResultStr = "";
        // loadLanguageIndex 0 means no translation; index n reads the (n-1)-th list entry, and an
        // index past the list or a missing key returns the input unchanged.
        if (loadLanguageIndex != 0 && loadLanguageIndex <= listHashChineseAndOtherLanguage.Count && listHashChineseAndOtherLanguage[loadLanguageIndex - 1].ContainsKey(theTextContentStr))
        {
            nowResultStr = (string)listHashChineseAndOtherLanguage[loadLanguageIndex - 1][theTextContentStr];
        }
        else
        {
            nowResultStr = theTextContentStr;
        }
        return nowResultStr;
    }
    /// <summary>
    /// 创造UI
    /// </summary>
    /// <param name="theUiName"></param>
    public static Transform CreateUi(string theUiName)
    {
        Transform result = null;
        GameObject targetUiObj = (GameObject)SManage.GetAsset(SManage.EAssetType.GameObject, theUiName);
        if (targetUiObj != null)
        {
            result = ((GameObject)UnityEngine.Object.Instantiate(targetUiObj)).transform;
            // SManage.uiCanvas must already be set, which AManage_Scene.Awake does.
            result.SetParent(SManage.uiCanvas.transform);
            // A prefab root's world and local values coincide, so the prefab's own placement is
            // copied relative to the canvas.
            result.localPosition = targetUiObj.transform.position;
            result.localEulerAngles = targetUiObj.transform.eulerAngles;
            result.localScale = targetUiObj.transform.localScale;
        }
        return result;
    }
    /// <summary>
    /// 给与UI一个盒碰撞
    /// </summary>
    /// <param name="theUiSingleTra"></param>
    public static void AddUiBoxCollider(Transform theUiTra)
    {
        BoxCollider uiBoxC = theUiTra.gameObject.AddComponent<BoxCollider>();
        Vector2 uiSizeNum = theUiTra.GetComponent<RectTransform>().sizeDelta;
        // sizeDelta gives the box's width and height (it equals the real size when the anchors
        // meet), and depth is fixed at 10.
        uiBoxC.size = new Vector3(uiSizeNum.x, uiSizeNum.y, 10);
    }
}
