using UnityEngine;

/// <summary>
/// The not-enough-coins panel. Its back button hides it and shows again the panel it was opened
/// from, when that panel was handed in.
/// </summary>
public class not_enough_coins : MonoBehaviour {

	GameObject prev_panel;

	public void set_prev_panel (GameObject obj) {
		prev_panel = obj;
	}

	public void back_pressed () {
		gameObject.SetActive (false);
		if (prev_panel != null)
			prev_panel.SetActive (true);
		prev_panel = null;
		Camera.main.SendMessage ("Click");
	}
}
