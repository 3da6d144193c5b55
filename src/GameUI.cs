/*
 * Hides the confirm dialog on start and shows it when Escape is pressed; GotoLevel loads a scene
 * by name and Exit quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour {

	public GameObject ConfirmDialog;

	// Use this for initialization
	void Start () {
		if (ConfirmDialog != null) {
			ConfirmDialog.SetActive (false);
		}
	}
	
	public void GotoLevel(string name) {
		Application.LoadLevel (name);
	}

	public void Exit() {
		Application.Quit ();
	}

	void Update() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (ConfirmDialog != null) {
				ConfirmDialog.SetActive (true);
			}
		}
	}
}
