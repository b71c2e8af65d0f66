/*
 * Sets the CanvasScaler reference resolution on Awake from the main camera's aspect ratio. It
 * tests bands from widest to narrowest, and the first band that matches wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasResolution : MonoBehaviour
{

	public CanvasScaler cv;
	// Use this for initialization
	void Awake()
	{
		Vector2 v;

		// Example: a 16:9 screen has an aspect of about 1.78, so it takes this first branch and
		// gets 960x540.
		if (UnityEngine.Camera.main.aspect >= 1.7)
		{
			v = new Vector2(960, 540);
		}
		else if(UnityEngine.Camera.main.aspect >1.6f)
		{
			v = new Vector2(1280, 768);
			
		}else if(UnityEngine.Camera.main.aspect == 1.6f){
			//16:10
			v = new Vector2(1280, 800);
		}else if(UnityEngine.Camera.main.aspect >= 1.5){
			v = new Vector2(960, 640);
		}
		else
		{
			//original 4:3
			v = new Vector2(1024, 768);
		}
		cv.referenceResolution = v;
	}
}
