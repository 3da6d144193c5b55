/*
 * A betting spot for one face Value. Clicking it while the dealer is closed and enabled moves the
 * current bet amount from the balance into this slot. TotalBet, shared by all slots, caps the
 * total stake at 100 per round, and the dealer resets it on close.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slot : MonoBehaviour {

	public static Slot[] All;

	// Use this for initialization
	void Start () {
		Money = 0;

		GetComponent<Button> ().onClick.AddListener (delegate {
			if(Dealer.Main.IsOpen) {
				return;
			}
			if(!Dealer.Main.Enable) {
				return;
			}
			// When the balance is below the bet amount, the click does nothing.
			if(GameController.Main.Money >= BetMoney.Main.Money) {
				if(TotalBet + BetMoney.Main.Money > 100) {
					StatusText.text = "Tổng tiền đặt tối đa 100 coin.";
					return;
				}
				Money += BetMoney.Main.Money;
				TotalBet += BetMoney.Main.Money;
				GameController.Main.Money -= BetMoney.Main.Money;
			}
		});
	}

	public Image Icon;

	public Text MoneyText;
	public Text PrizeText;
	public Text StatusText;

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

	public int Prize {
		set {
			PrizeText.text = "+" + value.ToString();
			PrizeText.gameObject.SetActive(true);
		}
	}

	public static int TotalBet;

	void _updateMoney() {
		MoneyText.gameObject.SetActive (Money != 0);
		PrizeText.gameObject.SetActive (false);
		Icon.gameObject.SetActive (Money != 0);
		MoneyText.text = Money.ToString ();
	}

	public int Value;
}
