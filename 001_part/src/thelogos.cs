/*
 * Draws two logo buttons in the bottom-left corner, and clicking either one opens its linked web
 * page.
 */
using System;
using UnityEngine;

[Serializable]
public class thelogos : MonoBehaviour
{
	public Texture2D waspTexture;
	public Texture2D GARROVIATexture;
	public GUISkin mySkin;
	public void OnGUI()
	{
		GUI.skin = mySkin;
		// Screen.height - 90 places the 80-pixel-tall buttons 10 pixels above the bottom edge.
		if(GUI.Button(new Rect(10, Screen.height - 90, 80, 80), waspTexture))
			Application.OpenURL("http://partner-one.example/");
		if(GUI.Button(new Rect(100, Screen.height - 90, 104, 80), GARROVIATexture))
			Application.OpenURL("http://partner-two.example/projects/telescope/");
	}
}
