/*
 * Setting Value swaps the Image sprite to Faces[Value - 1], so Faces needs a sprite for each face
 * from 1 upward.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dice : MonoBehaviour {

	public int _value = 1;
	public int Value {
		get {
			return _value;
		}
		set {
			_value = value;
			_updateFace();
		}
	}

	public Sprite[] Faces;

	void _updateFace() {
		GetComponent<Image> ().sprite = Faces[_value - 1];
	}
}
