/*
 * Plays a sprite sequence once on request, then plays the trigger sound, spawns the die particle
 * effect at this position, raises EventManagerLevels.ActivarTrigger and destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class AnimTrigger : MonoBehaviour {
	public SpriteRenderer img;
	ParticleSystem particle;
	public ParticleSystem die;
	public Sprite[] triggerSP;
	public float timerAnim = 0.25f;
	int cFrame;
	public int minNormal;
	public int maxNormal;

	void OnDisable(){
		StopCoroutine(AnimarTrigger());
	}
	void Start(){
		img = GetComponent<SpriteRenderer>();
		// Replaces any inspector value with the sprite count, which bounds the frame loop below.
		maxNormal = triggerSP.Length;
		img.sprite = triggerSP[minNormal];
	}
	public void IniciarAnimTrigger(){
		StartCoroutine(AnimarTrigger());
	}
	IEnumerator AnimarTrigger(){
		img.sprite = triggerSP[1];
		// With five sprites and timerAnim 0.25, frames 1 to 4 show and the effects fire about 0.75
		// s after the start.
		for (int i = 2; i < maxNormal; i++){
			yield return new WaitForSeconds(timerAnim);
			img.sprite = triggerSP[i];
			if(i == maxNormal-1){
				break;
			}
		}
		MusicManager.instance.Sonido_Trigger();
		particle = Instantiate(die, transform.position, Quaternion.identity);
		img.enabled = false;
		particle.Play();
		Destroy(particle.gameObject, particle.main.duration);
		EventManagerLevels.ActivarTrigger();
         Destroy(gameObject);
	}
}
