using UnityEngine;

/// <summary>
/// Shows the HUD's medic and air-strike buttons only while there are packs of them to use.
/// </summary>
public class store_item_controller : MonoBehaviour {

	public GameObject medic_btn;
	public GameObject air_strike_btn;

	public void calculate_variable_values () {
		medic_btn.SetActive (PlayerPrefs.GetInt ("medic_pack_count") > 0);
		air_strike_btn.SetActive (PlayerPrefs.GetInt ("air_strike_count") > 0);
	}
}
