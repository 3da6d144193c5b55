/*
 * Cycles the bet amount through 5, 10 and 20 on each click, wrapping back to 5, and shows it on
 * the child Text; slots read it through the static Main.
 */
using UnityEngine;
using UnityEngine.UI;

public class BetMoney : MonoBehaviour {

	public static BetMoney Main;

	int[] betValues = {5, 10, 20};
	int betValueId;
	public int Money;

	// Use this for initialization
	void Start () {
		Money = betValues[0];
		GetComponentInChildren<Text> ().text = Money.ToString ();
		Main = this;

		GetComponent<Button> ().onClick.AddListener (delegate() {
			betValueId++;
			if(betValueId == betValues.Length) {
				betValueId = 0;
			}
			Money = betValues[betValueId];
			GetComponentInChildren<Text> ().text = Money.ToString ();
		});
	}
}
