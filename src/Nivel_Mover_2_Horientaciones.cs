using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives two blocks on their own, each with its own points, duration and coroutine, so stopping
/// must cancel both handles.
/// </summary>
public class Nivel_Mover_2_Horientaciones : LevelScript
{

    public float duracion;
    public GameObject puntoA, puntoB;
    Vector2 pA, pB;

    public GameObject mover;//Bloque


    //VErsion nueva - nuv
    public float duracion_new;
    public GameObject puntoA_new, puntoB_new;
    Vector2 pA_new, pB_new;

    public GameObject mover_new;//Bloque

    Coroutine ct = null; //Usamos para comprobar que es la primera vez
    Coroutine ct_1 = null;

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

    /// <summary>
    /// Duracion 2 gives rate 0.5, so each leg of the first block takes 2 seconds.
    /// </summary>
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
                // Overshoot past 1 is clamped by Mathf.Lerp, so each leg ends exactly on its end
                // point.
                t += Time.deltaTime * rate; //Con velocidad
                //Movemos
                mover.transform.position = new Vector2(Mathf.Lerp(pA.x, pB.x, t), Mathf.Lerp(pA.y, pB.y, t));
                yield return true;
            }

            //Eliminamos interpolacion y reemplazamois los puntos
            if (t >= 1)
            {
                //Invertidos los puntos
                Vector2 aux = pA;
                pA = pB;
                pB = aux;
                t = 0;//Reinicio la interpolacion
            }
        }
    }

    IEnumerator RutinaMover_new()
    {
        //Aumentando las velocidad con 3 variabbles
        float rate = 1 / duracion_new, t = 0;

        // The second block waits 1 s instead of 0.3 s, so the two blocks start out of step.
        yield return new WaitForSeconds(1f);
        while (true)
        {
            //Hasta q realice toda la interpolacion
            while (t < 1)
            {
                // The rate comes from duracion_new, so this block keeps its own speed apart from
                // the first.
                t += Time.deltaTime * rate; //Con velocidad
                //Movemos
                mover_new.transform.position = new Vector2(Mathf.Lerp(pA_new.x, pB_new.x, t), Mathf.Lerp(pA_new.y, pB_new.y, t));
                yield return true;
            }

            //Eliminamos interpolacion y reemplazamois los puntos
            if (t >= 1)
            {
                //Invertidos los puntos
                Vector2 aux = pA_new;
                // Swapping pA_new and pB_new sends this block back on the next pass.
                pA_new = pB_new;
                pB_new = aux;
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

        pA_new = puntoA_new.transform.position;
        pB_new = puntoB_new.transform.position;

        base.Start();
    }

    void Detener()
    {
        if (ct != null)
        {//asignado el objeto
            StopCoroutine(ct);//Para q no se repita si lo dejo en update
            ct = null;
        }
        if (ct_1 != null)
        {
            StopCoroutine(ct_1);
            ct_1 = null;
        }
    }

    void IniciarMovimientoMapa()
    {
        ct = StartCoroutine("RutinaMover");
        // Both routines start together, and their own waits set the offset.
        ct_1 = StartCoroutine("RutinaMover_new");
    }
}
