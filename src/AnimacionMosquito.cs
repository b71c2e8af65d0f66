/*
 * Cycles a SpriteRenderer through sprite frames. Start launches an idle loop over spNormal with a
 * random delay for each frame. AnimarMuerte switches to a looping spFin sequence with a fixed
 * interval, and it first stops the idle loop through the stored ct handle so that only one loop
 * sets the sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimacionMosquito : MonoBehaviour
{
    public Sprite[] spFin;
    public Sprite[] spNormal;

    private int animValor;

    public SpriteRenderer img;

    public float timerAnimMuerte;
    public float timerMinAnimNormal;
    public float timerMaxAnimNormal;

    Coroutine ct;
    void OnDisable()
    {
        StopCoroutine(AnimarAranyaFIN());
        if (ct != null)
        {
            StopCoroutine(ct);
            ct = null;
        }


    }

    public void AnimarMuerte()
    {
        StartCoroutine("AnimarAranyaFIN");
    }

    IEnumerator AnimarAranyaFIN()
    {
        if (ct != null)
        {
            StopCoroutine(ct);
            ct = null;
        }
        // The index is reset so the death frames begin at spFin[0], whatever frame the idle loop
        // had reached.
        animValor = 0;
        while (true)
        {
            img.sprite = spFin[animValor];
            yield return new WaitForSeconds(timerAnimMuerte);

            animValor++;
            if (animValor >= spFin.Length)
            {
                animValor = 0;
            }
        }
    }


    void Start()
    {
        ct = StartCoroutine("AnimarNormal");
    }

    IEnumerator AnimarNormal()
    {
        animValor = 0;
        float valorSpera = 0;
        while (true)
        {
            img.sprite = spNormal[animValor];

            // This is the float overload, so each frame waits a random time between the two
            // fields. For example, 0.2 and 0.5 give any wait in that span.
            valorSpera = Random.Range(timerMinAnimNormal, timerMaxAnimNormal);
            yield return new WaitForSeconds(valorSpera);

            animValor++;
            if (animValor >= spNormal.Length)
            {
                animValor = 0;
            }
        }
    }
}
