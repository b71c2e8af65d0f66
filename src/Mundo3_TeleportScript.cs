/*
 * Animated teleport: loads its frames from Resources, fixes its collider radius and scale, and
 * cycles the frames every 0.2 s. Any object entering its trigger, except one tagged linea, is
 * moved to destino and a teleport sound plays.
 */
using UnityEngine;
using System.Collections;

public class Mundo3_TeleportScript : MonoBehaviour {
	Sprite[] sp;
	SpriteRenderer img;
	int spActual;
	public Transform destino;
	void OnDisable(){
		StopCoroutine(AnimarTeleport());
	}
	void Start () {
		img = GetComponent<SpriteRenderer>();
		sp = Resources.LoadAll<Sprite>("Enemigos/teleport");
		// The radius is in the collider's local units, so the 0.75 scale set below shrinks its
		// world size as well.
		CircleCollider2D _circleCollider = GetComponent<CircleCollider2D>();  
   		 _circleCollider.radius = 1.18f;
		transform.localScale = new Vector3(0.75f,0.75f,0.75f);
		spActual = 0;
		StartCoroutine("AnimarTeleport");
	}
	void OnTriggerEnter2D (Collider2D col) {
		if(col.gameObject.tag != "linea"){
			col.transform.position = destino.position;
			MusicManager.instance.Sonido_Teleport();
		}
	}

	//Hacer cambio de sprite en tiempo
	IEnumerator AnimarTeleport(){
		int max= sp.Length;
		while(true){
			if(spActual>=max){
				spActual = 0;
			}
			img.sprite = sp[spActual];
			spActual+=1;
			yield return new WaitForSeconds(0.2f);
		}
	}
} 
