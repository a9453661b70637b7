/*
 * Drives a weapon-picker panel. On enable it shows the saved coin total, shows the gun for the
 * weapon number stored in game_data and copies that weapon's stats from PlayerPrefs into
 * game_data. The next and previous buttons cycle current_weapon through 1 to total_weapons.
 * buy_weapon spends coins to unlock and select the gun being shown. Guns are indexed by weapon
 * number, so slot 0 of guns is never used.
 */
using UnityEngine;
using UnityEngine.UI;

public class weapon_selection : MonoBehaviour {

	public GameObject loading_panel;
	public GameObject main_panel;
	public GameObject level_selection_panel;
	int current_weapon;
	int total_weapons = 3;
	public GameObject[] guns;
	public static bool is_weapon_selection = false;

	public Text total_coins_text;
	public GameObject not_enough_coinobj;
	public GameObject store_panel;

	void Awake()
	{
		
	}

	void OnEnable () {
		// Order matters: activate_weapon sets current_weapon, which set_game_data_values then
		// reads.
		show_total_coins ();
		activate_weapon ();
		set_game_data_values ();
	}

	// Use this for initialization
	void Start () {
	}


	public void activate_weapon()
	{
		int current_weapon = game_data.Instance.get_ist_weapon_no();

		for (int i = 1; i < guns.Length; i++) 
		{
			if (i == current_weapon) 
			{
				if(current_weapon < guns.Length)
				guns [current_weapon].SetActive (true);
				else
				{
					current_weapon = 1;
					guns [current_weapon].SetActive (true);

						Debug.Log("guns number is wrongly selected");
				}
			} 
			else 
			{
				guns [i].SetActive (false);
			}
		}

		// Stores the local result in the field that the cycling and buying methods use.
		this.current_weapon = current_weapon;
	}

	public void disable_all()
	{
		for (int i = 1; i < guns.Length; i++) 
		{
			if(guns [i] != null)
			guns [i].SetActive (false);
		}
	}

	public void next_weapon_btn_click()
	{
		guns [current_weapon].SetActive (false);
		current_weapon = current_weapon + 1;
		// Wraps forward: 3 + 1 = 4 exceeds total_weapons and becomes 1.
		if (current_weapon > total_weapons)
			current_weapon = 1;
			
		guns [current_weapon].SetActive (true);
		Camera.main.SendMessage("Click");
	}

	public void prev_weapon_btn_click()
	{
		guns [current_weapon].SetActive (false);
		current_weapon = current_weapon - 1;
		// Wraps backward: 1 - 1 = 0 becomes total_weapons, which is 3.
		if (current_weapon <= 0)
			current_weapon = total_weapons;
		
		guns [current_weapon].SetActive (true);
		Camera.main.SendMessage("Click");
	}

	public void show_total_coins()
	{
		int total_coins = PlayerPrefs.GetInt ("total_coins", 0);
		total_coins_text.text = total_coins.ToString ();
	}

	public void buy_weapon(Text coins_req)
	{
		int total_coins = PlayerPrefs.GetInt ("total_coins", 0);
		// The price is read from the button's label, so that text must be a plain integer or
		// int.Parse throws.
		int reqCoins = int.Parse (coins_req.text);

		if (total_coins >= reqCoins) {
			
			PlayerPrefs.SetInt ("weapons_unlocked_" + current_weapon.ToString(), 1);

			game_data.Instance.set_ist_weapon_no (current_weapon);
			disable_all ();
			activate_weapon ();

			// Coins are taken off only after the unlock flag and the selection are saved and the
			// guns are refreshed.
			total_coins = total_coins - reqCoins;
			PlayerPrefs.SetInt ("total_coins", total_coins);
			show_total_coins ();

		}
		else
		{
			if (not_enough_coinobj != null) {
				not_enough_coinobj.SetActive (true);
			}
		}
		Camera.main.SendMessage("Click");
	}

	public void set_game_data_values()
	{
		game_data.Instance.set_ist_weapon_no (current_weapon);

		// GetInt returns 0 for any weapon with no saved stats.
		game_data.Instance.ist_clip_size = PlayerPrefs.GetInt("weapon_"+current_weapon.ToString()+"_clipsize");
		game_data.Instance.ist_damage = PlayerPrefs.GetInt("weapon_"+current_weapon.ToString()+"_damage");
		game_data.Instance.zoom = PlayerPrefs.GetInt("weapon_"+current_weapon.ToString()+"_zoom");
	}

	public void next_pressed()
	{
		main_panel.SendMessage ("show_rect_banner");
		set_game_data_values ();
		this.gameObject.SetActive (false);
		loading_panel.SetActive (true);
		loading_panel.SendMessage ("start_loading", "1");
		Camera.main.SendMessage("Click");
	}
	public void back_pressed()
	{
		this.gameObject.SetActive (false);
		level_selection_panel.SetActive (true);
		Camera.main.SendMessage("Click");
	}

	public void rate_us_pressed()
	{
		Camera.main.SendMessage("Click");
	}
}
