using UnityEngine;

/// <summary>
/// The round in the game scene: the level being played and whether the round is over.
/// </summary>
public class GameManager : MonoBehaviour {

	public static int level_no;
	public static int head_shot_count;

	public bool is_game_ended () {
		player_health player = GameObject.FindGameObjectWithTag ("Player").GetComponent<player_health> ();
		return GameObject.FindGameObjectsWithTag ("enemy_soldier").Length == 0 || player.health <= 0;
	}
}
