/*
 * Turns a zoom slider and a shoot call into gun actions on the attached GunHanddle, and ignores
 * the slider whenever the GUI mode is not zero.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(FPSController))]
public class FPSInputController : MonoBehaviour
{
	private GunHanddle gunHanddle;

	public Slider zoom_slider;
	private InGameGUI gui_script; 
	private store store_script;
	/// <summary>
	/// Records whether the slider last crossed above the threshold, so Zoom runs once per crossing
	/// rather than every frame.
	/// </summary>
	private bool one_time_called;	
	void Start()
	{
		Screen.lockCursor = false;
		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
		store_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<store>();
	}

	void Awake()
	{
		gunHanddle = GetComponent<GunHanddle>();
	}

	void Update()
	{

		if (gui_script.Mode != 0)
						return;

		// Moving the slider from 0 to 0.5 calls Zoom once, and returning it to 0 calls Zoom again.
		if (zoom_slider.value >= 0.01 && !one_time_called) {
				zoom_pressed ();
				one_time_called = true;
		} else if (zoom_slider.value <= 0.01 && one_time_called) {
				zoom_pressed ();
				one_time_called = false;
		}

	}
	
	public void shoot_pressed()
	{

				gunHanddle.Shoot ();
		// Shooting while the saved tut value is 4 tells the tutorial object to complete.
		if (PlayerPrefs.GetInt ("tut") == 4) {
						GameObject.FindGameObjectWithTag("tutorial").SendMessage("complete_tut");
				}
	}
	
	public void zoom_pressed()
	{

				gunHanddle.Zoom ();

	}

}
