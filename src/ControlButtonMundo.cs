/*
 * Controls a world button in the world-select menu. When locked it shows the lock icon and a
 * collected/needed star counter; when unlocked it shows the world title in the current language.
 * It starts locked in Awake, which writes "0/N" if a counter text exists, and the menu later calls
 * ActivarButton as it evaluates each world.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlButtonMundo : MonoBehaviour
{
    public Button bt;
    public Image img_Cerrado;
    public int estrellasDesbloquear;
    public string tituloUK, tituloSP;
    public Text txtTotal;
    public Image imgStar;
    void Awake()
    {
        ActivarButton(false);
    }
    void Start()
    {
        
    }
    public void UpdateWorldTxt()
    {
        if (bt.IsInteractable() == true)
        {
            if (StaticValues.isUK == true)
            {
                txtTotal.text = tituloUK;
            }
            else
            {
                txtTotal.text = tituloSP;
            }
        }
    }
    /// <summary>
    /// With a false, a totalStart of -1 leaves the counter text untouched, while any value from 0
    /// upward writes it: for example, 7 with estrellasDesbloquear 12 gives "7/12".
    /// </summary>
    public void ActivarButton(bool a,int totalStart = 0)
    {
        if (a == true)
        {
            bt.interactable = true;
            img_Cerrado.enabled = false;
            if (imgStar != null)
            {
                imgStar.enabled = false;
            }
            if(txtTotal != null)
            {
                UpdateWorldTxt();
            }
        }
        else
        {
             if(totalStart>= 0)
            {
                PonerTextosEstrellasACtuales(totalStart);
            }
            bt.interactable = false;
            img_Cerrado.enabled = true;
        }
    }
    public void PonerTextosEstrellasACtuales(int actual)
    {
        if (txtTotal != null)
        {
            Debug.Log("NAME = "+this.name);
            txtTotal.text = actual + "/" + estrellasDesbloquear;
            if (imgStar != null)
            {
                imgStar.enabled = true;
            }
        }
    }
}
