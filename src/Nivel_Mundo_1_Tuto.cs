using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Nivel_Mundo_1_Tuto : LevelScript
{
    public float duracion;
    public GameObject puntoA, puntoB;
    Vector2 pA, pB;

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

    /// <summary>
    /// Moves the block back and forth with no end after a 0.3 s pause. Duracion 3 gives rate about
    /// 0.33, so each leg takes 3 seconds.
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
                // On the last frame t can pass 1. Mathf.Lerp clamps it, so the block ends exactly
                // on pB.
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

    // Start is called before the first frame update
    void Start()
    {
        //Buscamos en escena los objetos
        pA = puntoA.transform.position;
        pB = puntoB.transform.position;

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
        // Ct keeps the handle so Detener can stop this routine when the map halts or the object is
        // disabled.
        ct = StartCoroutine("RutinaMover");
    }
}
