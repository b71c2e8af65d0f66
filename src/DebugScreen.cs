/*
 * Shows each log text as a new UI Text object under the scene object named Canvas, stacking
 * messages downward from a shared static position.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DebugScreen : MonoBehaviour {


	static int posW = -800;
	static float posH = 510;
	//This is a simple screen debug, so I can print the Log in the device screen.

	public static void createMessage(string text, Color color)
	{
		if (text == null) 
		{
			text = string.Empty;
		}

		GameObject obj = new GameObject(text.Replace(" ","-"), typeof(RectTransform));

		Text txt = obj.AddComponent<Text> ();
		txt.text = text;
		Font font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
		txt.font = font;
		txt.color = color;
		txt.alignment = TextAnchor.MiddleCenter;
		txt.fontSize = 15;
		// A scene object named Canvas must exist, since Find returns null otherwise and the next
		// line would then fail.
		GameObject parent = GameObject.Find ("Canvas");
		obj.transform.SetParent (parent.transform);
		txt.rectTransform.sizeDelta = new Vector2 (300,100);
		txt.rectTransform.anchoredPosition = new Vector3 (posW,posH,0);

		// Moves the next message down by half the 100-unit height, so 510 becomes 460; posH is
		// static and never reset.
		posH -= txt.rectTransform.sizeDelta.y/2;
	}
}
