/*
 * Static registry shared by the whole program. AManage_Scene.Awake fills the scene references, and
 * a write-only property merges arrays of hashtables into one name-to-Type table used by
 * SManage_Box to add components by name. A second write-only property sorts name-to-asset entries
 * into four tables by their runtime type, which GetAsset reads back. It also offers three physics
 * queries that gather colliders in front of a transform while skipping the transform's own
 * collider.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 成员命令
/// </summary>
public class SManage
{
    //信息
    /// <summary>
    /// 复制权利信息
    /// </summary>
    public static readonly string copyrightStr = "Without the consent of the author, for commercial purposes, will pursue legal responsibilities!";
    public enum EAuthor { TallaVio_valviRa }
    public enum EDate { Start_2015_2_10, Finish_2015_8, Change_2016_12, Last_2017_11, End_2018_10_24 }
    public enum EContacted { QQ_pritetec, WeiXin_obsavia }

    //数据成员
    /// <summary>
    /// 场景UiCanvas
    /// </summary>
    public static Canvas uiCanvas = null;
    /// <summary>
    /// 场景UiEventSystem
    /// </summary>
    public static EventSystem uiEventSystem = null;
    /// <summary>
    /// 场景摄像机
    /// </summary>
    public static Camera mainCam = null;
    /// <summary>
    /// 当前刷帧时间
    /// </summary>
    public static int systemFrame = 0;

    //类哈希表
    private static Hashtable hashNameAndClassC = new Hashtable();
    /// <summary>
    /// 类哈希表
    /// </summary>
    public static Hashtable[] hashNameAndClassObjs
    {
        set
        {
            // Assigning merges into the existing table rather than replacing it; Hashtable.Add
            // throws on a key that is already present, leaving the entries added before it.
            if (value == null)
                return;
            foreach (Hashtable hashNameAndCObj in value)
            {
                foreach (DictionaryEntry hashNameAndCEntry in hashNameAndCObj)
                {
                    hashNameAndClassC.Add(hashNameAndCEntry.Key, hashNameAndCEntry.Value);
                }
            }
        }
    }
    /// <summary>
    /// 返回可使用的类
    /// </summary>
    /// <param name="theClassName"></param>
    /// <returns></returns>
    public static System.Type GetClassC(string theClassName)
    {
        System.Type result = null;
        if (hashNameAndClassC.ContainsKey(theClassName))
        {
            // An unknown name yields null.
            result = (System.Type)hashNameAndClassC[theClassName];
        }
        return result;
    }

    //资产哈希表
    private static Hashtable hashNameAndTexture2DAsset = new Hashtable();
    private static Hashtable hashNameAndAudioClipAsset = new Hashtable();
    private static Hashtable hashNameAndGameObjectAsset = new Hashtable();
    private static Hashtable hashNameAndMaterialAsset = new Hashtable();
    public enum EAssetType { Texture2D, AudioClip, GameObject, Material }
    /// <summary>
    /// 资产哈希表
    /// </summary>
    public static Hashtable[] hashNameAndAssetObjs
    {
        set
        {
            if (value == null)
                return;
            foreach (Hashtable hashNameAndAObj in value)
            {
                foreach (DictionaryEntry hashNameAndAEntry in hashNameAndAObj)
                {
                    //根据类型存放各资源
                    if (hashNameAndAEntry.Value.GetType() + "" == "UnityEngine.Texture2D")
                    {
                        hashNameAndTexture2DAsset.Add(hashNameAndAEntry.Key, hashNameAndAEntry.Value);
                    }
                    else if (hashNameAndAEntry.Value.GetType() + "" == "UnityEngine.AudioClip")
                    {
                        hashNameAndAudioClipAsset.Add(hashNameAndAEntry.Key, hashNameAndAEntry.Value);
                    }
                    else if (hashNameAndAEntry.Value.GetType() + "" == "UnityEngine.GameObject")
                    {
                        hashNameAndGameObjectAsset.Add(hashNameAndAEntry.Key, hashNameAndAEntry.Value);
                    }
                    else if (hashNameAndAEntry.Value.GetType() + "" == "UnityEngine.Material")
                    {
                        hashNameAndMaterialAsset.Add(hashNameAndAEntry.Key, hashNameAndAEntry.Value);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 根据资产类型，返回可使用的资产
    /// </summary>
    /// <returns></returns>
    public static Object GetAsset(EAssetType theEAssetType, string theAssetName)
    {
        // Picks the table by the requested type; a name missing from that table yields null even
        // if another table holds it.
        Object result = null;
        if (theEAssetType == EAssetType.Texture2D)
        {
            if (hashNameAndTexture2DAsset.ContainsKey(theAssetName))
            {
                result = (Object)hashNameAndTexture2DAsset[theAssetName];
            }
        }
        else if (theEAssetType == EAssetType.AudioClip)
        {
            if (hashNameAndAudioClipAsset.ContainsKey(theAssetName))
            {
                result = (Object)hashNameAndAudioClipAsset[theAssetName];
            }
        }
        else if (theEAssetType == EAssetType.GameObject)
        {
            if (hashNameAndGameObjectAsset.ContainsKey(theAssetName))
            {
                result = (Object)hashNameAndGameObjectAsset[theAssetName];
            }
        }
        else if (theEAssetType == EAssetType.Material)
        {
            if (hashNameAndMaterialAsset.ContainsKey(theAssetName))
            {
                result = (Object)hashNameAndMaterialAsset[theAssetName];
            }
        }
        return result;
    }

    //功能函数
    /// <summary>
    /// 获取周围物体组(射线长度认为是直径的长度)
    /// </summary>
    /// <param name="theLenghtNum">射线长度(直径的一半)</param>
    /// <param name="theLayerMaskNum">层级转换</param>
    /// <param name="theCols">射线碰撞的物体组</param>
    /// <returns></returns>
    public enum ECheckRangeType { FaceHorizontal, FaceAroundRound, FaceLineAll }
    public static Collider[] GetFaceHorizontalCols(Transform theTra, float theFindRad)
    {
        System.Collections.Generic.List<Collider> resultCols = new System.Collections.Generic.List<Collider>();
        // The sphere is centred on the pivot; a target is kept when the direction to its
        // transform's position lies within 45 degrees of forward, a 90-degree cone measured in 3D,
        // so height differences count. Example: a target 1 ahead and 1 to the right sits at
        // exactly 45 degrees and is kept.
        Collider[] findCols = Physics.OverlapSphere(theTra.position, theFindRad);
        foreach (Collider findCol in findCols)
        {
            // Uses the legacy collider shortcut on the transform to leave out the caller's own
            // collider.
            if (findCol == theTra.collider)
                continue;
            if (Vector3.Angle(theTra.forward, Vector3.Normalize(findCol.transform.position - theTra.position)) <= 45)
            {
                resultCols.Add(findCol);
            }
        }
        return resultCols.ToArray();
    }
    public static Collider[] GetFaceRoundCols(Transform theTra, float theFindRad, float theFindDis)
    {
        System.Collections.Generic.List<Collider> resultCols = new System.Collections.Generic.List<Collider>();
        // The sphere's centre is pushed theFindDis along forward: pivot (0,0,0), forward +z,
        // distance 2 and radius 1 cover z from 1 to 3, with no angle test.
        Collider[] findCols = Physics.OverlapSphere(theTra.position + theTra.forward * theFindDis, theFindRad);
        foreach (Collider findCol in findCols)
        {
            if (findCol == theTra.collider)
                continue;
            resultCols.Add(findCol);
        }
        return resultCols.ToArray();
    }
    public static Collider[] GetFaceLineCols(Transform theTra, float theFindLenght)
    {
        System.Collections.Generic.List<Collider> resultCols = new System.Collections.Generic.List<Collider>();
        // The ray starts half a unit above the pivot and runs straight forward.
        RaycastHit[] findCols = Physics.RaycastAll(theTra.position + Vector3.up / 2, theTra.forward * (theFindLenght + 0.1f), theFindLenght);
        foreach (RaycastHit findCol in findCols)
        {
            Debug.Log(findCol.collider.name);
            if (findCol.collider == theTra.collider)
                continue;
            resultCols.Add(findCol.collider);
        }
        return resultCols.ToArray();
    }
}
