using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading panel: loads the game scene, or ends the round and goes back to the menu, which
/// then opens weapon selection.
/// </summary>
public class loading : MonoBehaviour {

	public void start_loading (string scene) {
		SceneManager.LoadScene (scene);
	}

	public void start_loading_loaded () {
		GameManager1.make_weapon_selection = true;
		SceneManager.LoadScene ("menu");
	}
}
