using UnityEngine;

/// <summary>
/// The player's motor: holds the CharacterController that Gun reads the speed from.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour {

	[HideInInspector]
	public CharacterController controller;

	void Awake () {
		controller = GetComponent<CharacterController> ();
	}
}
