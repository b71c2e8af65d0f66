using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves two blocks in opposite directions along the same axis, while moverBA keeps its own row or
/// column.
/// </summary>
public class Nivel_Mover_2_Objetos : LevelScript
{
    public float duracion;
    public GameObject puntoA, puntoB;
    Vector2 pA, pB;

    Vector2 pA_new, pB_new;
    public GameObject moverAB;//Bloque
    public GameObject moverBA;//Bloque

    public bool seMueveX;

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
                moverAB.transform.position = new Vector2(Mathf.Lerp(pA.x, pB.x, t), Mathf.Lerp(pA.y, pB.y, t));
                // Going from pB_new to pA_new mirrors moverAB: when one block is at A's end, the
                // other is at B's.
                moverBA.transform.position = new Vector2(Mathf.Lerp(pB_new.x, pA_new.x, t), Mathf.Lerp(pB_new.y, pA_new.y, t));

                yield return true;
            }

            //Eliminamos interpolacion y reemplazamois los puntos
            if (t >= 1)
            {
                //Invertidos los puntos
                Vector2 aux = pA;
                pA = pB;
                pB = aux;

                // Both pairs swap together so the two blocks stay mirrored.
                aux = pA_new;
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

        pA_new = pA;
        pB_new = pB;
        // Example: puntoA (0,2), puntoB (4,2), moverBA at y -1 and seMueveX true give a path for
        // moverBA from (4,-1) to (0,-1).
        if (seMueveX)
        {
            float y = moverBA.transform.position.y;
            pA_new.y = y;
            pB_new.y = y;
        }
        else
        {
            float x = moverBA.transform.position.x;
            pA_new.x = x;
            pB_new.x = x;
        }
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
