using UnityEngine;

public class store_selection : MonoBehaviour {
	public GameObject Panel1;
	public GameObject Panel2;
	public GameObject Panel3;
	public GameObject weapon_sel_panel;
	public GameObject nec_panel;
	public GameObject loading_panel;
	bool is_game_play;
	int total_coins;
	int total_medi_pack;
	int total_air_strike_pack;
	int total_rocket_pack;
	GameObject prev_panel;
	GameObject prev_panel_for_header; // if come from header selection.... back_pressed() will go to head panel and it is using prev_panel. Using this variable, it can be remembered where it oriiginated from to actually go that panel instead of 

	// Use this for initialization
	void Start () {
		Panel2.SetActive (true);
		// A "Player"-tagged object means the store was opened during play. Only then is time
		// paused, and back or play returns to prev_panel.
		if (GameObject.FindGameObjectWithTag ("Player") != null) {
			is_game_play = true;
		}
		get_count_of_items ();
		if (is_game_play) {
			Time.timeScale = 0;
		}
	}
	void OnEnable(){
		if (is_game_play) {
			Time.timeScale = 0;
		}
		get_count_of_items ();
	}
    /// <summary>
    /// Time is always restored to 1 on close, even outside play.
    /// </summary>
    void OnDisable(){
		Time.timeScale = 1;
    }
	public void play_btn_pressed(){
		if (is_game_play) {
			GameManager gm =  FindObjectOfType<GameManager>();
			if(gm.is_game_ended()){
				gameObject.SetActive(false);
				loading_panel.SetActive (true);
				loading_panel.SendMessage ("start_loading_loaded");
			}
			else{
				// prev_panel is set only by set_prev_panel; if it was never set, this throws.
				prev_panel.SetActive (true);
				gameObject.SetActive (false);
			}
		}
		else {
			loading_panel.SetActive (true);
			loading_panel.SendMessage ("start_loading", "1");
			gameObject.SetActive (false);
		}
		Camera.main.SendMessage("Click");
	}
	public void buy_medic_pack(GameObject obj_clicked){
		purchase_meta bc = obj_clicked.GetComponent<purchase_meta> ();
		// get attribute
		int no_of_items = bc.number_of_items;
		// getting price
		int price = bc.price;
		// Coins are reread before the compare. A price equal to the coins is allowed and leaves 0.
		total_coins = PlayerPrefs.GetInt ("total_coins");
		//deducing money for each purchase
		if ( total_coins >= price) {
			total_coins = total_coins - price;
			//updating and setting intital values for storage values   storage also contains
			PlayerPrefs.SetInt ("total_coins", total_coins);
			// The pack count is the value cached by the last get_count_of_items. For example, 3
			// cached plus number_of_items 5 saves 8.
			total_medi_pack = total_medi_pack + no_of_items;
			PlayerPrefs.SetInt ("medic_pack_count", total_medi_pack);
			get_count_of_items();
		} 
		else {
			nec_panel.SetActive(true);
			// nec_panel is given this panel so it can return here.
			nec_panel.SendMessage("set_prev_panel",gameObject);
		}
		Camera.main.SendMessage("Click");
    }


	public void buy_air_strike_pack(GameObject obj_clicked){
		purchase_meta bc = obj_clicked.GetComponent<purchase_meta> ();
		int no_of_items = bc.number_of_items;
		int price = bc.price;
		total_coins = PlayerPrefs.GetInt ("total_coins");
		if (total_coins >= price) {
			//updating and setting intital values for storage values   storage also contains
			total_coins = total_coins - price;
			PlayerPrefs.SetInt ("total_coins", total_coins);
			total_air_strike_pack = total_air_strike_pack + no_of_items;
			PlayerPrefs.SetInt ("air_strike_count", total_air_strike_pack);
			get_count_of_items();
		} 
		else {
			nec_panel.SetActive(true);
			nec_panel.SendMessage("set_prev_panel",gameObject);
		}
		Camera.main.SendMessage("Click");
	}

	public void buy_armour_pack(GameObject obj_clicked){
		purchase_meta bc = obj_clicked.GetComponent<purchase_meta> ();
		int price = bc.price;
		// This compares against the total_coins cached by the last refresh or purchase.
		if (total_coins >= price) {
			//updating and setting intital values for storage values   storage also contains
			total_coins = total_coins - price;
			PlayerPrefs.SetInt ("total_coins", total_coins);
			// A purchase always saves armour_selected as 0 and armour_equipped as 1.
			PlayerPrefs.SetInt ("armour_selected", 0);
			PlayerPrefs.SetInt ("armour_equipped",1);
		
			get_count_of_items();
		} 
		else {
			nec_panel.SetActive(true);
			nec_panel.SendMessage("set_prev_panel",gameObject);
		}
		Camera.main.SendMessage("Click");
	}
	public void buy_rocket_pack(GameObject obj_clicked){
		total_coins = PlayerPrefs.GetInt ("total_coins");
		purchase_meta bc = obj_clicked.GetComponent<purchase_meta> ();
		int no_of_items = bc.number_of_items;
		int price = bc.price;
		if (total_coins >= price) {
			//updating and setting intital values for storage values   storage also contains
			total_coins = total_coins - price;
			PlayerPrefs.SetInt ("total_coins", total_coins);
			total_rocket_pack = total_rocket_pack + no_of_items;
			PlayerPrefs.SetInt ("rocket_count", total_rocket_pack);
			get_count_of_items();
			// During play, the "gun"-tagged object must exist. It is told to update_rocket so the
			// new count applies at once.
			if ( is_game_play) {
				GameObject.FindGameObjectWithTag("gun").SendMessage("update_rocket");
			}

		} 
		else {
			nec_panel.SetActive(true);
			nec_panel.SendMessage("set_prev_panel",gameObject);
		}
        Camera.main.SendMessage("Click");
	}
	public void back_pressed(){
		if (is_game_play) {
			prev_panel.SetActive (true);
			gameObject.SetActive (false);
		} else if (prev_panel_for_header != null) {
			if(prev_panel_for_header.activeInHierarchy){
				prev_panel_for_header.SetActive(true);
				gameObject.SetActive(false);
			}
			else{
				weapon_sel_panel.SetActive(true);
				gameObject.SetActive (false);
				Camera.main.SendMessage("Click");
			}
		}
		else{
			weapon_sel_panel.SetActive(true);
			gameObject.SetActive (false);
			Camera.main.SendMessage("Click");
		}
	}
	//function will be called when ever coins is updated to update coin anount
	// instead of wasting time updating every frame, it will be called whenever there is a change
	//a bit time consuming in huge number of text files but will be very sufficeint to be called when change occur else dont change
	public void get_count_of_items(){
		total_coins = PlayerPrefs.GetInt ("total_coins");
		total_medi_pack = PlayerPrefs.GetInt ("medic_pack_count");
		total_air_strike_pack = PlayerPrefs.GetInt ("air_strike_count");
		total_rocket_pack = PlayerPrefs.GetInt ("rocket_count");
		// FindObjectsOfType finds only active labels. Hidden ones refresh through their own
		// OnEnable.
		show_values[] sv =  FindObjectsOfType<show_values>();
		foreach (show_values obj in sv) {
			obj.show();
		}
		if (is_game_play) {
			// A store_item_controller must exist during play, or this throws.
			store_item_controller ic =  FindObjectOfType<store_item_controller>();
			ic.calculate_variable_values();
		}
	}
	//setting prev panel  //its actually used by other panel that is medic -----------> airstrike buy. even though it should have been in strike partial. but it istead in main
	//  use case is like we have opned storage from main page, and when we try to buy things, in there will be a afjustment to immediate previous panel
	public void set_prev_panel(GameObject obj){
		prev_panel = obj;
	}
	/// <summary>
	/// After each tab switch, exactly one of the three panels stays active.
	/// </summary>
	public void on_panel1(){
		Panel2.SetActive(true);
		Panel1.SetActive(false);
		Panel3.SetActive(false);

		
	}
	public void on_panel2(){
		Panel2.SetActive(false);
		Panel1.SetActive(true);
		Panel3.SetActive(false);
		
	}
	public void on_panel3(){
		Panel1.SetActive(false);
		Panel2.SetActive(false);
		Panel3.SetActive(true);
		
	}
	public void prev_panel_rec(GameObject obj){
		prev_panel_for_header = obj;
	}

}
