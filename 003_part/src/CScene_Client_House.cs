/*
 * Loads the house scene's UI controller by name on Start.
 */
using UnityEngine;

public class CScene_Client_House : MonoBehaviour 
{
    void Start()
    {
        SManage_Box.LoadUi("CManage_Client_Scene_House");
    }
}
