using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chest on the menu: its label in the current language, and the tapped sprite that shows
/// before AnimacionChest plays its frames.
/// </summary>
public class Chest : MonoBehaviour
{
    public string tituloUK, tituloSP;
    public Text txtNombre;
    public Sprite spriteClick;

    void Start()
    {
        UpdateChestName();
    }

    public void UpdateChestName()
    {
        if (StaticValues.isUK == true)
        {
            txtNombre.text = tituloUK;
        }
        else
        {
            txtNombre.text = tituloSP;
        }
    }

    public void ChestClick()
    {
        GetComponent<Image>().sprite = spriteClick;
    }
}
