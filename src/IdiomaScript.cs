/*
 * Loads and saves the player's language, music, sound-effect, tutorial and rating-panel settings
 * through PlayerPrefs and the shared StaticValues flags, and refreshes the menu's labels and
 * toggle icons to match. MenuScript calls CargarPref and then IniciarIdiomaSonido at start. Later,
 * each options button flips a StaticValues flag and calls the matching ...InOptions method, which
 * writes the new value to PlayerPrefs before redrawing. Music and effect changes are passed to the
 * MusicManager found in Awake, so that lookup must run before any Update call. Booleans are stored
 * as the ints 1 and 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IdiomaScript : MonoBehaviour
{
    /// <summary>
    /// Menu labels whose text UpdateIdioma overwrites with English or Spanish strings each time the
    /// language changes.
    /// </summary>
    public Text txt1, txt2, txt3, txt4, txt5, txt6, txt7, txt8, txt9, txt10, txt11, txt12, txt13, txt14, txt16, txt17,
        txt18, txt19, txt20;
    public Image imgIdioma;
    public Sprite spainFlag, englishFlag;
    public Image imgMusica;
    public Sprite sonidoON, sonidoOFF;
    public Image imgSonidoEffect;
    /// <summary>
    /// Found once in Awake; UpdateMusica and UpdateEffects pass the on/off state to it.
    /// </summary>
    MusicManager scriptMusic;
    public Image imgTutorial;
    public Sprite tutorialON, tutorialOFF;
    public string tituloW0, tituloW1, tituloW2;
    void Awake()
    {
        scriptMusic = FindObjectOfType<MusicManager>();
    }
    void Start()
    {
        // The banner is requested only when the ad controller reports a connection.
        if (ManagerAdControler.instance.CheckInernet() == true)
        {
            ManagerAdControler.instance.ShowBanner();
        }
    }
    public void CargarPref()
    {
        // The presence of the language key alone decides whether all saved settings are read. If
        // it exists the other keys are read too, and any of them that is missing reads as 0 (off),
        // which is the default PlayerPrefs.GetInt returns.
        if (PlayerPrefs.HasKey("IdiomaUK") == true)
        {
            StaticValues.isUK = (PlayerPrefs.GetInt("IdiomaUK") == 1) ? true : false;
            StaticValues.isMusicFondo = (PlayerPrefs.GetInt("MusicaFondo") == 1) ? true : false;
            StaticValues.isMusicEffect = (PlayerPrefs.GetInt("MusicaEffect") == 1) ? true : false;
            StaticValues.showPanelRate = PlayerPrefs.GetInt("rate");
            StaticValues.isHelp = (PlayerPrefs.GetInt("Help") == 1) ? true : false;
        }
        else
        {
            // First run: Spanish is chosen when the device language name contains "Spanish" and
            // English otherwise. Every default below is written at once, so later runs take the
            // branch above.
            if (Application.systemLanguage.ToString().Contains("Spanish") == true)
            {
                StaticValues.isUK = false;
            }
            else
            {
                StaticValues.isUK = true;
            }
            int a = StaticValues.isUK ? 1 : 0;
            PlayerPrefs.SetInt("IdiomaUK", a);

            StaticValues.isMusicFondo = true;
            PlayerPrefs.SetInt("MusicaFondo", 1);
            StaticValues.isMusicEffect = true;
            PlayerPrefs.SetInt("MusicaEffect", 1);
            StaticValues.showPanelRate = 0;
            PlayerPrefs.SetInt("rate", 0);
            StaticValues.isHelp = true;
            PlayerPrefs.SetInt("Help", 1);
        }
    }
    /// <summary>
    /// Redraws all four settings from StaticValues without writing PlayerPrefs, so CargarPref must
    /// run first.
    /// </summary>
    public void IniciarIdiomaSonido()
    {
        UpdateIdioma();
        UpdateMusica(StaticValues.isMusicFondo);
        UpdateEffects();
        UpdateTutorial();
    }
    /// <summary>
    /// The caller has already toggled StaticValues.isUK; this method only saves the value and
    /// redraws.
    /// </summary>
    public void UpdateIdiomaInOptions()
    {
        int a = StaticValues.isUK ? 1 : 0;
        PlayerPrefs.SetInt("IdiomaUK", a);
        UpdateIdioma();
    }
    void UpdateIdioma()
    {
        // Both branches assign the same label fields. A label added to one language must also be
        // added to the other, or it keeps the previous language's text.
        if (StaticValues.isUK == true)
        {
            imgIdioma.sprite = englishFlag;
            txt1.text = "MUSIC";
            txt2.text = "EFFECT";
            txt3.text = "LANGUAGE";
            txt4.text = "TUTORIAL";


            txt5.text = "PLAY";
            txt6.text = "SHOP";
            txt7.text = "OPTIONS";
            txt8.text = "EXIT";
            txt9.text = "GO BACK";
            txt10.text = "SHOP";
            txt11.text = "BUY";
            txt12.text = "ACTIVE";

            txt13.text = "WORLDS";

            txt14.text = "Thanks for playing. If you have been enyoing, leave a positive rewiev. Then we will know that we can continue making new levels!";
            txt16.text = "LATER";

            txt17.text = "Currently we have to comply the European GDPR regulation law to show Ads. As a user it is useful to choose what kind of ads you will see. \n\nWe give you this options:\n\n- Personal Ads: there will be shown ads that are interesting for you, because the ads will be chosen according to your data and your internet searches.\n\n- Non-Personal Ads: there will be shown random ads, which will probably be irrelevant for you, because your data information will not be checked.\n\nThis App will show ads, so maybe it is better to show the best ads for you. \n\nAnother option is closing the app, but if you think that this app has too much ads, tell us and we will correct it.\n\nThanks!";
            txt18.text = "Personal Ads";
            txt19.text = "No Personal Ads";


            txt20.text = "Rate";
        }
        else
        {
            imgIdioma.sprite = spainFlag;
            txt1.text = "MUSICA";
            txt2.text = "EFECTO";
            txt3.text = "IDIOMA";
            txt4.text = "TUTORIAL";
            txt5.text = "JUGAR";
            txt6.text = "TIENDA";
            txt7.text = "OPCIONES";
            txt8.text = "SALIR";
            txt9.text = "VOLVER";
            txt10.text = "TIENDA";
            txt11.text = "COMPRAR";
            txt12.text = "ACTIVAR";

            txt13.text = "MUNDOS";

            txt14.text = "Gracias por jugar. Si te está gustando, ¡Déjanos un comentario positivo! Así sabremos que podemos continuar haceciendo niveles nuevos.";
            txt16.text = "MAS TARDE";

            txt17.text = "Ahora para mostrar Anuncios, tenemos que cumplir con la normativa Europea GDPR.\nEs útil para que tú como usuario puedas decidir que manera quieres que se te muestres los anuncios. \nTe damos las siguientes opciones: \n\n- Personalizados: Los anuncios que se muestren, serán mostrados según tus datos, siendo anuncios que podrían ser atractivos y sean para ti interesantes. \n\n- No personalizados: De la subasta de anuncios, se cargará un anuncio aleatorio, que lo más probable sea irrelevante para ti.\n\nYa que se van a mostrar anuncios, mejor que sea algo que pueda tener relación con lo que buscas, ¿verdad?\n\nOtra opción que hay es, directamente cerrar el juego porque no quieres recibir anuncios. Aunque si crees que agobian mucho los anuncios en este juego, háznoslo saber, y lo corregiremos!\n\nGracias!";
            txt18.text = "Personalizados";
            txt19.text = "No Personalizados";


            txt20.text = "Puntuar";
        }
    }
    /// <summary>
    /// Saves first, then redraws; MenuScript.Button_MusicaFondo flips the flag before calling this.
    /// </summary>
    public void UpdateMusicFondoInOptions()
    {
        int a = StaticValues.isMusicFondo ? 1 : 0;
        PlayerPrefs.SetInt("MusicaFondo", a);
        UpdateMusica(StaticValues.isMusicFondo);
    }
 
    public void UpdateTutorialInOptions()
    {
        int a = StaticValues.isHelp ? 1 : 0;
        PlayerPrefs.SetInt("Help", a);
        UpdateTutorial();
    }
    public void UpdateTutorial()
    {
        if (StaticValues.isHelp == true)
        {
            imgTutorial.sprite = tutorialON;
        }
        else
        {
            imgTutorial.sprite = tutorialOFF;
        }
    }
    /// <summary>
    /// Takes the state as a parameter instead of reading StaticValues, but its callers here pass
    /// StaticValues.isMusicFondo.
    /// </summary>
    public void UpdateMusica(bool m)
    {
        if (m == true)
        {
            imgMusica.sprite = sonidoON;
        }
        else
        {
            imgMusica.sprite = sonidoOFF;
        }
        scriptMusic.ControlMusicFondo(m);
    }
    public void UpdateMusicEffectsInOptions()
    {
        int a = StaticValues.isMusicEffect ? 1 : 0;
        PlayerPrefs.SetInt("MusicaEffect", a);
        UpdateEffects();
    }
    /// <summary>
    /// Unlike UpdateMusica, this reads StaticValues.isMusicEffect directly; the same two sprites
    /// serve both the music and the effects icon.
    /// </summary>
    public void UpdateEffects()
    {
        if (StaticValues.isMusicEffect == true)
        {
            imgSonidoEffect.sprite = sonidoON;
        }
        else
        {
            imgSonidoEffect.sprite = sonidoOFF;
        }
        scriptMusic.ControlMusicEffect(StaticValues.isMusicEffect);
    }
}
