/*
 * Holds the player's coin balance, shared through the static Main. Every assignment to Money
 * refreshes MoneyText and saves the value to PlayerPrefs, and Start loads it back, defaulting to
 * 200.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	public static GameController Main;

	public Text MoneyText;
	public Text NicknameText;

	int _money;
	public int Money {
		get {
			return _money;
		}
		set {
			_money = value;
			_updateMoney();
		}
	}

	// Use this for initialization
	void Start () {
		Main = this;
		Money = PlayerPrefs.GetInt ("Money", 200);
	}

	void _updateMoney() {
		if (MoneyText != null) {
			MoneyText.text = Money.ToString ();
		}

		PlayerPrefs.SetInt ("Money", _money);
	}

	void OnApplicationPause(bool pauseStatus) {
		// Do nothing.
	}
}
