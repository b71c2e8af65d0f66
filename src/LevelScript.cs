/*
 * Base for level prefabs: on Start it finds the GameControl and DibujarLinea scene objects by name
 * and hands them this level's Inspector-set star thresholds, time limit and line settings.
 */
using UnityEngine;

public abstract class LevelScript : MonoBehaviour
{
    protected GameControl scriptControl;
    protected DibujarLinea2D lineaScript;
    public int maxLineas_2_Strellas;

    public float maxTimer;//Segundos

    public int MaxLineas_3_Strellas;//para 3 strallas
    //Para Cada nievl que de activa  tiene sus propias variables y las cargamos una sola vez
    public bool borrarLineaGolpear;
    public float tiempoReduccionLinea;
    public float velocidadReduccirLinea;

    public float tiempoLlamarReducir;
    public bool hayReduccion;
    public bool reducirTiempo;
    public Color colorLinea;
    public virtual void Start()
    {
        scriptControl = GameObject.Find("GameControl").GetComponent<GameControl>();
        // Arguments go 3-star count first, then 2-star, matching AsignamosValoresNivel's parameter
        // order.
        scriptControl.AsignamosValoresNivel(MaxLineas_3_Strellas, maxLineas_2_Strellas, maxTimer);

        lineaScript = GameObject.Find("DibujarLinea").GetComponent<DibujarLinea2D>();
        lineaScript.IniciarValoresNivel(hayReduccion, reducirTiempo, tiempoLlamarReducir, tiempoReduccionLinea, velocidadReduccirLinea, borrarLineaGolpear,colorLinea);
    }

    /// <summary>
    /// Spawns the Telaranya prefab as a sibling of this level at the position of the scene object
    /// named Hoyo.
    /// </summary>
    void CargarHoyoPreaf()
    {
        GameObject hoyoTelaranya = Instantiate(Resources.Load("Telaranya", typeof(GameObject))) as GameObject;
        hoyoTelaranya.transform.parent = transform.parent;

        GameObject hoyo = GameObject.Find("Hoyo");
        hoyoTelaranya.transform.position = hoyo.transform.position;
    }
}
