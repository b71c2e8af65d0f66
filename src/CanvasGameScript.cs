/*
 * Handles the in-game UI buttons. Pause freezes scaled time, flips GameControl.isGameActive and
 * shows the pause panel. The sound button toggles music and effects together, saves the choice to
 * PlayerPrefs and forwards it to MusicManager. The navigation buttons write values into
 * StaticValues (menu step, level, world, load mode) before loading a scene by build index, and the
 * next scene reads those values. isFinWorld on GameControl decides which menu step or scene each
 * navigation button targets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CanvasGameScript : MonoBehaviour
{
    public GameControl scriptGameControl;
    public GameObject panelPause;
    public Sprite[] sonidoImg;
    public Image btSonido;

    private bool hayMusica;
    public MusicManager scriptMusic;


    void Awake()
    {
        // The MusicManager is found at runtime because it lives across scene loads.
        scriptMusic = FindObjectOfType<MusicManager>();
        if (panelPause.activeSelf)
        {
            panelPause.SetActive(false);
        }
    }


    public void ButtonPAUSE(bool s)
    {
        if (s)
        {
            // A timeScale of 0 stops scaled time, so WaitForSeconds delays and physics halt until
            // the game is resumed with a timeScale of 1.
            Time.timeScale = 0;
            // The icon shows sound as on if either channel is on, and hayMusica records that state
            // so the next ButtonMusica press turns both channels off.
            if (StaticValues.isMusicEffect|| StaticValues.isMusicFondo)
            {
                hayMusica = true;
                btSonido.sprite = sonidoImg[0];
            }
            else
            {
                hayMusica = false;
                btSonido.sprite = sonidoImg[1];
            }
        }
        else
        {
            Time.timeScale = 1;
        }
        // The drawing input in DibujarLinea2D checks this flag, so no lines can be drawn while
        // paused.
        GameControl.isGameActive = !s;
        panelPause.SetActive(s);
    }

    public void ButtonMusica()
    {
        if (hayMusica)
        {
            hayMusica = false;
            StaticValues.isMusicFondo = false;
            StaticValues.isMusicEffect = false;
            // The flags were set just above, so this stores 0 here and 1 in the else branch.
            // MusicManager.Start reads these keys back as 1 for on.
            int i = (!StaticValues.isMusicFondo) ? 0 : 1;
            PlayerPrefs.SetInt("MusicaFondo", i);
            i = (!StaticValues.isMusicEffect) ? 0 : 1;
            PlayerPrefs.SetInt("MusicaEffect", i);
            btSonido.sprite = sonidoImg[1];
        }
        else
        {
            hayMusica = true;
            StaticValues.isMusicFondo = true;
            StaticValues.isMusicEffect = true;
            int i = (!StaticValues.isMusicFondo) ? 0 : 1;
            PlayerPrefs.SetInt("MusicaFondo", i);
            i = (!StaticValues.isMusicEffect) ? 0 : 1;
            PlayerPrefs.SetInt("MusicaEffect", i);
            btSonido.sprite = sonidoImg[0];
        }
        // Both channels always receive the same value, so the toggle never leaves music and
        // effects in different states.
        scriptMusic.ControlMusicFondo(hayMusica);
        scriptMusic.ControlMusicEffect(hayMusica);

    }

    public void ButtonMENU()
    {
        if(!scriptGameControl.isFinWorld){
            StaticValues.step = MenuStep.Levels;
        }else{
            StaticValues.step = MenuStep.Panel;
        }
        SceneManager.LoadScene(1);
    }

    public void ButtonREPETIR()
    {
        StaticValues.lvlLoad = 1; //Ya no cargas mas niveles, repites el mismo
        GameControl.isGameActive = false;
        SceneManager.LoadScene(2);
    }

    public void ButtonNextLevel()
    {
        if(!scriptGameControl.isFinWorld){
            // Within a world, this moves to the following level and reloads the game scene. When a
            // world is finished, it advances the world index and returns to the menu scene.
            StaticValues.lvlGame++;
            StaticValues.lvlLoad = 0;
            SceneManager.LoadScene(2);
        }else{
            StaticValues.mundoLvl++;
            StaticValues.step = MenuStep.Panel;
            SceneManager.LoadScene(1);
        }
    }

    public void ButtonMENU_WORLD()
    {
        if(!scriptGameControl.isFinWorld){
            StaticValues.step = MenuStep.World;
        }
        else
        {
            StaticValues.step = MenuStep.Panel;
        }

        SceneManager.LoadScene(1);
    }
}
