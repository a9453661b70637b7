using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's health, shown on the HUD: lowered by make_damage, never below 0.
/// </summary>
public class player_health : MonoBehaviour {

	public float health = 100f;
	public Text health_text;

	public void make_damage (float damage) {
		health = Mathf.Max (0f, health - damage);
		health_text.text = health.ToString ();
	}
}
