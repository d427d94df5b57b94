/*
 * Shows only the most recently logged message as a skinned label in a 400 by 500 area at the
 * bottom right, and also writes it to the Unity console.
 */
using UnityEngine;
using EvbetroStudios.GuiTools;

public class ButicatLogger : MonoBehaviour {
	private Rect ingameLogArea;
	private string text;
	public GUISkin mySkin;

	private static ButicatLogger instance;

	void Awake () {
		instance = this;
		ingameLogArea = GuiHelper.GetAlignedArea(400, 500, ScreenAlignment.BottomRight, true);
	}

	void OnGUI () {
		GUI.skin = mySkin;
		GUI.Label(ingameLogArea, text);
	}

	// Static function called from anywhere
	public static void Log (string text) {
		instance.text = text;
		Debug.Log(text);
	}
}
