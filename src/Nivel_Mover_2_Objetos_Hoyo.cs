using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a block and a hole together. The hole follows the block's path shifted on x by
/// separacionX.
/// </summary>
public class Nivel_Mover_2_Objetos_Hoyo : LevelScript
{
    public float duracion;
    public GameObject puntoA, puntoB;
    Vector2 pA, pB;

    public GameObject hoyo;
    public Vector2 pHoyoA, pHoyoB;
    public float separacionX;

    public GameObject mover;//Bloque

    Coroutine ct = null; //Usamos para comprobar que es la primera vez

    void OnEnable()
    {
        EventManagerLevels.onDetenerMapa += Detener;
        EventManagerLevels.onInitMove += IniciarMovimientoMapa;
    }
    private void OnDisable()
    {
        EventManagerLevels.onDetenerMapa -= Detener;
        EventManagerLevels.onInitMove -= IniciarMovimientoMapa;
        Detener();
    }

    IEnumerator RutinaMover()
    {
        //Aumentando las velocidad con 3 variabbles
        float rate = 1 / duracion, t = 0;

        yield return new WaitForSeconds(0.3f);
        while (true)
        {
            //Hasta q realice toda la interpolacion
            while (t < 1)
            {
                t += Time.deltaTime * rate; //Con velocidad

                 //Movemos
                mover.transform.position = new Vector2(Mathf.Lerp(pA.x, pB.x, t), Mathf.Lerp(pA.y, pB.y, t));
                // Same t as the block, so the hole and the block move in lockstep.
                hoyo.transform.position = new Vector2(Mathf.Lerp(pHoyoA.x, pHoyoB.x, t), Mathf.Lerp(pHoyoA.y, pHoyoB.y, t));

                yield return true;
            }

            //Eliminamos interpolacion y reemplazamois los puntos
            if (t >= 1)
            {
                //Invertidos los puntos
                Vector2 aux = pA;
                pA = pB;
                pB = aux;

                // Both pairs swap together so the offset still holds on the way back.
                aux = pHoyoA;
                pHoyoA = pHoyoB;
                pHoyoB = aux;

                t = 0;//Reinicio la interpolacion
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        //Buscamos en escena los objetos
        pA = puntoA.transform.position;
        pB = puntoB.transform.position;

        // This overwrites pHoyoA and pHoyoB, so Inspector values for them have no effect. Example:
        // puntoA (1,0) with separacionX 1.5 starts the hole at (2.5,0).
        pHoyoA = pA;
        pHoyoA.x += separacionX;

        pHoyoB = pB;
        pHoyoB.x += separacionX;

        base.Start();
    }

    void Detener()
    {
        if (ct != null)
        {//asignado el objeto
            StopCoroutine(ct);//Para q no se repita si lo dejo en update
            ct = null;
        }
    }

    void IniciarMovimientoMapa()
    {
        ct = StartCoroutine("RutinaMover");
    }
}
