using UnityEngine;

/// <summary>
/// The player's guns, numbered 1 to 3 as in weapon selection (Guns[0] is not used). The chosen
/// one is shown and gets the shoot and zoom presses.
/// </summary>
public class GunHanddle : MonoBehaviour {

	public Gun[] Guns;
	private Gun current_gun;

	void Start () {
		int weapon_no = game_data.Instance.get_ist_weapon_no ();
		for (int i = 1; i < Guns.Length; i++) {
			if (i != weapon_no)
				Guns [i].SetActive (false);
		}
		current_gun = Guns [weapon_no];
		current_gun.SetActive (true);
	}

	public void Shoot () {
		current_gun.Shoot ();
	}

	public void Zoom () {
		current_gun.Zoom ();
	}
}
