/*
 * Shows the saved username, level, zombie kill count and experience as black labels in the upper
 * right, read from PlayerPrefs on every GUI pass.
 */
using UnityEngine;

public class drawstats : MonoBehaviour {

	public GUISkin skin;
	float labelX = Screen.width * 0.74f;
	float labelWidth = Screen.width * 0.25f;
	float labelHeight = Screen.height * 0.05f;

	void Update () {
		// Recomputed each frame so labels track screen size changes; at 1920 pixels wide the
		// column starts at x 1420.8 and is 480 wide.
		labelX = Screen.width * 0.74f;
		labelWidth = Screen.width * 0.25f;
		labelHeight = Screen.height * 0.05f;
	}

	void OnGUI () {
		//normal gui elements
		GUI.skin = skin;
		GUI.skin.button.fontSize = 32;
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.color = Color.black;
				GUI.Label(new Rect(labelX, Screen.height * 0.1f, labelWidth, labelHeight), "" + PlayerPrefs.GetString("SAVED_username"));
				GUI.Label(new Rect(labelX, Screen.height * 0.16f, labelWidth, labelHeight), "Level: " + PlayerPrefs.GetInt("level"));
		GUI.Label(new Rect(labelX, Screen.height * 0.2f, labelWidth, labelHeight), "" + PlayerPrefs.GetInt("zombiekills") + " Zombies slayed.");
		GUI.Label(new Rect(labelX, Screen.height * 0.24f, labelWidth, labelHeight), "Exp: " + PlayerPrefs.GetInt("exp"));
		}

}
