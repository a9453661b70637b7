using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Label for one saved counter chosen by type. Values are reread from PlayerPrefs each time show
/// runs, so the text follows purchases made elsewhere.
/// </summary>
public class show_values : MonoBehaviour {

	public value_type type;
	int coins_count;

	int medic;
	int airstrike;
	int rocket;
	public Text text;
	int total_str;

	public enum value_type {
		coins,
		stars,
		medic,
		airstrike,
		rocket
	}
	// Use this for initialization
	void Awake () {
		coins_count = PlayerPrefs.GetInt ("total_coins");
		airstrike = PlayerPrefs.GetInt ("air_strike_count");
		medic = PlayerPrefs.GetInt ("medic_pack_count");
		rocket = PlayerPrefs.GetInt ("rocket_count");
		show ();
	}
	void Start () {
		show ();
	}

	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Refreshes whenever the label is shown again, because counts may change while it is hidden.
	/// </summary>
	void OnEnable(){
		show ();
	}
	public void show(){
		if (type == value_type.coins) {
			coins_count = PlayerPrefs.GetInt ("total_coins");
			text.text = coins_count.ToString ();
		} 
		else if (type == value_type.airstrike) {
			airstrike = PlayerPrefs.GetInt ("air_strike_count");
			text.text = airstrike.ToString ();
				
		} 

		else if (type == value_type.medic) {
			medic = PlayerPrefs.GetInt ("medic_pack_count");
			text.text = medic.ToString ();
		} 

		else if (type == value_type.rocket) {
			rocket = PlayerPrefs.GetInt ("rocket_count");
			text.text = rocket.ToString ();
		}
		else if (type == value_type.stars) {
			cal_stars ();
			text.text = total_str.ToString ();
		}
		else {
			Debug.Log("select your type");
		}

	}
	//Calculation for stars
	public void  cal_stars(){
		// Each of the three saved strings is read at indexes 1 to 30, as far as it reaches, so an
		// empty one (a fresh install) adds nothing. A non-digit character adds -1. For example,
		// '3','2','1' at indexes 1 to 3 add 6.
		int totalNumberOfLevels = 30;
		int stars = 0;


		string ValuesToStr = PlayerPrefs.GetString("stars_value1"); 
		for (int i = 1; i <=  totalNumberOfLevels && i < ValuesToStr.Length;i++) {
			char c = ValuesToStr[i]; 
			int k = (int)char.GetNumericValue(c);
			stars  =  stars + k;
		}
		ValuesToStr = PlayerPrefs.GetString("stars_value2"); 
		for (int i = 1; i <=  totalNumberOfLevels && i < ValuesToStr.Length;i++) {
			char c = ValuesToStr[i]; 
			int k = (int)char.GetNumericValue(c);
			stars  =  stars + k;
		}
		ValuesToStr = PlayerPrefs.GetString("stars_value3"); 
		for (int i = 1; i <=  totalNumberOfLevels && i < ValuesToStr.Length;i++) {
			char c = ValuesToStr[i]; 
			int k = (int)char.GetNumericValue(c);
			stars  =  stars + k;
		}
		total_str = stars;
	}
}
