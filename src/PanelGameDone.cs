/*
 * End-of-level panel. When it is shown, it resets the star images. CargaStarts then reveals the
 * earned stars one per second, each with a sound and a particle burst, and afterwards shows the
 * buttons and the coin counter. A negative star count skips the reveal and only shows the buttons.
 * The running reveal coroutine is kept in auxC so that disabling the panel stops it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelGameDone : MonoBehaviour {
	public GameObject coinInGame;
	public GameObject strellas;
	public Image [] img_Star;
	public Sprite img_StarBuena;
	public Sprite img_StarMala;
	public GameObject cajaBts;
	Coroutine auxC;
	public ParticleSystem die;
	SpriteRenderer spriteRenderer;
	public Color cInit;
	ParticleSystem particle;
	public Transform transformParticle;
	public UIParticleSystem scriptParticle;

	
	// Use this for initialization
	void OnEnable () {
		//animaStarBlack
		if (GameControl.gameState == 1)
		{
			strellas.SetActive(true);
			for (int a = 0; a < img_Star.Length; a++)
			{
				img_Star[a].sprite = img_StarMala;
			}
			
		}
		strellas.SetActive(false);


	}
	private void OnDisable()
	{
		if(auxC != null)
		StopCoroutine(auxC);
	}
	public void CargaStarts(int s,int totalC)
	{
		cajaBts.SetActive(false);
		//sonido
		if (s > -1)
		{
			// Restores normal time before the reveal starts, because WaitForSeconds counts scaled
			// time and would never finish at a time scale of zero.
			Time.timeScale= 1F;
			auxC = StartCoroutine(ActivarAnimacionEstrellas(s,totalC));
		}
		else
		{
			//mas coin
			cajaBts.SetActive(true);
		}
	}
	IEnumerator ActivarAnimacionEstrellas(int s,int totalC)
	{
		yield return new WaitForSeconds(0.5f);
		if (s >= 0)
		{
			strellas.SetActive(true);
		}
		// Stars index img_Star from 0, so s must not exceed its length. For example, s = 2 lights
		// stars 0 and 1, and the buttons appear about 2.5 seconds after the call.
		for (int i = 0; i < s; i++)
		{
			MusicManager.instance.Sonido_Felicidades();
			img_Star[i].sprite = img_StarBuena;
			transformParticle.position = img_Star[i].transform.position;
			scriptParticle.Play();
			yield return new WaitForSeconds(1f);
		}
		cajaBts.SetActive(true);
		coinInGame.SetActive(true);
		coinInGame.GetComponentInChildren<SubirCoinInGame>().ActivarTxtCombo(totalC);
	}
	IEnumerator ActivarAnimStar(int s)
	{
		yield return new WaitForSeconds(0.5f);
		if (s > 0)
		{
			strellas.SetActive(true);
		}
		for (int i = 0; i < s; i++)
		{
			particle = Instantiate(die, img_Star[i].transform.position, Quaternion.identity);
			var main = particle.main;
			main.startColor = cInit;
			particle.Play();
			img_Star[i].sprite = img_StarBuena;
			yield return new WaitForSeconds(particle.main.duration);
			Destroy(particle.gameObject, particle.main.duration);
		}
		cajaBts.SetActive(true);


	}

	
}
