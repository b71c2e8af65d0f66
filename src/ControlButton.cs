/*
 * Drives one level button in the level-select grid. ActivarButtonLevel sets whether it looks
 * locked, playable or open-but-unfinished, and AsignarTotalEstrellas fills its stars from a saved
 * star count. The menu first locks every button, then for each completed level calls
 * AsignarTotalEstrellas followed by ActivarButtonLevel(0).
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlButton : MonoBehaviour
{
    public Button bt;
    public GameObject strellas;
    public Image[] img_Star;
    public Image img_Cerrado;
    /// <summary>
    /// Any value of a other than 0 or 1, such as -1 for a level that is open but not yet completed,
    /// takes the last branch: the button is clickable and shows grey stars but no lock icon.
    /// </summary>
    public void ActivarButtonLevel(int a,Sprite mala = null)
    {
        if (a == 0)
        {
            //PRIMER LEVEl ACTIVO
            bt.interactable = true;
            strellas.SetActive(true);
            img_Cerrado.enabled = false;
        }
        else if (a == 1)
        {
            //PRIMER LEVEL CERRADO
            bt.interactable = false;
            strellas.SetActive(false);
            for (int i = 0; i < img_Star.Length; i++)
            {
                img_Star[i].sprite = mala;
                img_Star[i].color = Color.gray;
            }
            img_Cerrado.enabled = true;
        }
        else
        {
            //MUNDO CERRADO POR OTRO MUNDO 
            bt.interactable = true;
            strellas.SetActive(true);
            for (int i = 0; i < img_Star.Length; i++)
            {
                img_Star[i].sprite = mala;
                img_Star[i].color = Color.gray;
            }
            img_Cerrado.enabled = false;
                
        }
        

    }
    public void AsignarTotalEstrellas(int n,Sprite buena,Sprite mala)
    {
        // Fills exactly three stars: with n = 2 the first two get buena and the third gets mala.
        // With n = 3 the button's own Image is also tinted yellow.
        for (int i = 0; i < 3; i++)
        {
            if (i < n)
            {
                img_Star[i].sprite = buena;
            }
            else
            {
                img_Star[i].sprite = mala;
            }
            img_Star[i].color = Color.white;
        }
        Image img = this.GetComponent<Image>();
        if (n == 3)
        {
            img.color = new Color32(255, 252, 135, 255);
        }
        else
        {
            img.color = Color.white;
        }
        img_Cerrado.enabled = false;
        strellas.SetActive(true);
    }
}
