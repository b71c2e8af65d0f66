/*
 * Runs the main menu scene. It loads or creates the save, applies stored settings, decides the
 * lock, star and counter state of each world and level button, and switches between the main,
 * world, level, options, shop, info and chest panels. Start reads StaticValues.step to reopen the
 * menu where a returning game left it. The game scene (build index 2) is preloaded with activation
 * held back, and ButtonLevel releases it once a level is picked. The chest flow goes from an ad
 * request through the video-finished event and an animation to a random coin roll and a save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    /// <summary>
    /// version and the three totals describe the current build; CargarSaveLoad writes them into a
    /// new save or uses them to upgrade an older one.
    /// </summary>
    public int version;
    public int totalWorlds, totalLevels, totalSkins;
    public Text txtMundoLevel;
    public Chest scriptChest;
    public SubirCoinInGame scriptCoin;
    /// <summary>
    /// The single load operation for the game scene, created by whichever of ButtonPlay or
    /// ButtonLevel runs first; isLevelCargado prevents a second one from starting.
    /// </summary>
    AsyncOperation async;
    public IdiomaScript scriptIdioma;
    public GameObject panelRateGame;
    /// <summary>
    /// Resources folder that holds the skin textures; Awake copies it into StaticValues.ruta, which
    /// CargarSaveLoad reads in Start.
    /// </summary>
    public string folder;
    /// <summary>
    /// One world button per saved world, indexed by world number; CargarMundos needs at least as
    /// many entries as the save has worlds.
    /// </summary>
    public ControlButtonMundo[] bt_Script_NivelesMundo;
    /// <summary>
    /// Level buttons for worlds 0, 1 and 2, indexed by level; Start walks all three arrays using
    /// bt_mundo_0's length.
    /// </summary>
    public ControlButton[] bt_mundo_0, bt_mundo_1, bt_mundo_2;
    public Sprite img_StarBuena, img_StarMala;
    public Text txtCoins;
    public GameObject lvlMenu, worldMenu, optionMenu, mainMenu, tiendaMenu, infoMenu;
    public GameObject chestMenu, chestPanelOpen, chestPanelERROR;
    public GameObject volverButton;
    public GameObject[] mundos;
    public RemoteSettingScript remoteScript;
    public GameObject panelError;
    public SizeScrollControl scriptSliderMenuWorld;

    /// <summary>
    /// Set at the end of CargarMundos; the two waiting coroutines poll it before touching world or
    /// level selection.
    /// </summary>
    public bool mundosCargados;
    public GameObject loadScreen;
    bool isLevelCargado;
    /// <summary>
    /// Running sum of the stars from every completed level CargarMundos has visited; it is compared
    /// with each world's unlock cost.
    /// </summary>
    int totalEstrellasMundo;

    /// <summary>
    /// Subscribed only while enabled, so a finished rewarded video opens the chest; OnDisable
    /// removes the handler.
    /// </summary>
    void OnEnable()
    {
        EventMediationManager.onVideoFinalizado += EventoVideoRewardFinished;
    }
    void OnDisable()
    {
        EventMediationManager.onVideoFinalizado -= EventoVideoRewardFinished;
        StopCoroutine(EsperarCargaMundosEntrarLevel());
        StopCoroutine(ChestOpen());
        StopCoroutine(EsperarCargaMundos());
        StopCoroutine(FinChestMode());
    }
    void Awake()
    {
        isLevelCargado = false;
        panelRateGame.SetActive(false);
        loadScreen.SetActive(false);
        StaticValues.ruta = folder;
        // Sets normal speed, because the menu's WaitForSeconds delays run on scaled time.
        Time.timeScale = 1f;
    }
    void Update()
    {
        // Escape does nothing while the chest panel is up. From any submenu it closes them all and
        // returns to the main menu; from the main menu it quits.
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            if (chestMenu.activeSelf == false)
            {
                if (mainMenu.activeSelf == false)
                {
                    volverButton.SetActive(false);
                    if (infoMenu.activeSelf == true)
                    {
                        infoMenu.SetActive(false);
                    }
                    if (optionMenu.activeSelf == true)
                    {
                        optionMenu.SetActive(false);
                    }
                    if (tiendaMenu.activeSelf == true)
                    {
                        tiendaMenu.SetActive(false);
                    }
                    if (worldMenu.activeSelf == true)
                    {
                        worldMenu.SetActive(false);
                    }
                    if (lvlMenu.activeSelf == true)
                    {
                        lvlMenu.SetActive(false);
                    }
                    mainMenu.SetActive(true);
                }
                else
                {
                    Application.Quit();
                }
            }
        }
    }
    void Start()
    {
        // Order matters: the save is loaded first, then settings are read from PlayerPrefs, and
        // only then are labels and icons drawn from them.
        CargarSaveLoad();
        scriptIdioma.CargarPref();
        scriptIdioma.IniciarIdiomaSonido();

        // Every level button starts locked; CargarMundos later unlocks the ones the save allows.
        int total = bt_mundo_0.Length;
        for (int i = 0; i < total; i++)
        {
            bt_mundo_0[i].ActivarButtonLevel(1, img_StarMala);
            bt_mundo_1[i].ActivarButtonLevel(1, img_StarMala);
            bt_mundo_2[i].ActivarButtonLevel(1, img_StarMala);
        }
        txtCoins.text = StaticValues.coins.ToString();

        if (infoMenu.activeSelf == true)
        {
            infoMenu.SetActive(false);
        }
        if (optionMenu.activeSelf == true)
        {
            optionMenu.SetActive(false);
        }
        if (tiendaMenu.activeSelf == true)
        {
            tiendaMenu.SetActive(false);
        }
        if (chestMenu.activeSelf == true)
        {
            chestMenu.SetActive(false);
        }

        // step records where the player should land. World reopens world selection, and Levels
        // goes straight to the level list of StaticValues.mundoLvl. Panel does the same as World
        // plus a possible rating prompt, and any other value shows the main menu.
        if (StaticValues.step == MenuStep.World)
        {
            ButtonPlay();
        }
        else if (StaticValues.step == MenuStep.Levels)
        {
            if (worldMenu.activeSelf == false)
            {
                worldMenu.SetActive(true);
            }
            if (mainMenu.activeSelf == true)
            {
                mainMenu.SetActive(false);
            }
            if (mundosCargados == false)
            {
                CargarMundos();
            }
            StartCoroutine("EsperarCargaMundosEntrarLevel");
        }
        else if (StaticValues.step == MenuStep.Panel)
        {
            //MOSTRAR PANEL DE VALORACION
            SolicitarRatedPanel();
            ButtonPlay();
        }
        else
        {
            if (worldMenu.activeSelf == true)
            {
                worldMenu.SetActive(false);
            }
            if (mainMenu.activeSelf == false)
            {
                mainMenu.SetActive(true);
            }
            if (lvlMenu.activeSelf == true)
            {
                lvlMenu.SetActive(false);
            }
        }
    }
    /// <summary>
    /// The panel can appear only while showPanelRate is 0 or 1. Start calls this only with step
    /// Panel, so the first check passes there. The second check also passes when mundoLvl is the
    /// last saved world, for example 3 worlds and mundoLvl 2. Afterwards step becomes World.
    /// </summary>
    void SolicitarRatedPanel()
    {
        if (StaticValues.showPanelRate <= 1)
        {
            //MOSTRAR PANEL DE VALORACION
            if (StaticValues.step == MenuStep.Panel)
            {
                panelRateGame.SetActive(true);
            }

            if (SaveLoad.nivelesGameControl.mundo.Count <= StaticValues.mundoLvl + 1)
            {
                panelRateGame.SetActive(true);
            }
        }

        StaticValues.step = MenuStep.World;
    }
    /// <summary>
    /// Only accepting (1) opens the store page and raises showPanelRate, so after two acceptances
    /// the counter reaches 2 and the panel stops appearing. Any other value just closes the panel.
    /// </summary>
    public void ButtonRate(int i)
    {
        //1 si
        //2 no
        if (i == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.calvitro.FeedTheWillow");
            StaticValues.showPanelRate++;
            PlayerPrefs.SetInt("rate", StaticValues.showPanelRate);
        }
        panelRateGame.SetActive(false);
    }
    /// <summary>
    /// Flips the language, then lets IdiomaScript save it and relabel the menu, and lets the chest
    /// refresh its name.
    /// </summary>
    public void Button_Idioma()
    {
        if (StaticValues.isUK == true)
        {
            StaticValues.isUK = false;
        }
        else
        {
            StaticValues.isUK = true;
        }
        scriptIdioma.UpdateIdiomaInOptions();
        scriptChest.UpdateChestName();
    }
    /// <summary>
    /// Same flip-then-save pattern as Button_Idioma, here for background music; the effects and
    /// tutorial buttons below follow it too.
    /// </summary>
    public void Button_MusicaFondo()
    {
        if (StaticValues.isMusicFondo == true)
        {
            StaticValues.isMusicFondo = false;
        }
        else
        {
            StaticValues.isMusicFondo = true;
        }
        scriptIdioma.UpdateMusicFondoInOptions();
    }
    public void Button_MusicaEffect()
    {
        if (StaticValues.isMusicEffect == true)
        {
            StaticValues.isMusicEffect = false;
        }
        else
        {
            StaticValues.isMusicEffect = true;
        }
        scriptIdioma.UpdateMusicEffectsInOptions();
    }

    public void Button_Tutorial()
    {
        if (StaticValues.isHelp == true)
        {
            StaticValues.isHelp = false;
        }
        else
        {
            StaticValues.isHelp = true;
        }
        scriptIdioma.UpdateTutorialInOptions();
    }
    public void ButtonSALIR()
    {
        Application.Quit();
    }
    /// <summary>
    /// Outside the level list, only the first open panel in the order world, options, shop, info,
    /// chest is closed before the main menu is shown. From the level list it steps back to world
    /// selection.
    /// </summary>
    public void ButtonVolver()
    {
        if (lvlMenu.activeSelf == false)
        {
            volverButton.SetActive(false);
            if (worldMenu.activeSelf == true)
            {
                worldMenu.SetActive(false);
            }
            else if (optionMenu.activeSelf == true)
            {
                optionMenu.SetActive(false);
            }
            else if (tiendaMenu.activeSelf == true)
            {
                tiendaMenu.SetActive(false);
            }
            else if (infoMenu.activeSelf == true)
            {
                infoMenu.SetActive(false);
            }
            else if (chestMenu.activeSelf == true)
            {
                chestMenu.SetActive(false);
            }
            if (mainMenu.activeSelf == false)
            {
                mainMenu.SetActive(true);
            }
        }
        else
        {
            lvlMenu.SetActive(false);
            if (worldMenu.activeSelf == false)
            {
                worldMenu.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Handler for the mediation event. true shows the chest panel and starts ChestOpen; false logs
    /// a failed opening and shows the error panel with a back button.
    /// </summary>
    void EventoVideoRewardFinished(bool s)
    {
        if (s == true)
        {
            chestPanelERROR.SetActive(false);
            chestPanelOpen.SetActive(true);
            mainMenu.SetActive(false);
            chestMenu.SetActive(true);

            StartCoroutine("ChestOpen");
        }
        else
        {
            ManagerUnityAnalytics.ChestOpenAnalizado(false, 0);
            chestPanelERROR.SetActive(true);
            chestPanelOpen.SetActive(false);
            mainMenu.SetActive(false);
            chestMenu.SetActive(true);
            volverButton.SetActive(true);
        }
    }


    /// <summary>
    /// Prefers a rewarded video, falls back to an interstitial, and shows the error panel when
    /// neither is ready or there is no connection. Of the failure cases, only the no-ad-ready case
    /// logs to analytics.
    /// </summary>
    public void ButtonCHest()
    {
        if (ManagerAdControler.instance.CheckInernet() == true)
        {
            if (ManagerAdControler.instance.IsVideoUnityRewardReady() == true)
            {
                ManagerAdControler.instance.ShowRewardedVideo();
            }
            else
            {
                if (ManagerAdControler.instance.CheckInterstitialVideo_State() == true)
                {
                    ManagerAdControler.instance.ShowInterstitial_Video();
                }
                else
                {
                    ManagerUnityAnalytics.ChestOpenAnalizado(false, 0);
                    chestPanelERROR.SetActive(true);
                    chestPanelOpen.SetActive(false);
                    mainMenu.SetActive(false);
                    chestMenu.SetActive(true);
                    volverButton.SetActive(true);
                }
            }
        }
        else
        {
            chestPanelERROR.SetActive(true);
            chestPanelOpen.SetActive(false);
            mainMenu.SetActive(false);
            chestMenu.SetActive(true);
            volverButton.SetActive(true);
        }
    }
    /// <summary>
    /// Waits half a second between ChestClick and the animation, which needs an AnimacionChest
    /// component on this same object.
    /// </summary>
    IEnumerator ChestOpen()
    {
        scriptChest.ChestClick();
        yield return new WaitForSeconds(0.5f);
        GetComponent<AnimacionChest>().AnimarChest();
    }
    public void ButtonPlay()
    {
        // Loads the game scene in the background but holds it back with allowSceneActivation
        // false, so it is ready to switch when ButtonLevel releases it.
        if (isLevelCargado == false)
        {
            async = SceneManager.LoadSceneAsync(2);
            async.allowSceneActivation = false;
            isLevelCargado = true;
        }
        mainMenu.SetActive(false);
        worldMenu.SetActive(true);
        volverButton.SetActive(true);

        if (mundosCargados == false)
        {
            CargarMundos();
        }
        StartCoroutine("EsperarCargaMundos");
    }
    /// <summary>
    /// Waits one frame at a time until the worlds are evaluated, then has the world slider select
    /// StaticValues.mundoLvl.
    /// </summary>
    IEnumerator EsperarCargaMundos()
    {
        while (!mundosCargados)
        {
            yield return null;
        }
        volverButton.SetActive(true);
        scriptSliderMenuWorld.SeleccionBotonAl_Iniciar(StaticValues.mundoLvl);
    }
    /// <summary>
    /// Same wait, then opens the level list of the saved world directly instead of the world menu.
    /// </summary>
    IEnumerator EsperarCargaMundosEntrarLevel()
    {
        while (!mundosCargados)
        {
            yield return null;
        }
        volverButton.SetActive(true);
        worldMenu.SetActive(false);
        Button_ElegirMundo(StaticValues.mundoLvl);
    }
    public void ButtonTienda()
    {
        mainMenu.SetActive(false);
        tiendaMenu.SetActive(true);
        volverButton.SetActive(true);
    }
    public void ButtonOptions()
    {
        mainMenu.SetActive(false);
        optionMenu.SetActive(true);
        volverButton.SetActive(true);
    }

    public void ButtonInformacion()
    {
        remoteScript.ButtonInformacion();
        mainMenu.SetActive(false);
        infoMenu.SetActive(true);
        volverButton.SetActive(true);
    }


    public void ButtonRecompensa()
    {
        // Random.Range with ints excludes 1000, so n runs from 0 to 999. 0-150 gives 10 coins,
        // 151-300 gives 12, 301-500 gives 15, 501-600 gives 20, 601-900 gives 5 and 901-999 gives
        // 15; for example, n = 550 yields 20. Altogether, 15 coins covers 299 of the 1000
        // outcomes.
        int n = Random.Range(0, 1000);
        int coin = 0;
        if (n >= 601 && n <= 900)
        {
            coin = 5;
        }
        else if (n >= 0 && n <= 150)
        {
            coin = 10;
        }
        else if (n >= 151 && n <= 300)
        {
            coin = 12;
        }
        else if (n >= 301 && n <= 500)
        {
            coin = 15;
        }
        else if (n >= 501 && n <= 600)
        {
            coin = 20;
        }
        else if (n >= 901 && n <= 1000)
        {
            coin = 15;
        }


        ManagerUnityAnalytics.ChestOpenAnalizado(true, coin);

        // The save object holds the coin total: StaticValues and the label are refreshed from it,
        // and the save is written before the effect plays.
        SaveLoad.nivelesGameControl.SumarMonedas(coin);
        StaticValues.coins = SaveLoad.nivelesGameControl.monedas;
        txtCoins.text = StaticValues.coins.ToString();
        SaveLoad.Save();
        scriptCoin.ActivarTxtComboMENU(coin);
        StartCoroutine(FinChestMode());
    }
    /// <summary>
    /// After 1.5 seconds ButtonVolver closes the chest panel and shows the main menu, because the
    /// level list is not open during the chest flow.
    /// </summary>
    IEnumerator FinChestMode()
    {
        yield return new WaitForSeconds(1.5f);
        ButtonVolver();
    }

    /// <summary>
    /// m indexes both mundos and the title. For m = 1 in English the title reads "World: The Hall",
    /// and worlds above 2 keep the bare number.
    /// </summary>
    public void Button_ElegirMundo(int m)
    {
        worldMenu.SetActive(false);
        StaticValues.mundoLvl = m;
        DesactivarButtons();
        mundos[m].SetActive(true);
        txtMundoLevel.text = m.ToString();
        if (StaticValues.isUK == true)
        {
            if (m == 0)
            {
                txtMundoLevel.text = "World: The Room";
            }
            else if (m == 1)
            {
                txtMundoLevel.text = "World: The Hall";
            }
            else if (m == 2)
            {
                txtMundoLevel.text = "World: The Street";
            }
        }
        else
        {
            if (m == 0)
            {
                txtMundoLevel.text = "Mundo: La Habitacion";
            }
            else if (m == 1)
            {
                txtMundoLevel.text = "Mundo: La Sala";
            }
            else if (m == 2)
            {
                txtMundoLevel.text = "Mundo: La Calle";
            }
            
        }
        lvlMenu.SetActive(true);
    }
    /// <summary>
    /// Relies on StaticValues.mundoLvl already holding the selected world, which Button_ElegirMundo
    /// sets first.
    /// </summary>
    void DesactivarButtons()
    {
        int length = mundos.Length;
        for (int i = 0; i < length; i++)
        {
            if (i != StaticValues.mundoLvl)
            {
                mundos[i].SetActive(false);
            }
        }
    }


    /// <summary>
    /// Resets per-level counters and records the chosen level in StaticValues for the game scene.
    /// It then allows activation so the preloaded scene replaces the menu, with the load screen
    /// covering the wait.
    /// </summary>
    public void ButtonLevel(int lvl)
    {
        ManagerAdControler.instance.HiddenBanner();
        StaticValues.falloCount = 0;
        //COMPROBAR SI EL TEMPORIZADOR HA SIDO GUARDADO
        if (StaticValues.timerSaved > -5)
        {
            // Any value above -5 is reset to -1; values of -5 and below pass through unchanged.
            StaticValues.timerSaved = -1;
        }

        StaticValues.isShowInter = false;
        if (isLevelCargado == false)
        {
            async = SceneManager.LoadSceneAsync(2);
            async.allowSceneActivation = false;
            isLevelCargado = true;
        }
        loadScreen.SetActive(true);
        StaticValues.lvlGame = lvl;
        StaticValues.lvlLoad = 0;
        async.allowSceneActivation = true;
    }
    void CargarSaveLoad()
    {
        /*
         * -1 ERROR CARGA 
         * 0 FIRST TIME 
         * 1 EXISTE UN SAVEGAME
         * */

        int isCargado = SaveLoad.Load();
        // Save states: 0 builds a new save, and 1 loads an existing one and upgrades it if its
        // version differs. Both paths then copy coins and the active skin into StaticValues, while
        // -1 only shows the error panel.
        if (isCargado != -1)
        {

            if (isCargado == 0)
            {
                //FIRST TIME
                SaveLoad.IniciarSaveLoad(version, totalWorlds, totalLevels, totalSkins);

                #region SKINS REFRESH
                // Skin names come from the first totalSkins textures in the folder, in the order
                // Resources.LoadAll returns them; skin 0 is unlocked and made active.
                Texture[] spriteSheetSkins = Resources.LoadAll<Texture>(StaticValues.ruta);
                string[] nameSkins = new string[totalSkins];
                for (int i = 0; i < totalSkins; i++)
                {
                    nameSkins[i] = spriteSheetSkins[i].name;
                    SaveLoad.nivelesGameControl.AddSkin(nameSkins[i]);
                }
                SaveLoad.nivelesGameControl.DesbloquearSkin(0);
                SaveLoad.nivelesGameControl.AsignarNuevaSkinActiva(0);
                #endregion
                StaticValues.coins = SaveLoad.nivelesGameControl.monedas;
                SaveLoad.Save();
            }
            else if (isCargado == 1)
            {
                //ANTIGUO SAVE GAME
                //COMPARAR VERSIONES
                if (SaveLoad.isMismaVersionGame(version) == false)
                {
                    // Reached only when the stored version differs from this build; an equal
                    // version leaves the save as it is.
                    SaveLoad.nivelesGameControl.ActualizarTotalMundos(totalWorlds, totalLevels);
                    if (totalSkins != SaveLoad.nivelesGameControl.tSkins)
                    {
                        #region SKINS REFRESH ADD NEW ONLY
                        Texture[] spriteSheetSkins = Resources.LoadAll<Texture>(StaticValues.ruta);
                        string[] nameSkins = new string[totalSkins];
                        // Appends only the textures from the old skin count up to the new one, so
                        // 4 saved and 6 now adds indices 4 and 5. It then unlocks and equips the
                        // newest skin.
                        for (int i = SaveLoad.nivelesGameControl.tSkins; i < totalSkins; i++)
                        {
                            nameSkins[i] = spriteSheetSkins[i].name;
                            SaveLoad.nivelesGameControl.AddSkin(nameSkins[i]);
                        }
                        SaveLoad.nivelesGameControl.DesbloquearSkin(totalSkins - 1);
                        SaveLoad.nivelesGameControl.AsignarNuevaSkinActiva(totalSkins - 1);
                        SaveLoad.nivelesGameControl.tSkins = totalSkins;
                        #endregion
                    }

                    SaveLoad.nivelesGameControl.version = version;
                    SaveLoad.Save();
                }

            }
            StaticValues.coins = SaveLoad.nivelesGameControl.monedas;
            StaticValues.skinIndex = SaveLoad.nivelesGameControl.indexSkinActiva;
        }
        else
        {
            panelError.SetActive(true);
        }
    }
    /// <summary>
    /// Walks the saved worlds in order, with canBlock carrying the previous world's
    /// CargarLevelsMundo result. A result of 0 means that world's first level was not open, and the
    /// walk stops. A result of 2 means it was fully completed, so this world must meet its star
    /// threshold: if stars fall short, the button shows the count and the walk stops; otherwise
    /// this world's first level is opened and saved. Each world's button is then unlocked when its
    /// own result is above 0.
    /// </summary>
    void CargarMundos()
    {
        //*MOSTRADO MENU DE NIVELES POR MUNDOS
        int n = SaveLoad.nivelesGameControl.mundo.Count;
        int canBlock = -1;
        for (int i = 0; i < n; i++)
        {
            // Each world starts locked with -1, so its counter text is left as it is until a later
            // branch sets it.
            bt_Script_NivelesMundo[i].ActivarButton(false, -1);
            if (canBlock == 0)
            {
                break;
            }
            if (canBlock == 2)
            {
                //MUNDO BLOQUEADO
                if (totalEstrellasMundo < bt_Script_NivelesMundo[i].estrellasDesbloquear)
                {
                    bt_Script_NivelesMundo[i].ActivarButton(false, totalEstrellasMundo);
                    break;
                }
                else
                {
                    //MUNDO DESBLOQUEADO
                    if (SaveLoad.nivelesGameControl.mundo[i].isActivo[0] == false)
                    {
                        SaveLoad.nivelesGameControl.mundo[i].ActivarLevel(0);
                        SaveLoad.Save();
                    }
                }
            }

            // Worlds past index 2 have no level array here, so for them canBlock keeps the
            // previous world's value.
            if (i == 0)
            {
                canBlock = CargarLevelsMundo(bt_mundo_0, i);
            }
            else if (i == 1)
            {
                canBlock = CargarLevelsMundo(bt_mundo_1, i);
            }
            else if (i == 2)
            {
                canBlock = CargarLevelsMundo(bt_mundo_2, i);
            }

            if (canBlock > 0)
            {
                bt_Script_NivelesMundo[i].ActivarButton(true);
            }
            else
            {
                bt_Script_NivelesMundo[i].ActivarButton(false, totalEstrellasMundo);
            }
        }
        mundosCargados = true;
    }
    /// <summary>
    /// Returns 2 when every level is open with 0 or more stars. It returns 1 when it stops at an
    /// open level with -1 stars (drawn playable but grey) or at a closed level, and 0 when the
    /// first level is not open. Stars of completed levels are added to totalEstrellasMundo. For
    /// example, isActivo true, true, true, false with stars 3, 2, -1 adds 5 stars and returns 1,
    /// with the third level playable.
    /// </summary>
    int CargarLevelsMundo(ControlButton[] bt_levels, int w)
    {
        //Devuelve 0 si todos los levels del mundo estan activos
        //Devuelve >0 si el jugador esta jugando en un mundo anterior
        //Devuelve <0 EEROR NO SE HA ESTADO DESBLOQUEADO
        int isAcabado = 2;
        //LEVEL 1
        if (SaveLoad.nivelesGameControl.mundo[w].isActivo[0] == true)
        {
            if (SaveLoad.nivelesGameControl.mundo[w].estrellas[0] >= 0)
            {
                bt_levels[0].AsignarTotalEstrellas(SaveLoad.nivelesGameControl.mundo[w].estrellas[0], img_StarBuena, img_StarMala);
                bt_levels[0].ActivarButtonLevel(0);
                totalEstrellasMundo += SaveLoad.nivelesGameControl.mundo[w].estrellas[0];
                //LEVELS RESTANTES
                int max = SaveLoad.nivelesGameControl.mundo[w].totalNiveles;
                for (int l = 1; l < max; l++)
                {
                    if (SaveLoad.nivelesGameControl.mundo[w].isActivo[l] == true)
                    {
                        //LEVEL l CUMPLIDO
                        if (SaveLoad.nivelesGameControl.mundo[w].estrellas[l] >= 0)
                        {
                            bt_levels[l].AsignarTotalEstrellas(SaveLoad.nivelesGameControl.mundo[w].estrellas[l], img_StarBuena, img_StarMala);
                            bt_levels[l].ActivarButtonLevel(0);
                            totalEstrellasMundo += SaveLoad.nivelesGameControl.mundo[w].estrellas[l];
                        }
                        else
                        {
                            //LEVEL l NO CUMPLIDO
                            bt_levels[l].ActivarButtonLevel(-1,img_StarMala);
                            //MUNDO NO CUMPLIDO
                            l = max;
                            isAcabado = 1;
                        }
                    }
                    else
                    {
                        //LEVEL l CERRADO
                        bt_levels[l].ActivarButtonLevel(1,img_StarMala);
                        // Setting l to max ends the loop after this level, so buttons further on
                        // keep the locked look Start gave them.
                        l = max;
                        isAcabado = 1;
                    }

                }
            }
            else
            {
                bt_levels[0].ActivarButtonLevel(-1,img_StarMala);
                isAcabado = 1;
            }
        }
        else
        {
            bt_levels[0].ActivarButtonLevel(1);
            isAcabado = 0;

        }
        return isAcabado;
    }

    void CargaInicialSpritesBall()
    {
        Texture[] spriteSheetSkins = Resources.LoadAll<Texture>(StaticValues.ruta);
        int totalSkins = spriteSheetSkins.Length;
        string[] nameSkins = new string[totalSkins];
        for (int i = 0; i < totalSkins; i++)
        {
            nameSkins[i] = spriteSheetSkins[i].name;
            SaveLoad.nivelesGameControl.AddSkin(nameSkins[i]);
        }
        SaveLoad.nivelesGameControl.DesbloquearSkin(0);
        SaveLoad.nivelesGameControl.AsignarNuevaSkinActiva(0);


    }

}
