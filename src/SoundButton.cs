using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour {

	bool soundOn = true;

	// Use this for initialization
	void Start () {
		// AudioListener.volume mutes every sound in the game. The setting is not saved and starts
		// on in each new instance.
		GetComponent<Button> ().onClick.AddListener (delegate() {
			if(!soundOn) {
				GetComponentInChildren<Text>().text = "Âm thanh: Bật";
				AudioListener.volume = 1;
				soundOn = true;
			} else {
				GetComponentInChildren<Text>().text = "Âm thanh: Tắt";
				AudioListener.volume = 0;
				soundOn = false;
			}
		});
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
