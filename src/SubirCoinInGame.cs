/*
 * Shows a floating "+points" text that rises, grows and fades, then shows the coin total. Both
 * entry methods share one coroutine handle and the isRutineActive flag: a new call stops a running
 * effect, resets colour, position and font size, and starts afresh. The in-game effect ends by
 * hiding the coin object and setting Time.timeScale to 0, while the menu effect first sets it to
 * 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SubirCoinInGame : MonoBehaviour {
	public GameObject coinObject;
    public Text txtComboPoint;
	Coroutine rutineCombo;
	bool isRutineActive;
	public float timeTotal;
	public int maxFont;
	public float speed;
	public Vector3 direction;
	public Vector3 initPos;
	public int initFont;

	public RectTransform rectTxtCombo;
	void OnDisable(){
		if(rutineCombo!=null){
			StopCoroutine(rutineCombo);
		}
	}
	void Start(){
		initPos = rectTxtCombo.anchoredPosition;
	}
	//Points + combo
	public void ActivarTxtCombo(int p){
		coinObject.SetActive(true);
		// Captures the position only while no combo runs, so a call made mid-animation keeps the
		// original start.
		if(!isRutineActive)
			initPos = rectTxtCombo.anchoredPosition;
		if(isRutineActive){
			if(rutineCombo!=null){
				StopCoroutine(rutineCombo);
			}
		}
		isRutineActive = false;
		txtComboPoint.color = new Color(txtComboPoint.color.r,txtComboPoint.color.g,txtComboPoint.color.b,1);
		rectTxtCombo.anchoredPosition = initPos;
		txtComboPoint.fontSize = initFont;
		txtComboPoint.text = "+"+p;
		txtComboPoint.enabled = true;
		rutineCombo = StartCoroutine(EfectoComboTxt());
	}
	public IEnumerator EfectoComboTxt(){
		// The step is taken from the first frame's deltaTime and applied unchanged on every later
		// frame.
		float translation = speed*Time.deltaTime;
		float currentTime = 0;
		isRutineActive = true;
		while (currentTime<timeTotal){
			txtComboPoint.rectTransform.transform.Translate(direction * translation);
			// Font grows by one point per frame until maxFont; from initFont 20 and maxFont 30 it
			// stops after ten frames.
			if(txtComboPoint.fontSize<maxFont){
				txtComboPoint.fontSize+=1;
			}
			// Alpha drops by deltaTime/timeTotal per frame, so it falls by about 1 over timeTotal
			// seconds, matching the loop length.
			txtComboPoint.color = new Color(txtComboPoint.color.r,txtComboPoint.color.g,txtComboPoint.color.b,txtComboPoint.color.a - Time.deltaTime/timeTotal);
			currentTime+=Time.deltaTime;
			yield return null;
		}
		txtComboPoint.color = new Color(txtComboPoint.color.r,txtComboPoint.color.g,txtComboPoint.color.b,1);
		rectTxtCombo.anchoredPosition = initPos;
		txtComboPoint.text = StaticValues.coins.ToString();

		// The coin total stays visible for 1.5 s of scaled time before the text and coin object
		// are hidden.
		yield return new WaitForSeconds(1.5f);
		txtComboPoint.enabled = false;
		isRutineActive = false;
		coinObject.SetActive(false);
		// Stops scaled time until something restores it, such as EfectoComboTxtMENU.
		Time.timeScale = 0f;
	}

	//MENU
	public void ActivarTxtComboMENU(int p){
		if(!isRutineActive)
			initPos = rectTxtCombo.anchoredPosition;
		if(isRutineActive){
			if(rutineCombo!=null){
				StopCoroutine(rutineCombo);
			}
		}
		isRutineActive = false;
		txtComboPoint.color = new Color(txtComboPoint.color.r,txtComboPoint.color.g,txtComboPoint.color.b,1);
		rectTxtCombo.anchoredPosition = initPos;
		txtComboPoint.fontSize = initFont;
		txtComboPoint.text = "+"+p;
		txtComboPoint.enabled = true;
		rutineCombo = StartCoroutine(EfectoComboTxtMENU());
	}
	public IEnumerator EfectoComboTxtMENU(){
		// Unpauses first, because the scaled waits and deltaTime below would not advance at
		// timeScale zero. This frame's deltaTime is still the paused one, so the step is unscaled.
		Time.timeScale = 1f;
		float translation = speed*Time.unscaledDeltaTime;
		float currentTime = 0;
		isRutineActive = true;
		while (currentTime<timeTotal){
			txtComboPoint.rectTransform.transform.Translate(direction * translation);
			if(txtComboPoint.fontSize<maxFont){
				txtComboPoint.fontSize+=1;
			}
			txtComboPoint.color = new Color(txtComboPoint.color.r,txtComboPoint.color.g,txtComboPoint.color.b,txtComboPoint.color.a - Time.deltaTime/timeTotal);
			currentTime+=Time.deltaTime;
			yield return null;
		}
		txtComboPoint.color = new Color(txtComboPoint.color.r,txtComboPoint.color.g,txtComboPoint.color.b,1);
		rectTxtCombo.anchoredPosition = initPos;
		txtComboPoint.fontSize = initFont;
		txtComboPoint.text = StaticValues.coins.ToString();
		// Unlike the in-game effect, the text stays enabled and timeScale is left at 1 when this
		// ends.
		yield return new WaitForSeconds(1.5f);
		isRutineActive = false;
		
	}
}
