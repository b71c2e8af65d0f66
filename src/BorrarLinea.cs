/*
 * When an object tagged ball, BoomBall or ball_roja hits this segment, asks the parent
 * DibujarLinea2D to erase its line and destroys the segment.
 */
using UnityEngine;
using UnityEngine.UI;

public class BorrarLinea : MonoBehaviour {
	public DibujarLinea2D scriptLinea;
	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject.tag == "ball" || col.gameObject.tag == "BoomBall"|| col.gameObject.tag == "ball_roja"){
			scriptLinea = gameObject.GetComponentInParent(typeof(DibujarLinea2D)) as DibujarLinea2D; 
			scriptLinea.LLamadaBorrarLinea();
			Destroy(gameObject);
		}
	}
}
