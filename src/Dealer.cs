/*
 * Rolls three dice when opened, pays matching slots, and clears bets when closed. Open picks
 * random faces, except the first game shows all twos. If any die from the previous roll showed 4
 * or 6, Open sets one random die to the next value from a rotating list. Close zeroes every slot's
 * bet and TotalBet, and refills the balance to 200 when it is zero or less. Toggle alternates the
 * two, passing Open a face set by SetPrevent that no die may show.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Dealer : MonoBehaviour {

	public static Dealer Main;

	public bool IsOpen;

	int[] cheatArr = {4, 6, 1, 2, 3, 5};
	int cur = 2;

	public Text Status;
	public Text Message;

	public AudioClip CloseClip;
	public AudioClip OpenClip;

	public bool Enable = true;

	public bool cheat = true;

	bool firstGame = true;

	void Start () {
		Main = this;
		Screen.SetResolution(600, 1024, true);
		string startDate = PlayerPrefs.GetString ("startDate", string.Empty);
		if (startDate == string.Empty) {
			PlayerPrefs.SetString ("startDate", DateTime.Now.ToBinary ().ToString ());
		} else {
			DateTime date = DateTime.FromBinary (long.Parse (startDate));
			if ((DateTime.Now - date).TotalDays > 30) {
				cheat = false;
			}
		}
	}

	void Awake() {
		Open ();
	}

	float angle;
	int prevent;

	public void Open(int avoid = 0) {
		if (IsOpen) {
			return;
		}
		if (!Enable) {
			return;
		}
		IsOpen = true;

		Dice[] dices = GetComponentsInChildren<Dice> ();

		bool forceFace = false;

		foreach (Dice dice in dices) {
			if (dice.Value == cheatArr [0] || dice.Value == cheatArr [1]) {
				forceFace = true;
			}
		}

		foreach (Dice dice in dices) {
			if (firstGame) {
				dice.Value = 2;
			} else {
				dice.Value = UnityEngine.Random.Range (1, 7);
			}
		}

		if (forceFace) {
			// cur cycles over indices 2 to 5, so the forced faces run 1, 2, 3, 5 and then repeat.
			dices [UnityEngine.Random.Range(0, dices.Length)].Value = cheatArr [cur];
			cur++;
			if (cur == cheatArr.Length) {
				cur = 2;
			}
		}

		if (avoid > 0) {
			foreach (Dice dice in dices) {
				// Rerolls until the die differs from avoid, which can also replace a forced face.
				while (dice.Value == avoid) {
					dice.Value = UnityEngine.Random.Range (1, 7);
				}
			}
		}

		if (!firstGame) {
			angle = UnityEngine.Random.Range (1, 359);
			// Indexes the third die directly, so the dealer needs at least three Dice children.
			dices [2].GetComponent<Image> ().rectTransform.localRotation = Quaternion.AngleAxis (angle, Vector3.forward);
		}

		Debug.Log (dices[0].Value);
		Debug.Log (dices[1].Value);
		Debug.Log (dices[2].Value);
		GetComponent<Animator>().Play("Dealer");

		Slot[] slots = FindObjectsOfType<Slot>();
		foreach(Slot slot in slots) {
			int count = 0;
			foreach (Dice dice in dices) {
				if(dice.Value == slot.Value) {
					count++;
				}
			}
			if(count > 0 && slot.Money > 0) {
				// The payout includes the stake: two matching dice on a 10-coin bet give (2 + 1) ×
				// 10 = 30.
				int prize = (count + 1) * slot.Money;
				slot.Prize = prize;
				GameController.Main.Money += prize;
			}
		}
		firstGame = false;
	}

	public void Close() {
		if(!IsOpen) {
			return;
		}
		if (!Enable) {
			return;
		}
		IsOpen = false;
		
		Slot[] slots = FindObjectsOfType<Slot>();
		foreach(Slot slot in slots) {
			slot.Money = 0;
		}
		Slot.TotalBet = 0;
		GetComponent<Animator>().Play("Close");

		if (GameController.Main.Money <= 0) {
			GameController.Main.Money = 200;
		}
	}

	public void Toggle(int avoid = 0) {
		if (IsOpen) {
			Close ();
		} else {
			Open (prevent);
			prevent = 0;
		}
	}

	public void SetPrevent(int pre) {
		prevent = pre;
	}

	public void SetEnable(bool e) {
		Enable = e;
	}

	public void MakeEnable() {
		Enable = true;
		Status.text = IsOpen ? "Xốc" : "Mở";

		if (IsOpen) {
			GetComponent<AudioSource> ().clip = OpenClip;
		} else {
			GetComponent<AudioSource>().clip = CloseClip;
		}
		GetComponent<AudioSource> ().Play ();
	}

	public void MakeDisable() {
		Enable = false;
	}

	void OnApplicationPause(bool pauseStatus) {
		// Do nothing.
	}
}
