using UnityEngine;

/// <summary>
/// Chooses the golden bullet: the shot at the last enemy left.
/// </summary>
public class bullet_manager : MonoBehaviour {

	public static bullet_manager Instance;

	void Awake () {
		Instance = this;
	}

	public bool should_golden_bullet (GameObject target) {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("enemy_soldier");
		return enemies.Length == 1 && target.transform.root.gameObject == enemies [0];
	}
}
