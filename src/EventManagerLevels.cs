using UnityEngine;

/// <summary>
/// These static events outlive scene loads, so every subscriber must unsubscribe in OnDisable, or a
/// destroyed object's handler would still be called.
/// </summary>
public class EventManagerLevels
{
    //Cuando se activa la cadwena de interruptor
    public delegate void OnActivarTrigger();
    public static event OnActivarTrigger onActivarTrigger;
    public static void ActivarTrigger()
    {
        if (onActivarTrigger != null)
        {
            onActivarTrigger();
        }
    }

    public delegate void OnFinalizarGame();
    public static event OnFinalizarGame onFinalizarGame;
    public static void FinalizarGame()
    {
        if (onFinalizarGame != null)
        {
            onFinalizarGame();
        }
    }

    //Cuando se detiene el mapa en caso de la pelota muera
    public delegate void OnDetenerMapa();
    public static event OnDetenerMapa onDetenerMapa;
    /// <summary>
    /// Stops the moving level blocks. GameControl raises it as soon as a round ends, win or loss.
    /// </summary>
    public static void DetenerMapa()
    {
        if (onDetenerMapa != null)
        {
            onDetenerMapa();
        }
    }

    //Ocultar el Txt del pantalla game para luego mostrarse en el panel final
    public delegate void OnOcultarTxt();
    public static event OnOcultarTxt onOcultarTxt;
    public static void OcultarTxt()
    {
        if (onOcultarTxt!=null)
        {
            onOcultarTxt();
        }
    }

    public delegate void OnInitMove();
    public static event OnInitMove onInitMove;
    public static void InitMove()
    {
        if (onInitMove!=null)
        {
            onInitMove();
        }
    }
}
