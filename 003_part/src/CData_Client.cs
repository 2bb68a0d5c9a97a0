/*
 * Keeps this data object alive across scene loads and saves the client data when the app quits.
 */
using UnityEngine;

public class CData_Client : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.name = "CData_Client";
		DontDestroyOnLoad (gameObject);
	}

	private void OnApplicationQuit(){
		SData_Client.ToSave ("-1");
	}
}
