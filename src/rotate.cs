using UnityEngine;

/// <summary>
/// Spins its object about its own axis, speed degrees a second.
/// </summary>
public class rotate : MonoBehaviour {

	public float speed;

	void Update () {
		transform.Rotate (0, 0, speed * Time.deltaTime);
	}
}
