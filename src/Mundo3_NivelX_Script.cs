/*
 * Level script that hides a trigger object at start and shows it whenever a trigger fires, either
 * at once or after timerRetraso seconds when hayRetraso is set. A map-stop event or disabling the
 * component cancels a pending delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Mundo3_NivelX_Script : LevelScript {
	public GameObject aparicionTrigger;
	public bool hayRetraso;
	public float timerRetraso;

	Coroutine ct;
	void OnEnable(){
		EventManagerLevels.onActivarTrigger += NextTrigger;
		EventManagerLevels.onDetenerMapa += Detener;
	}
	void OnDisable(){
		EventManagerLevels.onActivarTrigger -= NextTrigger;
		EventManagerLevels.onDetenerMapa -= Detener;
		Detener();
	}

	new void Start () {
		aparicionTrigger.SetActive(false);
		base.Start();
	}
	public void NextTrigger(){
		if(hayRetraso){
			ct = StartCoroutine(Esperar());
		}else{
			aparicionTrigger.SetActive(true);
		}
	}
	IEnumerator Esperar(){
		yield return new WaitForSeconds(timerRetraso);
		aparicionTrigger.SetActive(true);
	}
	void Detener(){
		if(ct!=null){
			StopCoroutine(ct);
			ct = null;
		}
	}
}
