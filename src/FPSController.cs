using UnityEngine;

/// <summary>
/// The player's look. The view turns by the look input times the sensitivity and its multipliers
/// (which Gun lowers while zoomed), sways a little while Noise is set, and takes recoil and forced
/// turns that wear off. There is no walking in this game, so direction stays zero.
/// </summary>
[RequireComponent(typeof(CharacterMotor))]
public class FPSController : MonoBehaviour {

	public float sensitivity = 1.0f;
	public GameObject[] gun_models;
	[HideInInspector]
	public CharacterMotor motor;
	[HideInInspector]
	public float sensitivityXMult = 1.0f;
	[HideInInspector]
	public float sensitivityYMult = 1.0f;
	[HideInInspector]
	public bool Noise = false;
	[HideInInspector]
	public Vector3 rotationDif;
	[HideInInspector]
	public Vector3 direction = Vector3.zero;

	private float rotation_x;
	private float rotation_y;
	private Vector3 turn;

	void Awake () {
		motor = GetComponent<CharacterMotor> ();
	}

	void Update () {
		float x = Input.GetAxis ("Mouse X") * sensitivity * sensitivityXMult;
		float y = Input.GetAxis ("Mouse Y") * sensitivity * sensitivityYMult;
		if (Noise) {
			x += Mathf.Sin (Time.time * 2.0f) * 0.002f;
			y += Mathf.Cos (Time.time * 1.5f) * 0.002f;
		}
		rotation_x += x;
		rotation_y = Mathf.Clamp (rotation_y + y, -60.0f, 60.0f);
		rotationDif = new Vector3 (-y, x, 0);
		turn = Vector3.Lerp (turn, Vector3.zero, 10.0f * Time.deltaTime);
		transform.localRotation = Quaternion.Euler (-rotation_y + turn.x, rotation_x + turn.y, turn.z);
	}

	// Recoil: the view kicks up and settles back.
	public void Stun (float kick) {
		turn.x -= kick;
	}

	public void CameraForceRotation (Vector3 rotation) {
		turn += rotation;
	}

	// Only the models: the Gun objects stay active, so their Update goes on.
	public void HideGun (bool show) {
		foreach (GameObject model in gun_models)
			model.SetActive (show);
	}
}
