/*
 * Shows a per-level tutorial panel when help is enabled and removes itself otherwise. Start finds
 * the panel's Text and CanvasGroup, fills the text for the current world and level, and runs a
 * coroutine that waits, fades the panel in, holds it, fades it out and destroys this object. The
 * text choice reads StaticValues.mundoLvl, lvlGame and isUK, using English when isUK is set and
 * Spanish otherwise.
 */
using UnityEngine;
using System.Collections;
public class ScriptCanvasTuto : MonoBehaviour {
	public UnityEngine.UI.Text txtTuto;
	public GameObject panelTuto;
	public CanvasGroup PanelGroup;
	void OnDisable(){
		StopCoroutine(timerPanel());
	}
	void Start(){
		// When help is off the object is destroyed before any text or fade is set up.
		if(StaticValues.isHelp){
			txtTuto = panelTuto.GetComponentInChildren<UnityEngine.UI.Text>();
			PanelGroup = panelTuto.GetComponent<CanvasGroup>();
			CargarTxtLevel();
			StartCoroutine("timerPanel");
		}else{
			Destroy(gameObject);
		}
	}
	/// <summary>
	/// Timeline with duracion 2: 2 s hidden, about 2 s fading in, 5 s shown, about 2 s fading out,
	/// so roughly 11 s before the object is destroyed.
	/// </summary>
	IEnumerator timerPanel(){
		float duracion = 2f;
		float rate = 1.0f/duracion;
		float t = 0.0f;
		PanelGroup.alpha =0;
		// This wait and the fades use scaled time, so with Time.timeScale at 0 they do not
		// advance.
		yield return new WaitForSeconds(2);
		while (t < 1.0f)
		{
			t += Time.deltaTime * rate;
			// Alpha rises by the same step as t, so it ends near 1 when t reaches 1.
			PanelGroup.alpha+=Time.deltaTime * rate;
			yield return true;
		}
		yield return new WaitForSeconds(5);
		t = 0.0f;
		while (t < 1.0f)
		{
			t += Time.deltaTime * rate;
			PanelGroup.alpha-=Time.deltaTime * rate;
			yield return true;
		}
		Destroy(gameObject);
		

	}
	/// <summary>
	/// Sets the panel text for the current world and level; a world or level with no case here
	/// leaves the text the panel already had.
	/// </summary>
	void CargarTxtLevel(){
		// World 0 has text for levels 0 to 4, 8 and 9.
		if(StaticValues.mundoLvl == 0){
				if(StaticValues.lvlGame==0){
					if(StaticValues.isUK){
						txtTuto.text = "Use your fingers to make lines\n\n\n\nTry to move the spider to her house";
					}else{
						txtTuto.text = "Desliza el dedo para hacer una linea!\n\n\n\nTrata que la araña llegue a su casa";
					}
				}else 
				if(StaticValues.lvlGame==1){
					if(StaticValues.isUK){
						txtTuto.text = "Sometimes you have to touch the \nscreen to leave Willow starts moving.\nAlways falls down.";
					}else{
						txtTuto.text = "A veces tienes que pulsar la pantalla \npara que Willow se mueva.\nSiempre cae abajo.";
					}
				}
				else 
				if(StaticValues.lvlGame==2){
					if(StaticValues.isUK){
						txtTuto.text = "Try to keep the spider \nbetween frame border\nArrow tells the limit.\n";
					}else{
						txtTuto.text = "Evita que la araña se salga \ndel marco\nLa flecha indica el limite.";
					}
				}else 
				if(StaticValues.lvlGame==3){
					if(StaticValues.isUK){
						txtTuto.text = "Less lines\nMore stars!";
					}else{
						txtTuto.text = "a menos lineas\nmas estrellas!";
					}
				}else 
				if(StaticValues.lvlGame==4){
					if(StaticValues.isUK){
						txtTuto.text = "There are different kinds of lines.\neach one of a color.\nDiscover them.";
					}else{
						txtTuto.text = "hay difentes tipos de lineas. \ncada una de un color.\nDescubrelas.";
					}
				}else 
				if(StaticValues.lvlGame==8){
					if(StaticValues.isUK){
						txtTuto.text = "Ah! You only can create lines\ninside the black frame.";
					}else{
						txtTuto.text = "¡Ah! Solo puedes hacer \nlineas dentro del marco negro.";
					}
				}else 
				if(StaticValues.lvlGame==9){
					if(StaticValues.isUK){
						txtTuto.text = "You can disable the help \nfrom Options";
					}else{
						txtTuto.text = "Puedes desactivar la ayuda\ndesde optiones";
					}
				}
			}else if(StaticValues.mundoLvl == 1){
				if(StaticValues.lvlGame==0){
					if(StaticValues.isUK){
						txtTuto.text = "Carefull with bad walls\n\nLook out! They can move!";
					}else{
						txtTuto.text = "Cuidado con los pinchos!\n\nYa lo ves, aveces se mueven!";
					}
				}
			}else if(StaticValues.mundoLvl == 2){
				if(StaticValues.lvlGame==0){
					if(StaticValues.isUK){
						txtTuto.text = "This is a Teleport. \nYou have to discover where\nit takes you!";
					}else{
						txtTuto.text = "Esto es un portal. Aunque tienes \nque \ndescubrir hacia donde te lleva!";
					}
				}else 
				if(StaticValues.lvlGame==1){
					if(StaticValues.isUK){
						txtTuto.text = "While one annoying.\n    The other one can helps you.";
					}else{
						txtTuto.text = "Mientras uno molesta.\nEl otro te puede ayuda.";
					}
				}else if(StaticValues.lvlGame==5){
					if(StaticValues.isUK){
						txtTuto.text = "This kind of slime is bad!\nReally bad! Try to do not touch it \nand keep it far from your house!";
					}else{
						txtTuto.text = "Eso que parece viscoso es malo!\nMuy malo! Evitalo! Y evita que toque tu casa!";
					}
				}else 
				if(StaticValues.lvlGame==7){
					if(StaticValues.isUK){
						txtTuto.text = "Now try to take the stone to the lake\nto hunt some bug.\nDo not let Willow touch the water!";
					}else{
						txtTuto.text = "Ahora trata de llevar la piedra al lago\npara cazar algun bicho.\nNo dejes que Willow toque el agua!";
					}
				}
			}
	}
}
