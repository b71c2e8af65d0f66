using UnityEngine;

public class PanelGameControl : MonoBehaviour
{
   //Triggered cada vez que algun objeto cae en la zona de pausa
	void OnTriggerExit2D (Collider2D other)
	{
		// The ball leaving the zone loses only while playing, so a win already set stands.
		if (other.tag == "ball" && GameControl.gameState==0)
		{
            GameControl.gameState=-1;
		}
	}
}
