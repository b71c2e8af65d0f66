/*
 * Plays a sprite-frame animation for the ball from a sheet loaded for the active skin, switching
 * between idle, collision and win frame ranges. Start loads the sheet and launches AnimarBall,
 * which loops the current range until AnimacionGanador clears inGame, while AnimarColision can
 * swap in the collision range at any time. Once the collision range has played through, the loop
 * returns to the idle range. After the loop, the coroutine finds the object named Mosquito,
 * triggers its death animation and moves the ball on top of it. It then plays the win frames,
 * removing the mosquito and starting a grow effect at set frames, and finally destroys the ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimBallMain : MonoBehaviour
{
    public AnimacionMosquito scriptM;

    public SpriteRenderer img;
    public Sprite[] ballSkinSprite;
    /// <summary>
    /// inGame keeps the idle/collision loop running; isCol marks that a collision range was
    /// started, so the wrap falls back to the idle range.
    /// </summary>
    bool inGame,isCol;
    int cFrame;
    float offsetY = 0.25f, timerAnim = 0.25f;
    int minFrame, maxFrame;
    /// <summary>
    /// Inclusive frame index ranges into ballSkinSprite; minNormal defaults to 0.
    /// </summary>
    int minNormal,maxNormal = 19;
    int minCol = 22,maxCol = 23;
    int minGanador = 24, maxGanador = 31;
    float tiempoSize = 1f;
    float minSize =1f;
    float maxSize = 1.2f;

    /// <summary>
    /// Replacement ranges that Start copies over the defaults when StaticValues.skinIndex is 6 or
    /// 7.
    /// </summary>
    int min_animNormal_Prob, max_animNormal_Prob = 3;
    int min_Col_Prob = 2, max_Col_Prob = 3;
    int min_Win_Prob =5 , max_Win_Prob =11;

    void OnDisable()
    {
        StopCoroutine(AnimarBall()); 
        StopCoroutine(CambiarSize());

    }
    void Start()
    {
        img = GetComponent<SpriteRenderer>();
        CargarSkinActual();
        img.sprite = ballSkinSprite[minNormal];
        isCol = false;
        inGame = true;
        // The first sprite was already set from minNormal, which is 0 in both range sets, so this
        // order does not change the first frame.
        if (StaticValues.skinIndex == 6 || StaticValues.skinIndex == 7)
        {
            minCol = min_Col_Prob;
            maxCol = max_Col_Prob;
            minNormal = min_animNormal_Prob;
            maxNormal = max_animNormal_Prob;
            minGanador = min_Win_Prob;
            maxGanador = max_Win_Prob;
        }

        StartCoroutine("AnimarBall");

    }
    void CargarSkinActual()
    {
        // Sheet path is StaticValues.ruta plus the name of the active skin entry; every frame
        // index used below must exist in this array.
        ballSkinSprite = Resources.LoadAll<Sprite>(StaticValues.ruta + "/" + SaveLoad.nivelesGameControl.skinsBall[SaveLoad.nivelesGameControl.indexSkinActiva].name);

    }
    IEnumerator AnimarBall()
    {
        minFrame = minNormal;
        maxFrame = maxNormal;
        cFrame = minNormal;
        while (inGame)
        {
            yield return new WaitForSeconds(timerAnim);
            // Frames show while cFrame <= maxFrame; the idle range 0..19 shows 20 frames, then
            // restarts at 0. After a collision range such as 22..23, the limits return to the idle
            // range before the restart, so the collision frames play once.
            if (cFrame > maxFrame)
            {
                if (isCol)
                {
                    maxFrame =maxNormal;
                    minFrame =minNormal;
                }
                cFrame = minFrame;
            }
            img.sprite = ballSkinSprite[cFrame];
            cFrame++;
        }

        // Reached only after AnimacionGanador sets inGame to false.
        GameObject auxMosquito = GameObject.Find("Mosquito");
        scriptM = auxMosquito.GetComponent<AnimacionMosquito>();
        Vector3 posMosquito=transform.position;
        float incremntoY_Mosquito = 0;
        if (scriptM)
        {
            scriptM.AnimarMuerte();
            posMosquito = auxMosquito.GetComponent<Transform>().position;
            incremntoY_Mosquito= auxMosquito.GetComponent<SpriteRenderer>().bounds.size.y;
        }

        // Two more ticks of the current range before the win sequence starts.
        for(int i = 0; i < 2; i++)
        { 
            yield return new WaitForSeconds(timerAnim);
            if (cFrame > maxFrame)
            {
                if (isCol)
                {
                    maxFrame = maxNormal;
                    minFrame = minNormal;
                }
                cFrame = minFrame;
            }
            img.sprite = ballSkinSprite[cFrame];
            cFrame++;

        }
        yield return new WaitForSeconds(timerAnim);
        // Centres the ball above the mosquito at half the mosquito height plus half the ball
        // height, minus offsetY (0.25), so the two overlap slightly. Without a mosquito script,
        // the ball's own position is used and the added height is 0.
        transform.position = new Vector3(posMosquito.x, posMosquito.y + (incremntoY_Mosquito/2)+(img.bounds.size.y/2) - offsetY, transform.position.z);
        cFrame = minGanador;

        while (cFrame <= maxGanador)
        {
            img.sprite = ballSkinSprite[cFrame];
            // Frame 26 (default win range 24..31) or frame 6 (range 5..11 for skins 6 and 7)
            // removes the mosquito, lowers the ball by a quarter of the mosquito height and plays
            // the eating sound. The next frame, 27 or 7, starts the grow effect.
            if (cFrame == 26 || cFrame==6)
            {
                if (scriptM)
                {
                    Destroy(scriptM.gameObject);
                }
                transform.position = new Vector3(transform.position.x, transform.position.y - (incremntoY_Mosquito/4), transform.position.z);
                MusicManager.instance.Sonido_Comer();
            }
            else if (cFrame == 27|| cFrame == 7)
            {
                StartCoroutine(CambiarSize());
            }
            // Each win frame lasts 0.4 s, so the default 8 frames take 3.2 s, plus 0.4 s before
            // the ball is destroyed.
            yield return new WaitForSeconds(0.4f);
            cFrame++;
        }
        yield return new WaitForSeconds(0.4f);
        Destroy(gameObject);

    }
    /// <summary>
    /// Called by BallMovement on every collision; shows the first collision frame at once instead
    /// of waiting for the next tick.
    /// </summary>
    public void AnimarColision()
    {
        maxFrame = maxCol;
        minFrame = minCol;
        cFrame = minFrame;
        img.sprite = ballSkinSprite[cFrame];
        isCol = true;
    }

    public void AnimacionGanador()
    {
        inGame = false;
    }


    IEnumerator CambiarSize()
    {

        // t goes from 0 to 1 over tiempoSize seconds (1 s), scaling x and y from 1 to 1.2; z scale
        // is set to 0.
        float rate = 1 / tiempoSize;

        float t = 0.0f;
        while (t < 1.0f)
        {
            t += Time.deltaTime * rate;
            transform.localScale = new Vector3(Mathf.Lerp(minSize, maxSize, t), Mathf.Lerp(minSize, maxSize, t), 0);

            yield return true;
        }

    }
}
