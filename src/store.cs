using UnityEngine;

/// <summary>
/// Marks the in-game GUI that holds the store; FPSInputController looks it up.
/// </summary>
public class store : MonoBehaviour {
}
