/*
 * Loads and opens a level. Awake decides whether to request an ad, picks a random transition
 * material, sets the world background and starts CargarNivel. That coroutine instantiates the
 * level prefab, hands its BallMovement to GameControl, hides the object named Externo and animates
 * the material's _Progress from 0 to 1. InitGif then either plays a frame-by-frame intro when
 * lvlLoad is 0 or skips it. Both paths reactivate Externo, start the game state, call InitMove and
 * destroy this loader.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CargadorPrefabLevel : MonoBehaviour
{
    GameObject nivel;
    GameControl scriptC;
    public Material mat_Externo;
    public Material[] mats;
    public GameObject ball_hoyo;
    /// <summary>
    /// Handle to the running CargarNivel coroutine so OnDisable and Awake can stop it.
    /// </summary>
    private Coroutine rutina = null;

    [Range(0f, 1f)]
    private float dis = 1f;
    public SpriteRenderer img;
    public Sprite[] frames;
    public float FrameTimer;
    public float FrameCara;
    public SpriteRenderer fondoGame;
    public GameObject loadScreen;
    public float duracion3;
    
    void OnDisable()
    {
        if (rutina != null)
        {
            StopCoroutine(rutina);
        }
        StopCoroutine(Animar());
    }
    // Start is called before the first frame update
    void Awake()
    {
        CheckPublicidad();

        loadScreen.SetActive(true);
        img.enabled = false;
        CargarFondoGame();
        scriptC = GameObject.Find("GameControl").GetComponent<GameControl>();
        if (rutina != null)
        {
            StopCoroutine(rutina);
            rutina = null;

        }
        ElegirEfecto();

        rutina = StartCoroutine("CargarNivel");

    }
    void ElegirEfecto()
    {
        // The int overload of Random.Range excludes the upper bound, so the pick is always an
        // index inside mats.
        mats = Resources.LoadAll("EfectosInit", typeof(Material)).Cast<Material>().ToArray();
        int auxMat = Random.Range(0, mats.Length);
        mat_Externo = mats[auxMat];
    }

    public void CargarNivelPrefab(int lvl)
    {


        // Prefab name m{world}_Nivel_{lvl} at the Resources root, unlike CargarNivel, which looks
        // under Niveles/{world}/.
        string auxNivelPrefab = "m" + StaticValues.mundoLvl + "_Nivel_" + lvl;
        nivel = Instantiate(Resources.Load(auxNivelPrefab, typeof(GameObject))) as GameObject;
        ball_hoyo = Buscar(nivel.transform, "Externo");
        scriptC.scriptBall = nivel.GetComponentInChildren<BallMovement>();     
        ball_hoyo.SetActive(false);
        // Toggling inactive then active runs the object's OnDisable and OnEnable handlers again.
        ball_hoyo.SetActive(true);
        scriptC.IniciarGameState();
        Destroy(this.gameObject);


    }

    IEnumerator CargarNivel()
    {
        loadScreen.SetActive(false);
        mat_Externo.SetFloat("_Progress", 0);
        // World 2, level 5 loads Resources/Niveles/2/m2_Nivel_5.
        string auxNivelPrefab = "Niveles/" + StaticValues.mundoLvl + "/m" + StaticValues.mundoLvl + "_Nivel_" + StaticValues.lvlGame;
        nivel = Instantiate(Resources.Load(auxNivelPrefab, typeof(GameObject))) as GameObject;
        scriptC.scriptBall = nivel.GetComponentInChildren<BallMovement>();
        ball_hoyo = Buscar(nivel.transform, "Externo");
        // Kept inactive until the transition and any intro finish.
        ball_hoyo.SetActive(false);

        dis = 0.0f;
        // t reaches 1 after duracion3 seconds. timeScale is forced to 1 first because a value of 0
        // keeps deltaTime at 0, and the loop would never end.
        float rate = 1 / duracion3;

        float t = 0.0f;
        Time.timeScale = 1;
        while (t < 1.0f)
        {
            t += Time.deltaTime * rate;

            dis = Mathf.Lerp(0f, 1.0f, t);
            mat_Externo.SetFloat("_Progress", dis);
            dis += 0.01f;
            yield return true;
        }
        MusicManager.instance.SubirSonidoBound();

        InitGif();

    }
    /// <summary>
    /// Depth-first search of target and all descendants; returns the first exact name match, or
    /// null.
    /// </summary>
    public GameObject Buscar(Transform target, string name)
    {
        if (target.name == name)
        {
            return target.gameObject;
        }
        for (int i = 0; i < target.childCount; i++)
        {
            GameObject result = Buscar(target.GetChild(i), name);
            if (result != null)
            {
                return result;
            }
        }
        return null;
    }
    public void InitGif()
    {
        // lvlLoad 0 plays the intro frames; any other value starts play at once.
        if (StaticValues.lvlLoad == 0)
        {
            img.enabled = true;
            StartCoroutine("Animar");
        }
        else
        {
            Destroy(img.gameObject);
            ball_hoyo.SetActive(true);
            if (scriptC == null)
            {
                scriptC.scriptBall = nivel.GetComponentInChildren<BallMovement>();
            }

            scriptC.IniciarGameState();
            EventManagerLevels.InitMove();
            Destroy(this.gameObject);

        }
    }
    IEnumerator Animar()
    {
        if (scriptC == null)
        {
            scriptC.scriptBall = nivel.GetComponentInChildren<BallMovement>();
        }
        MusicManager.instance.Sonido_EffectAranyaGif();
        float auxFrameTimer = FrameTimer;


        for (int i = 0; i < frames.Length; i++)
        {

            img.sprite = frames[i];
            yield return new WaitForSeconds(auxFrameTimer);
            // Frames 0..15 each wait FrameTimer. From frame 16 the wait is FrameCara. After frame
            // 19 it drops to 0.12 s and the intro sound is swapped for the smoke sound.
            if (i == 15)
            {
                auxFrameTimer = FrameCara;
            }
            else if (i == 19)
            {
                auxFrameTimer = 0.12f;
                MusicManager.instance.StopSonidoClipGif();
                MusicManager.instance.Sonido_Humo();
            }

        }
        yield return new WaitForSeconds(0.1f);
        Destroy(img.gameObject);
        ball_hoyo.SetActive(true);
        scriptC.IniciarGameState();
        EventManagerLevels.InitMove();
        Destroy(this.gameObject);

    }
    void CargarFondoGame()
    {
        fondoGame.sprite = Resources.Load<Sprite>("Fondos/" + StaticValues.mundoLvl);
    }
    void CheckPublicidad()
    {
        // From timerSaved: below -4 it resets to -1 with no request, and from -4 to below 0 an ad
        // is requested. Otherwise an ad is requested with true once maxTimer seconds have passed.
        // Failing that, with no interstitial showing, falloCount counts up until it reaches
        // totalFallo, then tipoPubli becomes 1 and an ad is requested. With totalFallo 3 from 0,
        // three loads only count and the fourth requests.
        StaticValues.tipoPubli = 0;
        if(StaticValues.timerSaved < -4)
        {
            StaticValues.timerSaved = -1;
        }
        else if (StaticValues.timerSaved < 0)
        {
            ManagerAdControler.instance.PedirAnuncio_new();
        }
        else
        {
            float timeOfRemoveAds = Time.realtimeSinceStartup - StaticValues.timerSaved;

            if (timeOfRemoveAds >= StaticValues.maxTimer)
            {
                ManagerAdControler.instance.PedirAnuncio_new(true);
            }
            else if (StaticValues.isShowInter == false)
            {
                if (StaticValues.falloCount >= StaticValues.totalFallo)
                {
                    StaticValues.tipoPubli = 1;
                    ManagerAdControler.instance.PedirAnuncio_new();
                }
                else
                {
                    StaticValues.falloCount += 1;
                }
            }

        }
    }
}
