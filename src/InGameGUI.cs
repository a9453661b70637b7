using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD during play: the rocket count, the no-rockets notice and the store button. Mode is 0
/// while playing and 1 while the in-game store is open.
/// </summary>
public class InGameGUI : MonoBehaviour {

	[HideInInspector]
	public int Mode = 0;
	public GameObject hud;
	public GameObject store_panel;
	public GameObject no_rockets_notice;
	public Text rocket_text;

	void Update () {
		Mode = store_panel.activeSelf ? 1 : 0;
	}

	public void update_rocket_value (int rockets) {
		rocket_text.text = rockets.ToString ();
		if (rockets > 0)
			no_rockets_notice.SetActive (false);
	}

	public void rocket_used () {
		PlayerPrefs.SetInt ("rocket_count", Mathf.Max (0, PlayerPrefs.GetInt ("rocket_count") - 1));
	}

	public void rocket_finished () {
		no_rockets_notice.SetActive (true);
	}

	// The store's back and play return to the HUD handed in here.
	public void store_btn_pressed () {
		hud.SetActive (false);
		store_panel.SetActive (true);
		store_panel.SendMessage ("set_prev_panel", hud);
		Camera.main.SendMessage ("Click");
	}
}
