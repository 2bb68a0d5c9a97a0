/*
 * Loads the main menu's UI controller by name on Start.
 */
using UnityEngine;

public class CScene_Client_MainMenu : MonoBehaviour
{
    void Start()
    {
        SManage_Box.LoadUi("CManage_Client_Scene_MainMenu");
    }
}
