/*
 * Static client registry: it holds the scene and box ids as enums, typed views of the integer ids
 * that SManage_Scene and SManage_Box hold for the current scene and box, and a one-time language
 * setup.
 */
using UnityEngine;

public class MiveVik_Client
{
    private static bool isHadInit;

    public enum EScene
    {
        /// <summary>
        /// Quit is -1, so the real scenes start at 0 with Client_GameInit.
        /// </summary>
        Quit = -1,

        Client_GameInit, 
        Client_MainMenu,
        Client_House,
        Client_Battle,
    }

    public enum EBox
    {
        /// <summary>
        /// None is 0, so real boxes start at 1 and each box's GetEBoxInt returns a nonzero value.
        /// </summary>
        None,

        CManage_Client_Box_Ask,
        CManage_Client_Box_Wait,
        CManage_Client_Box_Info,

        CManage_Client_Box_MainMenu,
        CManage_Client_Box_House,
        CManage_Client_Box_Shop,
        CManage_Client_Box_Room,
        CManage_Client_Box_Cat,
        CManage_Client_Box_Battle,
        CManage_Client_Box_Fight,
    }

    public enum EMessage
    {
        None,
    }

    public static EScene currentEScene
    {
        get
        {
            return (EScene)(SManage_Scene.currentESceneInt);
        }
    }

    public static EBox currentEBox
    {
        get
        {
            // The cast does not check range, so an int with no matching member yields an unnamed
            // EBox value.
            return (EBox)(SManage_Box.currentEBoxInt);
        }
        set
        {
            SManage_Box.currentEBoxInt = (int)value;
        }
    }

    public static void ToInit()
    {
        // isHadInit turns repeat calls into no-ops, such as the call made on each entry to the
        // main menu.
        if (isHadInit)
            return;
        isHadInit = true;

        // The tag is a '|'-separated list of pairs joined by ':'.
        string languageTag = "开始:Start" + "|" + "Box:None" + "|" + "结束:End";
        SManage_Box.AddTargetLanguage(languageTag);
    }
}
