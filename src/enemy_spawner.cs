using UnityEngine;

/// <summary>
/// The enemies' spawner; Gun only keeps a field of this type.
/// </summary>
public class enemy_spawner : MonoBehaviour {
}
