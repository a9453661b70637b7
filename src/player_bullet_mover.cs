using UnityEngine;

/// <summary>
/// A bullet that flies to target and is gone there. The golden bullet is also given the enemy it
/// was shot at, and kills it when it arrives.
/// </summary>
public class player_bullet_mover : MonoBehaviour {

	[HideInInspector]
	public GameObject target_object;
	[HideInInspector]
	public float damage_is;
	[HideInInspector]
	public Vector3 target;
	public float speed = 200.0f;
	private GameObject golden_target;

	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
		if (transform.position != target)
			return;
		if (golden_target != null) {
			enemy_damage enemy = golden_target.GetComponentInParent<enemy_damage> ();
			enemy.damage_is (enemy.health);
		}
		Destroy (gameObject);
	}

	public void set_final_target (Vector3 point) {
		target = point;
	}

	public void set_final_gb (GameObject enemy) {
		golden_target = enemy;
	}
}
