using UnityEngine;

/// <summary>
/// An enemy's health. At 0 the enemy is dead and is no longer tagged as an enemy soldier, so it
/// no longer counts. ray and parts are kept for the ragdoll.
/// </summary>
public class enemy_damage : MonoBehaviour {

	public float health = 100f;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public int[] parts;

	public void damage_is (float damage) {
		if (health <= 0)
			return;
		health = Mathf.Max (0f, health - damage);
		if (health <= 0)
			gameObject.tag = "Untagged";
	}
}
