/*
 * Static helpers that send Unity Analytics custom events for levels passed, worlds finished, shop
 * purchases, chest results and ad requests. Most of them put the detail in the event name itself
 * rather than in a parameter.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class ManagerUnityAnalytics
{
    //reutilizable
    public static void NivelSuperadoMundo(int lvl,int mundo)
    {
        // Example: world 2, level 5 gives the event name "2_Level_5", and that level's stars go in
        // the "Strellas" parameter.
        string n = mundo.ToString() + "_Level_" + lvl.ToString();
        // Reads the saved star count, so the value sent is whatever SaveLoad holds at the moment
        // of the call.
        int str = SaveLoad.nivelesGameControl.mundo[mundo].estrellas[lvl];
        Analytics.CustomEvent(n, new Dictionary<string, object>
        {
            {"Strellas",str}
        });
    }
    public static void MundoFinalizado(int md)
    {
        string s = "Mundo_ " + md.ToString();
        Analytics.CustomEvent(s);
    }

    public static void TiendaComprada()
    {
        string compraTienda = "TiendaUsoComprar";
        Analytics.CustomEvent(compraTienda);
    }

    public static void ChestOpenAnalizado(bool isBueno,int moneda)
    {
        if (isBueno)
        {
            // The coin amount is part of the event name, so each amount shows up as a separate
            // event.
            string s = "ChestOpened =  "+moneda.ToString();
            Analytics.CustomEvent(s);
        }
        else
        {
            Analytics.CustomEvent("ChestFallo");
        }
    }

    public static void SolicitudAnuncio()
    {
        Analytics.CustomEvent("AnuncioCorrecto");

    }

    public static void PedirAnuncioAnalisis(bool s)
    {
        if (s)
        {
            Analytics.CustomEvent("PedirAnuncio_CORRECTO");
        }
        else
        {
            Analytics.CustomEvent("PedirAnuncio_FALLO");
        }
    }
}
