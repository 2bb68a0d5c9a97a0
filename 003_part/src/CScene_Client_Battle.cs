/*
 * Loads the battle scene's UI controller by name on Start.
 */
using UnityEngine;

public class CScene_Client_Battle : MonoBehaviour 
{

    void Start()
    {
        SManage_Box.LoadUi("CManage_Client_Scene_Battle");
    }
}
