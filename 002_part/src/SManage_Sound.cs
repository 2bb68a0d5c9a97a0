/*
 * Plays music and sound effects through one AudioSource. The source sits on a GameObject created
 * on first access to audioSource and kept across scene loads. Background tracks are set as the
 * source's clip and skipped when the requested clip has the same name as the one playing, while
 * effects use PlayOneShot on the same source. Volume is kept as 0-100 and mapped to the source's
 * 0-1 scale.
 */
using UnityEngine;

/// <summary>
/// 音效管理
/// </summary>
public class SManage_Sound
{
    /// <summary>
    /// 背景音效
    /// </summary>
    private static AudioSource ownAudioSource = null;
    public static AudioSource audioSource
    {
        get
        {
            // Lazy creation: the first read of audioSource builds the source.
            if (ownAudioSource == null)
                InitAudioSource();
            return ownAudioSource;
        }
    }
    //代表当前调用背景音效的名称 
    private static string currentAudioClipName = "";
    /// <summary>
    /// 背景音效音量开放0-100
    /// </summary>
    private static int ownMusicVolume = 50;
    public static int musicVolume
    {
        get
        {
            return ownMusicVolume;
        }
        set
        {
            ownMusicVolume = value;
            // Before the source exists only the number is stored, and InitAudioSource applies it
            // later; 75 becomes 0.75, and AudioSource clamps volume to 0-1.
            if (ownAudioSource != null)
            {
                ownAudioSource.volume = ownMusicVolume / 100.0f;
            }
        }
    }
    /// <summary>
    /// 初始化音效本质
    /// </summary>
    private static void InitAudioSource()
    {
        GameObject newManagerObj = new GameObject();
        newManagerObj.name = "CManage_Sound";
        ownAudioSource = newManagerObj.AddComponent<AudioSource>();
        ownAudioSource.playOnAwake = false;
        ownAudioSource.loop = false;
        // A pan level of 0 makes the source play fully 2D, unaffected by listener position.
        ownAudioSource.panLevel = 0.0f;
        ownAudioSource.volume = ownMusicVolume / 100.0f;
        Object.DontDestroyOnLoad(newManagerObj);//此脚本不随场景切换而销毁
    }
    /// <summary>
    /// 播放背景音
    /// </summary>
    /// <param name="theAudioClip"></param>
    /// <param name="theIsLoop"></param>
    public static void PlayBackground(AudioClip theAudioClip, bool theIsLoop)
    {
        if (theAudioClip != null)
        {
            // Only the name is compared, so a different clip with the same name, or a new loop
            // setting for the same track, is ignored.
            if (currentAudioClipName != theAudioClip.name)//判定当前背景音是否与播放的申请背景音相同
            {
                currentAudioClipName = theAudioClip.name;
                audioSource.Stop();
                audioSource.loop = theIsLoop;
                audioSource.clip = theAudioClip;
                audioSource.Play();
            }
        }
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="theAudioClip"></param>
    public static void PlayOneShot(AudioClip theAudioClip)
    {
        if (theAudioClip != null)
        {
            audioSource.PlayOneShot(theAudioClip);
        }
    }
    /// <summary>
    /// 停止播放背景音
    /// </summary>
    public static void Stop()
    {
        // Clearing the name lets the next PlayBackground restart even the same track.
        currentAudioClipName = "";
        audioSource.Stop();
    }
}
