/*
 * Drives a consent panel. ButtonGDPR toggles it, and on opening it colours btPersonal green for
 * ManagerAdControler.instance.gdpr 0 or btNo green for 1. Button_ElegirGDPR sends the choice to
 * CambiarGDPR, recolours, then calls ButtonGDPR, which closes the open panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gdpr_Panel : MonoBehaviour
{
    public GameObject panelGDPR;

    public bool isUK;
    bool isActive;
    public Image btPersonal;
    public Image btNo;

    void Awake()
    {
        // Hiding the panel at start keeps it in step with isActive being false.
        panelGDPR.SetActive(false);
        isActive = false;
    }

    void Start()
    {
        // Matches any system language whose enum name contains Spanish; every other language sets
        // isUK true.
        if (Application.systemLanguage.ToString().Contains("Spanish"))
        {
            isUK = false;
        }
        else
        {
            isUK = true;
        }
    }

    public void ButtonGDPR() //Method attached to the button
    {
        if (!isActive)
        {
            isActive = true;
            panelGDPR.SetActive(true);

            // Any gdpr value other than 0 or 1 leaves both button colours unchanged.
            if (ManagerAdControler.instance.gdpr == 0)
            {
                btPersonal.color = Color.green;
                btNo.color = Color.white;
            }

            if (ManagerAdControler.instance.gdpr == 1)
            {
                btPersonal.color = Color.white;
                btNo.color = Color.green;
            }
        }
        else
        {
            isActive = false;
            panelGDPR.SetActive(false);
        }

    }

    public void Button_ElegirGDPR(int v)
    {
        ManagerAdControler.instance.CambiarGDPR(v);
        if (ManagerAdControler.instance.gdpr == 0)
        {
            btPersonal.color = Color.green;
            btNo.color = Color.white;
        }

        if (ManagerAdControler.instance.gdpr == 1)
        {
            btPersonal.color = Color.white;
            btNo.color = Color.green;
        }
        ButtonGDPR();
    }
}
