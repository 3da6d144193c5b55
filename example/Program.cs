// Does the engine's part: builds the game scene in code, runs the scripts' Awake, Start and Update, and clicks the buttons a player names on standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Loads the scene once, then treats each line of standard input as one frame and prints that
	/// frame's screen as one line. It stops at end of input or after a script has called
	/// Application.Quit.
	/// </summary>
	public static void Main() {
		Load();
		string line;
		while (!Application.HasQuit && (line = Console.ReadLine()) != null) {
			Console.WriteLine(Frame(line));
		}
	}

	// The game scene as the Unity scene holds it, then every Awake and every Start.
	public static void Load() {
		// Clearing lets a second Load start over. Without it, Find returns the first match and
		// would keep reaching the old objects.
		GameObject.Scene.Clear();
		Text money = Label("Money", null, "");
		money.gameObject.AddComponent<GameController>().MoneyText = money;
		GameObject stake = Button("Stake").gameObject;
		stake.AddComponent<BetMoney>();
		Label("Stake", stake, "");

		Dealer dealer = new GameObject("Dealer").AddComponent<Dealer>();
		Animator animator = dealer.gameObject.AddComponent<Animator>();
		// Animator.Play sends these names to the dealer's object in order, so playing either state
		// runs MakeDisable and then MakeEnable within that one call.
		animator.Events["Dealer"] = animator.Events["Close"] = new[] { "MakeDisable", "MakeEnable" };
		dealer.gameObject.AddComponent<AudioSource>();
		dealer.OpenClip = new AudioClip { name = "Open" };
		dealer.CloseClip = new AudioClip { name = "Close" };
		for (int n = 1; n <= 3; n++) {
			GameObject dice = new GameObject("Dice" + n, dealer.gameObject);
			dice.AddComponent<Image>();
			// The sprites are named 1 to 6, and Show prints the sprite's name, so the screen line
			// gives each die's face as a number.
			dice.AddComponent<Dice>().Faces = Enumerable.Range(1, 6).Select(face => new Sprite { name = face.ToString() }).ToArray();
		}
		dealer.Status = Label("Status", Button("Shake", () => dealer.Toggle()).gameObject, "");
		dealer.Message = Label("Message", null, "");

		for (int n = 1; n <= 6; n++) {
			Slot slot = Button("Slot" + n).gameObject.AddComponent<Slot>();
			slot.Value = n;
			slot.Icon = new GameObject("Icon" + n, slot.gameObject).AddComponent<Image>();
			slot.MoneyText = Label("Bet" + n, slot.gameObject, "");
			slot.PrizeText = Label("Prize" + n, slot.gameObject, "");
			slot.StatusText = dealer.Message;
		}
		for (int n = 1; n <= 6; n++) {
			// Copies n so that each lambda keeps its own face. Capturing the loop variable would
			// give every Avoid button the 7 left after the loop.
			int avoid = n;
			Button("Avoid" + n, () => dealer.SetPrevent(avoid));
		}
		GameObject sound = Button("Sound").gameObject;
		sound.AddComponent<SoundButton>();
		Label("Sound", sound, "Âm thanh: Bật");

		GameUI ui = new GameObject("UI").AddComponent<GameUI>();
		// Yes and No are children of this object, so hiding it also hides them from Find and from
		// the screen line.
		ui.ConfirmDialog = new GameObject("Confirm");
		Label("Yes", Button("Yes", ui.Exit, ui.ConfirmDialog).gameObject, "Yes");
		Label("No", Button("No", () => ui.ConfirmDialog.SetActive(false), ui.ConfirmDialog).gameObject, "No");
		Button("Menu", () => ui.GotoLevel("Menu"));

		// Every active object gets Awake before any object gets Start, and each pass goes in scene
		// order with parents first.
		Call("Awake");
		Call("Start");
	}

	// One frame: click the visible button of that name or press the key of that name, run every Update, and show the screen.
	public static string Frame(string input) {
		// Pressed is replaced every frame, so a key is down only in the frame of its own line.
		// "Escape" presses that key; an empty line presses none.
		Input.Pressed = Enum.TryParse(input, out KeyCode key) ? new[] { key } : new KeyCode[0];
		// The click runs before Update. Buttons are created before their labels, so Stake, Sound,
		// Yes and No reach the button rather than the same-named label; a name without a Button
		// clicks nothing.
		GameObject.Find(input)?.GetComponent<Button>()?.onClick.Invoke();
		Call("Update");
		return string.Join(" ", GameObject.Scene.Where(o => o.activeInHierarchy).Select(Show).Where(shown => shown != null));
	}

	static string Show(GameObject o) {
		if (o.GetComponent<Text>() != null) {
			return o.name + "=" + o.GetComponent<Text>().text;
		}
		return o.GetComponent<Dice>() != null ? o.name + "=" + o.GetComponent<Image>().sprite.name : null;
	}

	static void Call(string methodName) {
		// Works on a copy, so objects made during the pass don't disturb the loop, and they miss
		// this call.
		foreach (GameObject o in GameObject.Scene.ToArray()) {
			if (o.activeInHierarchy) {
				o.SendMessage(methodName);
			}
		}
	}

	static Text Label(string name, GameObject parent, string text) {
		Text label = new GameObject(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button Button(string name, Action click = null, GameObject parent = null) {
		Button button = new GameObject(name, parent).AddComponent<Button>();
		if (click != null) {
			button.onClick.AddListener(click);
		}
		return button;
	}
}
