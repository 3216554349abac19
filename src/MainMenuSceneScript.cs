using UnityEngine;

// The main menu's script; the menu's screen is not part of this project.
public class MainMenuSceneScript : MonoBehaviour {

	public static bool disableButtons;
}
