/*
 * Fills the game and end-panel labels with English or Spanish text once at start, chosen by the
 * StaticValues.isUK flag, including the current level number.
 */
using UnityEngine;
using UnityEngine.UI;

public class IdiomaGameScript : MonoBehaviour
{
    public Text txt1, txt2, txt3, txt4, txt5, txt6, txtLvl;

    // Start is called before the first frame update
    void Start()
    {
        UpdateIdioma();
    }

    void UpdateIdioma()
    {
        if (StaticValues.isUK)
        {
            txt1.text = "REPEAT";
            txt2.text ="NEXT LEVEL";
            txt3.text = "CONTINUE";
            txt4.text = "LINES: ";
            txt5.text ="TIMER: ";
            txt6.text = "LEVELS";
            // Text is set only at Start, so later language or level changes are not shown until
            // the object starts again.
            txtLvl.text = "Level: " + StaticValues.lvlGame.ToString();
        }
        else
        {
            txt1.text = "REPETIR";
            txt2.text = "SIG. NIVEl";
            txt3.text = "CONTINUAR";
            txt4.text = "LINEAS: ";
            txt5.text ="TIEMPO: ";
            txt6.text = "NIVELES";
            txtLvl.text = "Nivel: " + StaticValues.lvlGame.ToString();
        }
    }

}
