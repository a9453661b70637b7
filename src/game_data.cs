using UnityEngine;

/// <summary>
/// The chosen weapon and its stats, kept across scene loads: weapon selection fills them and Gun
/// reads them in the game scene.
/// </summary>
public class game_data : MonoBehaviour {

	public static game_data Instance;
	public int ist_clip_size;
	public int ist_damage;
	public int zoom;

	// Base stats of weapons 1 to 3: clip size, damage, zoom. weapon_selection reads them from
	// PlayerPrefs, so they are saved there once, on the first start.
	static readonly int[,] base_stats = { { 5, 80, 2 }, { 2, 40, 0 }, { 1, 300, 0 } };

	void Awake () {
		if (Instance != null) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (gameObject);
		for (int i = 1; i <= 3; i++) {
			string weapon = "weapon_" + i.ToString ();
			if (!PlayerPrefs.HasKey (weapon + "_clipsize")) {
				PlayerPrefs.SetInt (weapon + "_clipsize", base_stats [i - 1, 0]);
				PlayerPrefs.SetInt (weapon + "_damage", base_stats [i - 1, 1]);
				PlayerPrefs.SetInt (weapon + "_zoom", base_stats [i - 1, 2]);
			}
		}
	}

	public int get_ist_weapon_no () {
		return PlayerPrefs.GetInt ("ist_weapon_no", 1);
	}

	public void set_ist_weapon_no (int weapon_no) {
		PlayerPrefs.SetInt ("ist_weapon_no", weapon_no);
	}
}
