/*
 * Keeps one persistent audio manager across scenes and plays every game sound effect through
 * dedicated AudioSources. The on/off state comes from PlayerPrefs in Start and can later be
 * changed through ControlMusicFondo and ControlMusicEffect. Every effect method checks
 * hayMusicEffect first. The randomised effects pick one clip from an array per call. Some sources
 * share an AudioSource, so starting one sound replaces another, and pitch or volume changes made
 * by one method persist until another method resets them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MusicManager : MonoBehaviour
{

    /// <summary>
    /// This static reference is how other scripts, such as DibujarLinea2D, reach the manager
    /// without a scene reference.
    /// </summary>
    public static MusicManager instance = null;
    //Clips apra esta escena
    public AudioClip[] sonidoEffectRebote;
    public AudioClip[] sonidoEffectBallRoja;
    public AudioClip sonidoEffectBallBoom;

    public AudioClip sonidoEffectAranyaGif;
    public AudioClip[] sonidoEffectCrearLinea;

    public AudioClip sonidoEffectTeleport;

    public AudioClip sonidoEffectTrigger;
    public AudioClip sonidoEffectExplosion;
    public AudioClip sonidoEffectTiendaRandom;
    public AudioClip sonidoEffectFelicidades;
    public AudioClip sonidoEffectComer;
    public AudioClip sonidoEffectChest;

    int maxLinea, maxRebote, maxBallRoja;
    public bool hayMusicFondo = true;
    public bool hayMusicEffect = true;
    public AudioSource sonidoFondo;
    public AudioSource sonidoClipsGifLinea;
    public AudioSource sonidoBallBound;
    public AudioSource sonidoBallRoja;
    public AudioSource sonidoBallBoom;
    public AudioSource sonidoTeleport;


    public AudioSource sonidoTrigger;
    public AudioSource sonidoExplosion;
    public AudioSource sonidoTiendaRandom;
    public AudioSource sonidoFelicidades;
    public AudioSource sonidoComer;
    public AudioSource sonidoChest;
    bool isPitchModificado;
    // Use this for initialization
    void Awake()
    {
        // Marking the object before the singleton check lets the first instance survive scene
        // loads. A later copy that finds another instance already set destroys its own GameObject.
        DontDestroyOnLoad(this);
        if (instance == null)
        {
            instance = this;
        }
        else
        if (instance != this)
        {
            Destroy(this.gameObject);
        }
        // The lengths are cached as exclusive upper bounds for the integer Random.Range. With 3
        // clips, the index is 0, 1 or 2.
        maxRebote = sonidoEffectRebote.Length;
        maxLinea = sonidoEffectCrearLinea.Length;
        maxBallRoja = sonidoEffectBallRoja.Length;
        sonidoBallBoom.pitch = 2;
        CargarClipsDefinitivos();
    }

    void Start()
    {
        Screen.sleepTimeout = 0;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // GetInt returns 0 for a missing key, so on a first run both flags become false and
        // override the inspector defaults until the sound button saves 1.
        hayMusicFondo = (PlayerPrefs.GetInt("MusicaFondo") == 1) ? true : false;
        hayMusicEffect = (PlayerPrefs.GetInt("MusicaEffect") == 1) ? true : false;
    }

    public void ControlMusicFondo(bool hay)
    {
        hayMusicFondo = hay;
        if (!hay)
        {
            // The background music is silenced by volume and not stopped, so it keeps playing.
            // Turning it back on restores a volume of 0.5.
            sonidoFondo.volume = 0;
        }
        else
        {
            sonidoFondo.volume = 0.5F;
        }
    }
    public void ControlMusicEffect(bool hay)
    {
        // Only the flag changes here, because each effect method checks it at the moment it plays.
        hayMusicEffect = hay;
    }



    void ReproducirSonido(AudioClip clipOriginal)
    {
        if (hayMusicEffect)
        {
            // PlayClipAtPoint creates a temporary source at the camera at 0.8 volume, which is
            // separate from the dedicated sources below.
            AudioSource.PlayClipAtPoint(clipOriginal, Camera.main.transform.position, 0.8f);
        }
    }

    public void Sonido_EffectRebote()
    {
        //CAMBIO PARA NUEVOS NIVELES
        if (hayMusicEffect)
        {
            int aux = Random.Range(0, maxRebote);
            sonidoBallBound.clip = sonidoEffectRebote[aux];
            sonidoBallBound.Play();
        }
    }

    public void Sonido_EffectAranyaGif()
    {
        if (hayMusicEffect)
        {
            // The volume is restored to 1 because StopSonidoClipGif only lowers it to 0.6 and does
            // not stop playback.
            sonidoClipsGifLinea.volume = 1;
            sonidoClipsGifLinea.clip = sonidoEffectAranyaGif;
            sonidoClipsGifLinea.Play();
        }
    }
    public void StopSonidoClipGif()
    {
        sonidoClipsGifLinea.volume = 0.6F;
    }

    void PararSonidoClip(AudioSource audio)
    {
        audio.Stop();
    }

    public void Sonido_Effect_CrearLinea()
    {
        if (hayMusicEffect)
        {
            int aux = Random.Range(0, maxLinea);
            // The line sounds share sonidoClipsGifLinea with the spider clip, so drawing a line
            // cuts off that clip and inherits whatever volume was last set on the source.
            sonidoClipsGifLinea.clip = sonidoEffectCrearLinea[aux];
            sonidoClipsGifLinea.Play();
        }
    }

    public void Sonido_BallRoja()
    {
        if (hayMusicEffect)
        {
            int aux = Random.Range(0, maxBallRoja);
            sonidoBallRoja.clip = sonidoEffectBallRoja[aux];
            sonidoBallRoja.Play();
        }
    }
    public void Sonido_BallBoom()
    {
        if (hayMusicEffect)
        {
            sonidoBallBoom.Play();
        }
    }

    public void Sonido_Teleport()
    {
        if (hayMusicEffect)
        {
            sonidoTeleport.Play();
        }
    }

    public void Sonido_Trigger()
    {
        if (hayMusicEffect)
        {
            // Trigger and smoke share sonidoTrigger, at pitch 1 and pitch 3. The flag records the
            // current pitch so each method only rewrites it when switching from the other one.
            if (isPitchModificado)
            {
                isPitchModificado = false;
                sonidoTrigger.pitch = 1F;
            }
            sonidoTrigger.Play();
        }
    }
    public void Sonido_Humo()
    {
        if (hayMusicEffect)
        {
            if (!isPitchModificado)
            {
                isPitchModificado = true;
                sonidoTrigger.pitch = 3F;
            }
            
            sonidoTrigger.Play();
        }
    }

    public void Sonido_Muerte()
    {
        if (hayMusicEffect)
        {
            // The bounce source stays muted until SubirSonidoBound sets its volume back to 1.
            sonidoBallBound.volume = 0;
            sonidoExplosion.Play();
        }
    }
    public void Sonido_TiendaRandom()
    {
        if (hayMusicEffect)
            sonidoTiendaRandom.Play();
    }
    public void Sonido_Felicidades()
    {
        if (hayMusicEffect)
        {
            sonidoFelicidades.Play();
        }
    }
    public void Sonido_Comer()
    {
        if (hayMusicEffect)
        {
            sonidoComer.Play();
        }
    }
    public void Sonido_Chest()
    {
        if (hayMusicEffect)
        {
            sonidoChest.Play();
        }
    }

    public void SubirSonidoBound()
    {
        sonidoBallBound.volume = 1;
    }

    void CargarClipsDefinitivos()
    {
        // The fixed clips are assigned once in Awake, so their play methods only need to call
        // Play.
        sonidoTrigger.clip = sonidoEffectTrigger;
        sonidoTiendaRandom.clip = sonidoEffectTiendaRandom;
        sonidoBallBoom.clip = sonidoEffectBallBoom;
        sonidoTeleport.clip = sonidoEffectTeleport;
        sonidoExplosion.clip = sonidoEffectExplosion;
        sonidoFelicidades.clip = sonidoEffectFelicidades;
        sonidoComer.clip = sonidoEffectComer;
        sonidoChest.clip = sonidoEffectChest;
    }

}
