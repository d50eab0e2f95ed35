using UnityEngine;

public class drawstats : MonoBehaviour {

	public GUISkin skin;
	float goodx = Screen.width * 0.74f;
	float goodw = Screen.width * 0.25f;
	float goodh = Screen.height * 0.05f;

	/// <summary>
	/// Recomputed every frame so the panel keeps to the right quarter of the screen after a resize.
	/// </summary>
	void Update () {
		goodx = Screen.width * 0.74f;
		goodw = Screen.width * 0.25f;
		goodh = Screen.height * 0.05f;
	}

	void OnGUI () {
		//normal gui elements
		GUI.skin = skin;
		GUI.skin.button.fontSize = 32;
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.color = Color.black;
				// Missing PlayerPrefs keys read as an empty string or zero.
				GUI.Label(new Rect(goodx, Screen.height * 0.1f, goodw, goodh), "" + PlayerPrefs.GetString("SAVED_username"));
				GUI.Label(new Rect(goodx, Screen.height * 0.16f, goodw, goodh), "Level: " + PlayerPrefs.GetInt("level"));
		GUI.Label(new Rect(goodx, Screen.height * 0.2f, goodw, goodh), "" + PlayerPrefs.GetInt("zombiekills") + " Zombies slayed.");
		GUI.Label(new Rect(goodx, Screen.height * 0.24f, goodw, goodh), "Exp: " + PlayerPrefs.GetInt("exp"));
		}

}
