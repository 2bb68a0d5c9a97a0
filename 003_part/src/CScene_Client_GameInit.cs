/*
 * Bootstrap for the first scene: it turns on SAsset development mode, fills SManage's class and
 * asset lookups from the fixed tables, and then switches to the main menu. The lookups must be set
 * before the switch, because later scenes load their controllers and boxes by name.
 */
using UnityEngine;
using System.Collections;

public class CScene_Client_GameInit : MonoBehaviour
{
    void Start()
    {
        SAsset.isDevelop = true;

        SetManageClassAndAsset();
        SManage_Scene.SwitchScene((int)MiveVik_Client.EScene.Client_MainMenu);
    }

    //==================================================

    private void SetManageClassAndAsset()
    {
#pragma warning disable
        SAsset_Dll.InitFixedClassC();
#pragma warning restore
        SAsset_Resources.InitFixedAsset();

        // Each table becomes the only entry of its array, and the source fields are cleared so
        // that the tables are reached only through SManage.
        SManage.hashNameAndClassObjs = new Hashtable[] { SAsset_Dll.hashFixedClassNameAndClassC };
        SManage.hashNameAndAssetObjs = new Hashtable[] { SAsset_Resources.hashFixedAssetNameAndAsset };

#pragma warning disable
        SAsset_Dll.hashFixedClassNameAndClassC = null;
#pragma warning restore
        SAsset_Resources.hashFixedAssetNameAndAsset = null;
    }
}
