/*
 * Turns a scrollbar into a selector over the objects that carry a given tag. The objects are found
 * and sorted by name, and the one whose slot contains the scrollbar value is enlarged; its text
 * can also be coloured. The 0..1 range is split into equal slots of salto = 1/count. Update moves
 * the focus one step at a time across the slot borders held in previousBt and nextBt. Setup runs
 * once, on the first enable. After a disable, Update resets the focus to the first object. Other
 * scripts move the scrollbar with SeleccionBoton and read the button images through
 * DameSpriteFocus and DameTodoSprite.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class SizeScrollControl : MonoBehaviour
{
	public string tagFind;
	public GameObject[] botones;
	public Transform[] Tbotones;
	public bool hayTexto;
	public Text[] txtWorlds;
	public Color32 colorFocus;
	public int totalBt;
	public Vector3 initSize;
	public Vector3 focusSize;
	public Scrollbar sbSlider;
	public int btFocus;
	public float nextBt;
	public float previousBt;
	public float salto;
	public bool isInit;
	public bool isRun;
	private bool isIniciando;

	public float posSlider;
	Coroutine auxC;
	// Use this for initialization
	void OnEnable()
	{
		if (!isInit)
		{
			
			isIniciando = true;
			IniciarSliderMUno();
		}
		//actualizar candad de estrellas
		if (hayTexto)
		{
			for (int a = 0;a<totalBt;a++)
			{
				botones[a].GetComponent<ControlButtonMundo>().UpdateWorldTxt();
			}
		}
	}
	private void OnDisable()
	{
		
		if (Tbotones.Length > 0)
		{
			// Returns the focused button to normal size, so the next reset, which focuses button
			// 0, leaves only one button enlarged.
			Tbotones[btFocus].localScale = initSize;
			if (hayTexto)
				txtWorlds[btFocus].color = Color.white;
		}
		isRun = false;
		isIniciando = false;
		if (auxC != null)
			StopCoroutine(auxC);
	}
	void IniciarSlider()
	{
		Tbotones[0].localScale = focusSize;
		btFocus = 0;

		if (hayTexto)
		{
			txtWorlds[btFocus].color = colorFocus;
		}
		nextBt = salto;
		previousBt = -1F;
		sbSlider.value = 0f;
		isRun = true;
		
	}
	IEnumerator activarRun()
	{
		yield return new WaitForSeconds(0.2f);
		isRun = true;
	}
	
	public void IniciarSliderMUno()
	{
		botones = FindObsWithTag(tagFind);
		totalBt = botones.Length;
		Tbotones = new Transform[totalBt];
		if (hayTexto)
		{
			txtWorlds = new Text[totalBt];
		}
		for (int a = 0; a<totalBt;a++)
		{
			Tbotones[a] = botones[a].GetComponent<Transform>();
			Tbotones[a].localScale = initSize;
			if (hayTexto)
			{
				txtWorlds[a] = botones[a].GetComponentInChildren<Text>();
			}
		}
		// Example: 5 buttons give salto 0.2, so button 0 covers 0 to 0.2, button 1 covers 0.2 to
		// 0.4, and so on.
		salto = 1F / totalBt;
		IniciarSlider();
		isInit = true;
		// Uses the same slot width as salto; SeleccionBoton multiplies a button index by it to
		// find the start of that button's slot.
		posSlider = 1F / botones.Length;
	}

	// Update is called once per frame
	void Update()
	{
		if (isRun)
		{
			if (sbSlider.value >= nextBt)
			{
				// Moves only one step per frame, so a large jump of the scrollbar is followed over
				// several frames.
				if (btFocus < totalBt - 1)
				{
					Tbotones[btFocus].localScale = initSize;
					if (hayTexto)
					{
						txtWorlds[btFocus].color = Color.white;
					}
					btFocus++;
					Tbotones[btFocus].localScale = focusSize;
					if (hayTexto)
					{
						txtWorlds[btFocus].color = colorFocus;
					}
					previousBt = nextBt;
					nextBt += salto;
				}

			}else if(sbSlider.value < previousBt)
			{
				if (btFocus > 0)
				{
					Tbotones[btFocus].localScale = initSize;
					if (hayTexto)
					{
						txtWorlds[btFocus].color = Color.white;
					}
					btFocus--;
					Tbotones[btFocus].localScale = focusSize;
					if (hayTexto)
					{
						txtWorlds[btFocus].color = colorFocus;
					}
					nextBt = previousBt;
					previousBt -= salto;
				}
			}
		}else if(!isRun && isInit && !isIniciando)
		{
			isIniciando = true;
			IniciarSlider();
		}
	}
	public void SeleccionBotonAl_Iniciar(float b)
	{
		auxC =  StartCoroutine(esperarAlInicio(b));
	}
	IEnumerator esperarAlInicio(float b)
	{
		yield return new WaitForEndOfFrame();
		// Waits for the reset to set isRun, because IniciarSlider would otherwise overwrite the
		// value chosen here with 0.
		while (!isRun)
		{
			yield return null;
		}

		// For b above 0, adds 0.1 past the start of the slot so the value lands inside it; for
		// example, b = 2 with 5 buttons gives 0.4 + 0.1 = 0.5, which is inside button 2.
		sbSlider.value = b * posSlider;
		if (b > 0F)
		{
			sbSlider.value += 0.1F;
		}
	}
	public void SeleccionBoton(float b)
	{
		sbSlider.value = b * posSlider;
		if (b > 0F)
		{
			sbSlider.value += 0.1F;
		}
	}

	GameObject[] FindObsWithTag(string tag)
	{
		GameObject[] a = GameObject.FindGameObjectsWithTag(tag);
		// Sorting by name fixes the button order; indexes used elsewhere, such as skin numbers,
		// follow this order.
		Array.Sort(a, CompareObNames);
		return a;
	}
	int CompareObNames(GameObject x, GameObject y)
	{
		return x.name.CompareTo(y.name);
	}
	public Image DameSpriteFocus()
	{
		Image sp = botones[btFocus].GetComponent<Image>();
		return sp;
	}

	public Image[] DameTodoSprite()
	{
		Image[] tImg = new Image[totalBt];

		for (int a = 0; a < totalBt; a++)
		{
			tImg[a] = botones[a].GetComponent<Image>();
		}
		return tImg;
	}
}
