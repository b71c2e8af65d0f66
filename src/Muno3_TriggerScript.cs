/*
 * On a ball collision, either starts the AnimTrigger animation once, marking itself active, or
 * raises the trigger event directly when hayAnim is off.
 */
using UnityEngine;
using UnityEngine.UI;


public class Muno3_TriggerScript : MonoBehaviour {
	bool isActivo = false;
	public bool hayAnim;
	void OnCollisionEnter2D (Collision2D other){
		if(other.gameObject.tag=="ball" && isActivo == false){
			if(hayAnim){
				isActivo=true;
				gameObject.GetComponent<AnimTrigger>().IniciarAnimTrigger();
			}else{
				EventManagerLevels.ActivarTrigger();
			}
		}
	}
}
