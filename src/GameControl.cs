/*
 * Runs one level's round: while active it adds up time and drawn lines, and once the static
 * gameState turns nonzero it stops the map, fills the end panel and, on a win, grades stars, saves
 * progress and awards coins. The level prefab supplies its thresholds through
 * AsignamosValoresNivel, IniciarGameState starts the round, and the finalize event later freezes
 * time and shows the panel with the stars and coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour
{
    /// <summary>
    /// Static so other scripts can end the round; PanelGameControl sets -1 when the ball leaves its
    /// trigger.
    /// </summary>
    public static int gameState = 0;//0=>playGame, -1=>gameOver, 1=>Win
    private int coinGanados;
    public GameObject bt_Pause;
    public static bool isGameActive;

    //Panel Final del Juego
    public GameObject panelFin;
    public Text txtTitulo,txtFinalLineas,txtFinalTime,txtStrellas;

    private int contLineas;
    private float contTimer;
    private int totalStars;
    //Variable(Load-nivel)
    private int maxLineas_2_Strellas;
    private int maxLineas_3_Strellas;
    private float maxTimer,mitaTimer;

    public GameObject nivel;
    public bool isFinWorld;
    public GameObject btNextLvl;

    public BallMovement scriptBall;
    public PanelGameDone scriptPanelFinGame;

    void OnEnable()
    {
        EventManagerLevels.onFinalizarGame += LLamarActivarPanelFin;
    }
    private void OnDisable()
    {
        EventManagerLevels.onFinalizarGame -= LLamarActivarPanelFin;
    }

    void Awake()
    {
        //Desactivamos Panel que aparece al finalizar la partida
        if (panelFin.activeSelf)
        {
            panelFin.SetActive(false);
        }

        contLineas = 0;
        contTimer = 0;
    }

    //PnclSeleccionLvl.cs
    public void IniciarGameState()
    {
        gameState = 0;
        isGameActive = true;
        bt_Pause.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (isGameActive)
        {
            // Uses scaled time, so it stops growing once timeScale is 0.
            contTimer += Time.deltaTime;

            //GAME OVER - cuando la pelota cae en los hoyos y GANAR - cuando la pelota cae en el mounstruo se le inserta por Unity en el puero de cada uno
            if (gameState != 0)
            {
                // Cleared first so PanelFinJuego runs only once per round.
                isGameActive = false;
                PanelFinJuego();
            }
        }
    }

    //Seccion del Panel de FIN
    void PanelFinJuego()
    {
        bt_Pause.SetActive(false);//Desactivamos su boton
        // Stays -1 on a loss, since stars are only graded on a win, and that -1 is what the star
        // text shows.
        totalStars=-1;
        EventManagerLevels.DetenerMapa();

        if (gameState == -1)//Perdiste
        {
            txtTitulo.text = "GAME OVER";
            btNextLvl.SetActive(false);
            scriptBall.ActivarFinBallConExplosion(true);
        }
        else if (gameState == 1)//Ganaste
        {
            if (StaticValues.isUK)
            {
                txtTitulo.text = "CONGRATULATIONS";
            }
            else
            {
                txtTitulo.text = "FELICIDADES";
            }
            btNextLvl.SetActive(true);
            scriptBall.ActivarFinBallConExplosion(false);
            CantidadEstrellas();
        }

        //Mostramos datos en su panel final
        int intAux = (int)contTimer;
        txtFinalLineas.text = contLineas.ToString();
        txtFinalTime.text = intAux.ToString();

        txtStrellas.text = totalStars.ToString();//Dejamos este por tema del diseño
    }

    void LLamarActivarPanelFin()
    {
        Time.timeScale = 0;//Deteenmos el tiempo del juego

        if (panelFin != null)
        {
            panelFin.SetActive(true);
            // coinGanados is only set on a win, so after a loss this passes the last win's value
            // or 0.
            scriptPanelFinGame.CargaStarts(totalStars,coinGanados);//Cargamos panel y Ganacias
        }
    }




    public void CargarNivelPrefab(int lvl)
    {
        // Example: world 2, level 5 loads the resource m2_Nivel_5.
        string st = "m" + StaticValues.mundoLvl +"_Nivel_"+ lvl;
        //Cargar nivel y activarlo
        nivel = Instantiate(Resources.Load(st, typeof(GameObject))) as GameObject;
    }

    /// <summary>
    /// Example with 3-star limit 3, 2-star limit 5 and maxTimer 60 (half 30): 6 lines in 20 s gives
    /// 2 stars, in 40 s gives 1, and after 60 s at most 5 lines are needed for 1 star.
    /// </summary>
    void CantidadEstrellas()
    {
        //Condiciones<1minB,2minB,3pasar
        if (contTimer<mitaTimer)
        {
            if (contLineas <= maxLineas_3_Strellas)
            {
                totalStars=3;
            }
            else if (contLineas <= maxLineas_2_Strellas+1)
            {
                totalStars=2;
            }
            else if (contLineas <= maxLineas_2_Strellas+2)
            {
                totalStars=1;
            }
            else
            {
                totalStars=0;
            }
        }
        else if (contTimer<maxTimer)
        {
            if (contLineas <= maxLineas_3_Strellas)
            {
                totalStars=3;
            }
            else if (contLineas <= maxLineas_2_Strellas)
            {
                totalStars=2;
            }
            else if (contLineas <= maxLineas_2_Strellas+2)
            {
                totalStars=1;
            }
            else
            {
                totalStars=0;
            }
        }
        else
        {
            if (contLineas <= maxLineas_2_Strellas)
            {
                totalStars=1;
            }
            else
            {
                totalStars=0;
            }
        }

        ActualizarValoresDelGame();
    }

    void ActualizarValoresDelGame()
    {
        //Actualizamos nivel y estrellas
        int estrellasActualDelLVL=SaveLoad.nivelesGameControl.mundo[StaticValues.mundoLvl].estrellas[StaticValues.lvlGame];
        // Saved stars only rise; -1 marks a never-cleared level, so the first clear also logs
        // analytics and unlocks the next level or finishes the world.
        if (estrellasActualDelLVL<totalStars)
        {
            //Actualizamos
            SaveLoad.nivelesGameControl.mundo[StaticValues.mundoLvl].AsignarEstrellas(StaticValues.lvlGame,totalStars);
            if (estrellasActualDelLVL==-1)
            {
                //Analitica
                ManagerUnityAnalytics.NivelSuperadoMundo(StaticValues.lvlGame,StaticValues.mundoLvl);
                // With totalNiveles 10, clearing index 8 unlocks 9, while clearing 9 marks the
                // world finished.
                if (SaveLoad.nivelesGameControl.mundo[StaticValues.mundoLvl].totalNiveles-1>StaticValues.lvlGame)
                {
                    //habilitar el nevl
                     SaveLoad.nivelesGameControl.mundo[StaticValues.mundoLvl].ActivarLevel(StaticValues.lvlGame + 1);
                }
                else
                {
                    //Analitica
                    ManagerUnityAnalytics.MundoFinalizado(StaticValues.mundoLvl);
                    isFinWorld=true;
                }
            }   
        }
        
        // Also set on replays of the last level, which the branch above skips.
        if (SaveLoad.nivelesGameControl.mundo[StaticValues.mundoLvl].totalNiveles-1==StaticValues.lvlGame)
        {
            isFinWorld=true;
        }

        //Sumamos las monedas ganados
        coinGanados=(totalStars*totalStars)+1;
        SaveLoad.nivelesGameControl.SumarMonedas(coinGanados);
        StaticValues.coins=SaveLoad.nivelesGameControl.monedas;
        
        SaveLoad.Save();  
    }
    public void AsignamosValoresNivel(int maxL_3_S,int maxL_2_S,float maxT)
    {
        
        maxLineas_3_Strellas=maxL_3_S;
        maxLineas_2_Strellas= maxL_2_S;
        maxTimer=maxT;
        // Splits the fast tier from the normal tier, e.g. maxTimer 60 gives 30.
        mitaTimer=maxTimer/2;
    }

    public void SubirContadorLinea()
    {
        // Each call counts one line toward star grading and the end panel's line total.
        contLineas++;
    }
}
