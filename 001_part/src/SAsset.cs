/*
 * Checks for, downloads and loads update content kept under Unity's persistent data folder.
 * LoadAndCheck compares a version record the caller has placed in newVersionByes with the stored
 * Version.txt. LoadAndCopy then downloads the code and resource bundles when that check found a
 * newer version. LoadDll and LoadResources read those saved files back into lookup tables. The
 * "fixed" tables hold types from the calling assembly and assets from Resources, and the "dynamic"
 * tables hold what came from the bundles. Each coroutine has its own private isRun guard and sets
 * a public isHad flag when it ends, so callers run them in that order and poll the flags.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public class SAsset
{
    public enum EAuthor
    {
        BririRelStudio_valviRa,
    }

    /// <summary>
    /// 版权声明
    /// </summary>
    public static readonly string copyrightStr = "Without the consent of the author, for commercial purposes, will pursue legal responsibilities!";

    public enum EContacted
    {
        QQ_pritetec,
        WeiXin_obsavia,
    }

    public enum EDate
    {
        Start_2015_2_10,
        Finish_2015_8,
        Change_2016_12,
        Last_2017_11,
        End_2018_10_24,
    }

    /// <summary>
    /// 加载类型 默认AssetBundle，可修改为“.Asset”
    /// </summary>
    public static string loadType = ".assetbundle";

    /// <summary>
    /// 是否测试模式,检查版本时需取消Develop
    /// </summary>
    public static bool isDevelop = true;

    /// <summary>
    /// Set by LoadAndCopy when either bundle download fails. While it is true, the new version
    /// record is not saved.
    /// </summary>
    public static bool isDownError = false;

    /// <summary>
    /// 获得SteamingAssetsPath
    /// </summary>
    public static string wwwStreamingPath
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
                return Application.streamingAssetsPath;
            else
                return "file://" + Application.streamingAssetsPath;
        }
    }

    /// <summary>
    /// 获得PersistantDataPath
    /// </summary>
    public static string wwwPersistentPath
    {
        get
        {
            // An absolute path that starts with '/' supplies the third slash itself, so both
            // branches give a file URL.
            if (Application.platform == RuntimePlatform.Android)
                return "file://" + Application.persistentDataPath;
            else
                return "file:///" + Application.persistentDataPath;
        }
    }
}

public class SAsset_Check
{
    /// <summary>
    /// 新版本字符
    /// </summary>
    public static byte[] newVersionByes = null;

    /// <summary>
    /// 老版本字符
    /// </summary>
    public static byte[] oldVersionByes = null;

    /// <summary>
    /// 是新版本
    /// </summary>
    public static bool isNewVersion = false;

    /// <summary>
    /// 已检测过版本
    /// </summary>
    public static bool isHadCheckVersion = false;

    /// <summary>
    /// 运行中
    /// </summary>
    private static bool isRun = false;

    /// <summary>
    /// The record is comma-separated, with an integer version in field 0 and a size in field 1.
    /// When a stored record exists, newVersionByes must already hold the remote record, because it
    /// is decoded here without a null check. A call made while another is running returns at once
    /// and changes nothing.
    /// </summary>
    public static IEnumerator LoadAndCheck()
    {
        if (!isRun)
        {
            isRun = true;

            //先加载老版本
            bool tempIsLoadOldVersion = true;
            WWW tempWww = new WWW(SAsset.wwwPersistentPath + "/Version.txt");
            yield return tempWww;
            // An empty error means the read succeeded. Any failure, including a missing file on
            // first install, goes to the update branch.
            if (string.IsNullOrEmpty(tempWww.error))
            {
                oldVersionByes = tempWww.bytes;
                Debug.LogError("Load PersistenPath Version Finish!");
            }
            else
            {
                tempIsLoadOldVersion = false;
                Debug.LogError("Load PersistenPath Version Fail!");
            }


            //有老版本时，判改版本
            if (tempIsLoadOldVersion)
            {
                string[] tempNewVersionInfos = System.Text.Encoding.UTF8.GetString(newVersionByes).Split(',');
                string[] tempOldVersionInfos = System.Text.Encoding.UTF8.GetString(oldVersionByes).Split(',');
                // A new "5,..." against an old "4,..." gives 5 >= 5 and flags an update, while
                // equal or lower versions do not. This only ever sets isNewVersion to true, so an
                // earlier true stays set.
                if (int.Parse(tempNewVersionInfos[0]) >= int.Parse(tempOldVersionInfos[0]) + 1)
                {
                    isNewVersion = true;
                    Debug.LogError("New Version is " + tempNewVersionInfos[0] + ",Size is " + tempNewVersionInfos[1]);
                }
            }
            else
            {
                //没有旧版本有更新
                isNewVersion = true;
            }

            // Set whatever the outcome. Clearing isRun lets a later call run the check again.
            isHadCheckVersion = true;
            isRun = false;
        }
    }
}

public class SAsset_Copy
{
    public static string dllUrl = "";

    public static string resourcesUrl = "";

    public static bool isHadCopyAsset = false;
    private static bool isRun = false;
    /// <summary>
    /// Does work only when isNewVersion is set, and needs dllUrl and resourcesUrl to be assigned
    /// first. It saves to the exact file names that LoadDll and LoadResources read through
    /// wwwPersistentPath.
    /// </summary>
    public static IEnumerator LoadAndCopy()
    {
        if (!isRun)
        {
            isRun = true;

            if (SAsset_Check.isNewVersion)
            {
                WWW tempWww = new WWW(dllUrl);
                // Publishes the running request so wwwProgress can report it. It is cleared
                // afterwards so progress is never read from a finished request.
                SAsset_Www.www = tempWww;
                yield return tempWww;
                SAsset_Www.www = null;
                if (string.IsNullOrEmpty(tempWww.error))
                {
                    string tempSaveUrl = Application.persistentDataPath + "/Dll" + SAsset.loadType;
                    // Removing the old file first means the saved bundle holds only the new
                    // download.
                    if (File.Exists(tempSaveUrl))
                        File.Delete(tempSaveUrl);
                    FileStream tempFileStream = File.Create(tempSaveUrl);
                    tempFileStream.Write(tempWww.bytes, 0, tempWww.bytes.Length);
                    tempFileStream.Flush(); tempFileStream.Close(); tempFileStream.Dispose();
                    Debug.LogError("CopyTo PersistenPath Dll Finish!");
                }
                else
                {
                    SAsset.isDownError = true;
                    Debug.LogError("CopyTo PersistenPath Dll Fail!");
                }

                // The second download runs even if the first failed. isDownError records a failure
                // from either one.
                tempWww = new WWW(resourcesUrl);
                SAsset_Www.www = tempWww;
                yield return tempWww;
                SAsset_Www.www = null;
                if (string.IsNullOrEmpty(tempWww.error))
                {
                    string tempSaveUrl = Application.persistentDataPath + "/Resources" + SAsset.loadType;
                    if (File.Exists(tempSaveUrl))
                        File.Delete(tempSaveUrl);
                    FileStream tempFileStream = File.Create(tempSaveUrl);
                    tempFileStream.Write(tempWww.bytes, 0, tempWww.bytes.Length);
                    tempFileStream.Flush(); tempFileStream.Close(); tempFileStream.Dispose();
                    Debug.LogError("CopyTo PersistenPath Resources Finish!");
                }
                else
                {
                    SAsset.isDownError = true;
                    Debug.LogError("CopyTo PersistenPath Resources Fail!");
                }

                // Version.txt is written last and only when both bundles were saved. After a
                // failed update, the next LoadAndCheck still compares against the older record and
                // repeats the download.
                if (!SAsset.isDownError)
                {
                    string tempSaveUrl = Application.persistentDataPath + "/Version.txt";
                    if (File.Exists(tempSaveUrl))
                        File.Delete(tempSaveUrl);
                    FileStream tempFileStream = File.Create(tempSaveUrl);
                    tempFileStream.Write(SAsset_Check.newVersionByes, 0, SAsset_Check.newVersionByes.Length);
                    tempFileStream.Flush(); tempFileStream.Close(); tempFileStream.Dispose();
                    Debug.LogError("CopyTo PersistenPath Version Finish!");
                }
                else
                {
                    Debug.LogError("CopyTo PersistenPath Version Fail!");
                }
            }

            // Set even when no update was needed or a download failed. Callers read isDownError to
            // learn the outcome.
            isHadCopyAsset = true;
            isRun = false;
        }
    }
}

public class SAsset_Dll
{
    /// <summary>
    /// 固定类名和类型C数组
    /// </summary>
    public static Hashtable hashFixedClassNameAndClassC = new Hashtable();

    /// <summary>
    /// 动态类名和类型C数组
    /// </summary>
    public static Hashtable hashDynamicClassNameAndClassC = new Hashtable();

    /// <summary>
    /// 已加载完Dll
    /// </summary>
    public static bool isHadLoadDll = false;

    /// <summary>
    /// 运行中
    /// </summary>
    private static bool isRun = false;

    //获得Dll数组
    public static void InitFixedClassC()
    {
        // GetCallingAssembly is the assembly of the method that calls InitFixedClassC, not this
        // class's caller chain beyond it.
        hashFixedClassNameAndClassC = new Hashtable();
        Assembly tempAssembly = Assembly.GetCallingAssembly();
        System.Type[] tempClassCs = tempAssembly.GetTypes();
        foreach (System.Type loopClassC in tempClassCs)
        {
            string tempNameStr = loopClassC.ToString();
            // Type.ToString puts '+' in nested type names, so "SAsset+EAuthor" is skipped and
            // "SAsset" is kept. This leaves one entry per top-level full name, which Add needs
            // because it rejects duplicate keys.
            if (tempNameStr.Split('+').Length > 1) continue;
            hashFixedClassNameAndClassC.Add(loopClassC.ToString(), loopClassC);
        }
    }

    //Load Dll
    public static IEnumerator LoadDll()
    {
        if (!isRun)
        {
            isRun = true;
            // The bundle must contain a TextAsset "Dll" holding raw assembly bytes and a TextAsset
            // "DllClassInfo" listing full type names separated by commas.
            WWW tempWww = new WWW(SAsset.wwwPersistentPath + "/Dll" + SAsset.loadType);
            yield return tempWww;
            if (string.IsNullOrEmpty(tempWww.error))
            {
                AssetBundle tempAssetBundle = tempWww.assetBundle;
                // The table is replaced only on a successful read, so a failed load leaves the
                // previous contents in place.
                hashDynamicClassNameAndClassC = new Hashtable();
                TextAsset tempDllTextAsset = (TextAsset)tempAssetBundle.Load("Dll", typeof(TextAsset));
                Assembly tempAssembly = Assembly.Load(tempDllTextAsset.bytes);
                TextAsset tempClassNameInfosTextAsset = (TextAsset)tempAssetBundle.Load("DllClassInfo", typeof(TextAsset));
                string[] tempClassNameStrs = tempClassNameInfosTextAsset.text.Split(',');
                foreach (string loopStr in tempClassNameStrs)
                {
                    // For a list "A,B" this adds two entries. A name the assembly does not define
                    // gets a null value, and a repeated name makes Add throw.
                    System.Type tempType = tempAssembly.GetType(loopStr);
                    hashDynamicClassNameAndClassC.Add(loopStr, tempType);
                }
                // Passing false frees the bundle but keeps objects already loaded from it, so the
                // assembly and text assets stay usable.
                tempAssetBundle.Unload(false);
                Debug.LogError("Load PersistentPath Dll Finish!");
            }
            else
            {
                Debug.LogError("Load PersistentPath Dll Fail!");
            }
            // Set on failure too, so waiting callers are released either way.
            isHadLoadDll = true;
            isRun = false;
        }
    }
}

public class SAsset_Resources
{
    /// <summary>
    /// 固定资源名和资源数组
    /// </summary>
    public static Hashtable hashFixedAssetNameAndAsset = new Hashtable();

    /// <summary>
    /// 动态资源名和资源数组
    /// </summary>
    public static Hashtable hashDynamicAssetNameAndAsset = new Hashtable();

    /// <summary>
    /// 已加载完Resources
    /// </summary>
    public static bool isHadLoadResources = false;

    /// <summary>
    /// 运行中
    /// </summary>
    private static bool isRun = false;

    public static void InitFixedAsset()
    {
        hashFixedAssetNameAndAsset = new Hashtable();
        // An empty path loads every asset under all Resources folders.
        Object[] tempAssets = Resources.LoadAll("");
        foreach (Object loopAsset in tempAssets)
        {
            // The check compares exact runtime type names, so only these four types are kept and a
            // subclass of one of them would not match.
            if (loopAsset.GetType().ToString() == "UnityEngine.GameObject" || loopAsset.GetType().ToString() == "UnityEngine.Material" || loopAsset.GetType().ToString() == "UnityEngine.Texture2D" || loopAsset.GetType().ToString() == "UnityEngine.AudioClip")
            {
                // The indexer overwrites, so if two assets share a name, for example a prefab and
                // a texture both called "Hero", the one enumerated later wins.
                hashFixedAssetNameAndAsset[loopAsset.name] = loopAsset;
            }
        }
    }

    public static IEnumerator LoadResources()
    {
        if (!isRun)
        {
            isRun = true;
            WWW tempWww = new WWW(SAsset.wwwPersistentPath + "/Resources" + SAsset.loadType);
            yield return tempWww;
            if (string.IsNullOrEmpty(tempWww.error))
            {
                AssetBundle tempAssetBundle = tempWww.assetBundle;
                // As with the fixed table, the table is replaced only when the bundle read
                // succeeds.
                hashDynamicAssetNameAndAsset = new Hashtable();
                Object[] tempObjs = tempAssetBundle.LoadAll();
                foreach (Object loopObj in tempObjs)
                {
                    if (loopObj.GetType().ToString() == "UnityEngine.GameObject" || loopObj.GetType().ToString() == "UnityEngine.Material" || loopObj.GetType().ToString() == "UnityEngine.Texture2D" || loopObj.GetType().ToString() == "UnityEngine.AudioClip")
                    {
                        hashDynamicAssetNameAndAsset[loopObj.name] = loopObj;
                    }
                }
                // False keeps the objects stored in the table alive after the bundle is freed.
                tempAssetBundle.Unload(false);
                Debug.LogError("Load PersistentDataPath Resources Finish!");
            }
            else
            {
                Debug.LogError("Load PersistentDataPath Resources Fail!");
            }
            isHadLoadResources = true;
            isRun = false;
        }
    }
}

public class SAsset_Www
{
    public static WWW www = null;
    public static int wwwProgress
    {
        get
        {
            // progress runs from 0 to 1 and is truncated to a percent, so 0.456 gives 45. It reads
            // www directly, so it is valid only while LoadAndCopy has a download in flight and www
            // is not null.
            return (int)(www.progress * 100);
        }
    }
}
