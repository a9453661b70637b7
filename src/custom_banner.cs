using UnityEngine;
using System;


public class custom_banner : MonoBehaviour
{
	public GameObject[] banners;
	GameObject ads_Object;
	// Use this for initialization
	void Start ()
	{
		ads_Object = GameObject.FindGameObjectWithTag ("ads_obj");
		screen_change ();
	}

	public void close_btn_banner ()
	{
		this.gameObject.SetActive (false);
	}

	public void screen_change ()
	{

		if (ads_Object != null && ads_Object.GetComponent<Fb_custom_banner> ().is_loaded_fb_custom_banner)
			return;

		for (int i = 0; i < banners.Length; i++) {
			banners [i].SetActive (false);
		}
		int random_num = UnityEngine.Random.Range (0, banners.Length);
		banners [random_num].SetActive (true);
	}

	void OnDisable ()
	{
		StopAllCoroutines ();
	}

	void OnApplicationQuit ()
	{
		StopAllCoroutines ();
	}

	public void more_game_pressed_1 ()
	{
		Application.OpenURL (links.more_games_link1);
	}

#if UNITY_ANDROID && !UNITY_EDITOR || UNITY_IOS

	public void open_link (string pkg_id)
	{
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=" + pkg_id);
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
		}
	}

#endif

}
