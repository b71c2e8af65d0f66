/*
 * Level script that moves two objects back and forth along straight paths once the map starts
 * moving, and reveals a hidden trigger object when a trigger fires. Event handlers are subscribed
 * in OnEnable and removed in OnDisable, which also stops the move and delay coroutines. Start
 * reads the path ends from four marker objects before calling the base level start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Mundo3_NivelMover_2_Objetos_Script : LevelScript {
	public GameObject aparicionTrigger;
	public bool hayRetraso;
	public float timerRetraso;

	public float duracionMovement;
	public GameObject puntoA;   
	public GameObject puntoB;   
	public GameObject puntoA_h;   
	public GameObject puntoB_h;   
	Vector2 pA;         
	Vector2 pB;         

	public GameObject mover;
	public GameObject hoyo;

	public Vector2 pHoyoA;   
	public Vector2 pHoyoB;   

	Coroutine ct;
	Coroutine ct_1;
	IEnumerator RutinaMover()
	{
		// t runs from 0 to 1 over duracionMovement seconds; with duracionMovement 2, t grows each
		// frame by half of that frame's deltaTime.
		float rate = 1.0f/duracionMovement;
		float t = 0.0f;
		yield return new WaitForSeconds(0.3f);
		while (true){
			while (t < 1.0f)
			{
				t += Time.deltaTime * rate;
				mover.transform.position = new Vector2(Mathf.Lerp(pA.x, pB.x, t),Mathf.Lerp(pA.y, pB.y, t));
				hoyo.transform.position = new Vector2(Mathf.Lerp(pHoyoA.x, pHoyoB.x, t),Mathf.Lerp(pHoyoA.y, pHoyoB.y, t));
				yield return true;
			}
			// After each leg both paths swap their ends and t resets, so the next leg runs back
			// the other way, repeating until Detener stops the coroutine.
			if (t>=1.0f)
			{
				Vector2 tempPunto = pA;
				pA = pB;
				pB = tempPunto; 
				tempPunto = pHoyoA;
				pHoyoA = pHoyoB;
				pHoyoB = tempPunto;
				t = 0.0f;
			}
		}
	}

	void OnEnable(){
		EventManagerLevels.onActivarTrigger += NextTrigger;
		EventManagerLevels.onDetenerMapa += Detener;
		EventManagerLevels.onInitMove += IniciarMovimientoMapa;
	}
	void OnDisable(){
		EventManagerLevels.onActivarTrigger -= NextTrigger;
		EventManagerLevels.onDetenerMapa -= Detener;
		EventManagerLevels.onInitMove -= IniciarMovimientoMapa;
		Detener();
	}

	new void Start () {
		aparicionTrigger.SetActive(false);
		pA=puntoA.transform.position;
		pB=puntoB.transform.position;
		// The hole path comes from puntoA_h and puntoB_h.
		pHoyoA=puntoA_h.transform.position;
		pHoyoB=puntoB_h.transform.position;
		base.Start();
	}
	public void NextTrigger(){
		if(hayRetraso){
			ct_1 = StartCoroutine(Esperar());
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
		if(ct_1!=null){
			StopCoroutine(ct_1);
			ct_1 = null;
		}
	}
	void IniciarMovimientoMapa(){
		ct = StartCoroutine("RutinaMover");
	}
}
