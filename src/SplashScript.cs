using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashScript : MonoBehaviour
{

	public Image img;
	public float waitTimer;
	public float fadeInTime;
	public float fadeOutTime;
	public Slider barraCarga;
	AsyncOperation async;
	// Use this for initialization
	void Start()
	{
		// Scene 1 loads in the background but is not activated until the ads have loaded.
		async = SceneManager.LoadSceneAsync(1);

		async.allowSceneActivation = false;
		img.canvasRenderer.SetAlpha(0.1f);
		FadeIn();
		StartCoroutine("DisplayLoadingScreen");
	}

	void FadeIn()
	{
		img.CrossFadeAlpha(1f, fadeInTime, false);
	}

	void FadeOut()
	{
	}

	IEnumerator DisplayLoadingScreen()
	{
		// Progress stops at 0.9 while activation is held, so the bar shows it over 0.9 and is full
		// once the scene has loaded.
		while (barraCarga.value<1)
		{
			barraCarga.value = async.progress/0.9f;
			yield return null;

		}
		//valor final
		barraCarga.value -= 0.1f;

		yield return StartCoroutine("CargaInterstitial");

	}

	IEnumerator CargaInterstitial()
	{
		while (ManagerAdControler.instance.primeraCarga < ManagerAdControler.instance.maxCarga)
		{
			yield return null;
		}
		barraCarga.value = 1;
		async.allowSceneActivation = true;
	}
}
