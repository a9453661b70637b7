using UnityEngine;

/// <summary>
/// Identifies an enemy held under the crosshair while zoomed: after identify_time seconds it is
/// identified and its label shows.
/// </summary>
public class identity_shower : MonoBehaviour {

	public GameObject identity_label;
	public float identify_time = 2.0f;
	private float timer;
	private bool identifying;
	private bool identified;

	void Update () {
		if (!identifying)
			return;
		timer += Time.deltaTime;
		if (timer >= identify_time) {
			identifying = false;
			identified = true;
			identity_label.SetActive (true);
		}
	}

	public void start_visibility_timer () {
		timer = 0;
		identifying = true;
	}

	public void discard_timer () {
		identifying = false;
	}

	public bool identifying_or_not () {
		return identifying;
	}

	public bool identified_or_not () {
		return identified;
	}
}
