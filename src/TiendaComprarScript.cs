/*
 * Runs the skin shop on top of a SizeScrollControl carousel. Unlocked skins show their first
 * sprite, and the focused skin cycles through its animation frames. Locked skins are drawn black
 * and their indexes are kept in totalBloqueados. Buying costs costeCompra coins. With two or more
 * skins still locked, it first sweeps the carousel back and forth for duracion seconds and then
 * stops on a random locked skin; with one left, it unlocks that skin at once. Update follows the
 * carousel focus and switches between the Activar and Comprar buttons. isComprando holds back
 * those controls while a sweep runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class TiendaComprarScript : MonoBehaviour {
	public SizeScrollControl scriptTienda;
	public Text txtCoin;
	public Sprite[] ballSkinSprite;
	public int btAnimada;
	public int costeCompra;
	public Image[] img;
	int animValor;
	public float timerAnim;
	public int inicioAlegre;
	public int finalAlegre;
	public int indexActual;
	Coroutine auxRutinaAnim;
	Coroutine auxRandomButon;
	public List<int> totalBloqueados;
	bool isInit;
	public GameObject bt_Activar;
	public GameObject bt_Comprar;
	public Color cActivado;
	public Image imgActivar;
	public Color cNoActivado;
	bool isComprando;
	public GameObject btVolver;
	public float duracion;
	public int maxB;
	public int seleccion;
	public int animAlegre_Prob;
	public int finAlegre_Prob;
	int finAnim;

	// Use this for initialization
	void OnEnable () {
		// Starts on the active skin, so the frame range and the carousel position below begin
		// there.
		btAnimada = StaticValues.skinIndex;
		// The frame range of the skin focused last is stale on reopening; take the active skin's.
		Start();
		// Moves the carousel to the active skin once its reset has run.
		scriptTienda.SeleccionBotonAl_Iniciar(btAnimada);
		if (!isInit)
		{
			// The button images and the locked list are built only once. Later openings reuse
			// them, and DesbloquearCompra keeps them current.
			totalBloqueados = new List<int>();
			CargarTodosSprites();
			isInit = true;
		}
		// The buy button is hidden when nothing is locked, and greyed out when coins are short.
		if (totalBloqueados.Count == 0)
		{
			bt_Comprar.SetActive(false);
		}
		else if (StaticValues.coins < costeCompra)
		{
			bt_Comprar.GetComponent<Button>().interactable = false;
		}
		else
		{
			bt_Comprar.GetComponent<Button>().interactable = true;
		}
		ActualizarButtons();
		auxRutinaAnim = StartCoroutine("animAlegre");
	}
	private void OnDisable()
	{
		if(auxRutinaAnim != null)
        {
			StopCoroutine(auxRutinaAnim);
			auxRutinaAnim = null;
        }

		if(auxRandomButon != null)
        {
			StopCoroutine(auxRandomButon);
			auxRandomButon = null;
        }
	}

	private void Start()
	{
		// Skins 6 and 7 use the frame range from the _Prob fields; every other skin uses
		// inicioAlegre to finalAlegre.
		if (btAnimada == 6 || btAnimada == 7)
		{
			animValor = animAlegre_Prob;
			finAnim = finAlegre_Prob;
		}
		else
		{
			animValor = inicioAlegre;
			finAnim = finalAlegre;
		}
	}


	public void ButtonComprarTienda()
	{
		if (StaticValues.coins >= costeCompra)
		{
			//analitics
			ManagerUnityAnalytics.TiendaComprada();

			bt_Comprar.SetActive(false);
			isComprando = true;
			//btVolver
			btVolver.SetActive(false);
			//random

			//si hay volvias a comprar.de lo contrario int compra
			if (totalBloqueados.Count > 1)
			{
				// The sweep needs at least two locked skins; with exactly one, that skin is
				// unlocked directly.
				auxRandomButon= StartCoroutine("MoverRandom");
			}
			else if (totalBloqueados.Count == 1)
			{
				DesbloquearCompra(totalBloqueados[0]);
			}
		}
		
	}
	public void ButtonActivar()
	{

		if (SaveLoad.nivelesGameControl.skinsBall[btAnimada].isDesbloqueado)
		{
			StaticValues.skinIndex = btAnimada;
			imgActivar.color = cActivado;

			//final
			SaveLoad.nivelesGameControl.AsignarNuevaSkinActiva(StaticValues.skinIndex);
			SaveLoad.Save();
		}
	}
	// Update is called once per frame
	void Update () {
		// Reacts only when the carousel focus changes, so the buttons and the frame range are
		// updated once per move.
		if (scriptTienda.btFocus != btAnimada)
		{
			btAnimada = scriptTienda.btFocus;
			ActualizarButtons();
			if (SaveLoad.nivelesGameControl.skinsBall[btAnimada].isDesbloqueado)
			{
				// While buying, ActualizarButtons loads no frames, so the swept skin loads its own.
				if (isComprando)
					AddButtonSprite(btAnimada);
				if (btAnimada == 6 || btAnimada == 7)
				{
					animValor = animAlegre_Prob;
					finAnim = finAlegre_Prob;
				}
				else
				{
					animValor = inicioAlegre;
					finAnim = finalAlegre;
				}
			}
			else
			{
				// Locked skins get the range 0 to 1, so the animation stays on frame 0.
				animValor = 0;
				finAnim = 1;
			}
		}
	}
	void ActualizarButtons()
	{
		//ActualizarButtons
		if (SaveLoad.nivelesGameControl.skinsBall[btAnimada].isDesbloqueado && !isComprando)
		{
			AddButtonSprite(btAnimada);
			if (!bt_Activar.activeSelf)
				bt_Activar.SetActive(true);
			if (btAnimada == StaticValues.skinIndex)
			{
				imgActivar.color = cActivado;
			}
			else
			{
				imgActivar.color = cNoActivado;
			}
		}
		else
		{
			if (!bt_Comprar.activeSelf && !isComprando &&totalBloqueados.Count>0)
				bt_Comprar.SetActive(true);
			if (bt_Activar.activeSelf)
				bt_Activar.SetActive(false);
		}
	}

	IEnumerator MoverRandom()
	{
		

		//lo crear,algoritmo aleatorio de comportearse(en L G U E)2
		float rate = 1 / duracion;
		int aux = 0;
		bool isSumando = true;
		maxB = totalBloqueados.Count;
		// Picks a random position in the locked list and turns it into a skin index; for example,
		// with locked [2,4,5], position 1 selects skin 4.
		seleccion = UnityEngine.Random.Range(0, maxB);
		seleccion = totalBloqueados[seleccion];

		//sonido tienda
		MusicManager.instance.Sonido_TiendaRandom();

		float t = 0;
		// Each frame, aux moves one button and bounces between the lowest and highest locked
		// index. Unlocked skins between them are passed over too. With locked [2,4,5], the
		// carousel shows 0, 2, 3, 4, 5, 5, 4, 3, 2, 2, 3 and so on.
		while(t < 1.0F)
		{ 
			t += Time.deltaTime * rate;
			scriptTienda.SeleccionBoton(aux);
			if (isSumando)
			{
				aux++;
			}
			else
			{
				aux--;
			}
			//ejemplo 4,5,6
			if(aux > totalBloqueados[maxB-1])
			{
				aux = totalBloqueados[maxB-1];
				isSumando = false;
			}else if(aux < totalBloqueados[0])
			{
				aux = totalBloqueados[0];
				isSumando = true;
			}
			yield return new WaitForEndOfFrame();
		}

		 //es el botones seleccionado
		while (aux != seleccion)
		{
			// After the timed sweep, the walk keeps its direction until it reaches the chosen
			// skin, which is then unlocked.
			scriptTienda.SeleccionBoton(aux);
			if (isSumando)
			{
				aux++;
			}
			else
			{
				aux--;
			}
			//ejemplo 4,5,6
			if (aux > totalBloqueados[maxB - 1])
			{
				aux = totalBloqueados[maxB - 1];
				isSumando = false;
			}
			else if (aux < totalBloqueados[0])
			{
				aux = totalBloqueados[0];
				isSumando = true;
			}
			yield return new WaitForEndOfFrame();
		}

		//comprada
		DesbloquearCompra(seleccion);
	}

	void DesbloquearCompra(int seleccion)
	{
		// Removing by value keeps the list in ascending order, which the sweep bounds depend on.
		totalBloqueados.Remove(seleccion);
		scriptTienda.SeleccionBoton(seleccion);
		//cambiar spite seleccionada por defecto
		SaveLoad.nivelesGameControl.DesbloquearSkin(seleccion);

		// Coins are taken only here, after any sweep, and the new total is copied into the save
		// data before saving.
		StaticValues.coins -= costeCompra;
		SaveLoad.nivelesGameControl.monedas = StaticValues.coins;
		//desbloqueda
		SaveLoad.Save();

		txtCoin.text = StaticValues.coins.ToString();
		// Loads the bought skin's frames into ballSkinSprite, which the running animation also
		// reads for the focused button.
		ballSkinSprite = Resources.LoadAll<Sprite>(StaticValues.ruta + "/" + SaveLoad.nivelesGameControl.skinsBall[seleccion].name);
		//add forma por defecto inicio
		img[seleccion].sprite = ballSkinSprite[0];
		img[seleccion].color = Color.white;
		isComprando = false;
		if (totalBloqueados.Count > 0)
		{
			bt_Comprar.SetActive(true);
			if (StaticValues.coins < costeCompra)
			{
				bt_Comprar.GetComponent<Button>().interactable = false;
			}
		}
		// The new skin is owned but not yet active, so Activar appears unlit.
		imgActivar.color = cNoActivado;
		bt_Activar.SetActive(true);
		btVolver.SetActive(true);

	}

	void ElegirSkinActiva(int i)
	{
		SaveLoad.nivelesGameControl.AsignarNuevaSkinActiva(i);
		SaveLoad.Save();
		StaticValues.skinIndex = SaveLoad.nivelesGameControl.indexSkinActiva;
	}
	void AddButtonSprite(int pos)
	{
		// Loads every sprite under the folder StaticValues.ruta plus the skin's name; the button
		// shows the first one.
		ballSkinSprite = Resources.LoadAll<Sprite>(StaticValues.ruta + "/" + SaveLoad.nivelesGameControl.skinsBall[pos].name);
		img[pos].sprite = ballSkinSprite[0];
	}

	void CargarTodosSprites()
	{
		int a = scriptTienda.totalBt;
		// Button images come from the carousel in name-sorted order, so skin i maps to the i-th
		// sorted button.
		img = scriptTienda.DameTodoSprite();

		for (int i = 0; i < a; i++)
		{
			if (!SaveLoad.nivelesGameControl.skinsBall[i].isDesbloqueado)
			{
				img[i].sprite = ballSkinSprite[0];
				img[i].color = Color.black;
				totalBloqueados.Add(i);
			}
			else
			{
				AddButtonSprite(i);
			}
		}
	}

	IEnumerator animAlegre()
	{
		//0,4,0,5,0,count
		while (true)
		{
			// Every timerAnim seconds, shows frame animValor on the focused button. Counting
			// starts at the current animValor and wraps to 0 on reaching finAnim; for example, a
			// start of 2 with finAnim 4 shows frames 2, 3, 0, 1, 2, 3.
			img[btAnimada].sprite = ballSkinSprite[animValor];
			yield return new WaitForSeconds(timerAnim);
			animValor++;
			//count
			if (animValor >= finAnim){
				animValor = 0;
			}
		}
	}
}
