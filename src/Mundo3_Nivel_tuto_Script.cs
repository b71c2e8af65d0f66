/*
 * Tutorial level script that reveals two hidden trigger objects in order: the first trigger event
 * shows aparicionTrigger, the second shows aparicionTrigger_1, and later events only increase the
 * counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mundo3_Nivel_tuto_Script : LevelScript {
	public GameObject aparicionTrigger;
	public GameObject aparicionTrigger_1;
	int contTrigger;
	void OnEnable(){
		EventManagerLevels.onActivarTrigger += NextTrigger;
	}
	void OnDisable(){
		EventManagerLevels.onActivarTrigger -= NextTrigger;
	}
	new void Start () {
		aparicionTrigger.SetActive(false);
		aparicionTrigger_1.SetActive(false);
		base.Start();
	}
	public void NextTrigger(){
		if(contTrigger==0){
			aparicionTrigger.SetActive(true);
		}else if(contTrigger==1){
			aparicionTrigger_1.SetActive(true);
		}
		contTrigger+=1;
	}
}
