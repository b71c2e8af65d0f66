/*
 * Builds in code the objects each scene holds and the resources the game loads, then drives frames
 * and the mouse for the run in Program. Recursos fills Resources once with four skin folders of a
 * texture and 32 sprites each, two effect materials, three backgrounds and one level prefab.
 * Llenar is hooked to sceneLoaded and picks Splash for index 0, Menu for 1 and Juego for any other
 * index. Each builder makes GameObjects through Obj and Comp, sets the public fields each script
 * reads, and lets Rellenar give blank Text, Image, Sprite and audio objects to fields still null.
 * Frames, EsperarA and Pulsar advance time and feed input, with APantalla turning world points
 * into pixels.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the Resources folder with blank placeholders, and each scene's objects wired as
/// the scene would wire them.
/// </summary>
public static class Escenas
{
    public const string carpetaSkins = "Skins";
    public const int totalSkins = 4;

    /// <summary>
    /// Every object is made with a RectTransform, so UI and world objects come from the same
    /// builder. With padre null the object stays at the root. The parent is set before the active
    /// state, so an object built with activo false starts inactive under its parent.
    /// </summary>
    public static GameObject Obj(string nombre, Transform padre = null, bool activo = true)
    {
        GameObject go = new GameObject(nombre, typeof(RectTransform));
        go.transform.SetParent(padre);
        go.SetActive(activo);
        return go;
    }
    /// <summary>
    /// Each call makes a new GameObject named nombre, so every component returned sits alone on its
    /// own object.
    /// </summary>
    public static T Comp<T>(string nombre, Transform padre = null) where T : Component
    {
        return Obj(nombre, padre).AddComponent<T>();
    }
    public static Sprite[] Sprites(int n)
    {
        // Returns n separate sprites named frame0 to frame(n-1); Sprites(2) gives frame0 and
        // frame1, and n of 0 gives an empty array.
        return Enumerable.Range(0, n).Select(i => new Sprite { name = "frame" + i }).ToArray();
    }
    /// <summary>
    /// Gives each empty public Text, Image, Sprite, AudioSource, AudioClip and AudioClip[] field a
    /// blank one, named after the field.
    /// </summary>
    public static void Rellenar(Component c)
    {
        // GetFields with no flags returns only public instance fields, and only those still null
        // are filled, so any field set before the call keeps its value.
        foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.GetValue(c) == null))
        {
            object v = null;
            if (f.FieldType == typeof(Text) || f.FieldType == typeof(Image))
            {
                // A Text or Image gets its own child object named after the field, so two such
                // fields never share an object.
                v = Obj(f.Name, c.transform).AddComponent(f.FieldType);
            }
            else if (f.FieldType == typeof(AudioSource))
            {
                // An AudioSource is added to the component's own object; each null AudioSource
                // field adds another one.
                v = c.gameObject.AddComponent<AudioSource>();
            }
            else if (f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip))
            {
                // Sprite and AudioClip are made through their parameterless constructors.
                v = Activator.CreateInstance(f.FieldType);
            }
            else if (f.FieldType == typeof(AudioClip[]))
            {
                v = new AudioClip[] { new AudioClip() };
            }
            // For a field of any other type v is still null, so this writes back the same null and
            // leaves the field unchanged.
            f.SetValue(c, v);
        }
    }

    public static void Recursos()
    {
        for (int s = 0; s < totalSkins; s++)
        {
            // With totalSkins 4 this gives Skins/skin0 to Skins/skin3, each holding one texture
            // named like its folder plus 32 sprites, frame0 to frame31.
            string ruta = carpetaSkins + "/skin" + s;
            Resources.Add(ruta, new Texture { name = "skin" + s });
            foreach (Sprite sp in Sprites(32))
            {
                Resources.Add(ruta, sp);
            }
        }
        Resources.Add("EfectosInit/Disolver", new Material { name = "Disolver" });
        Resources.Add("EfectosInit/Barrido", new Material { name = "Barrido" });
        for (int w = 0; w < 3; w++)
        {
            // The three backgrounds Fondos/0 to Fondos/2 match the totalWorlds of 3 that Menu
            // sets.
            Resources.Add("Fondos/" + w, new Sprite { name = "Fondo" + w });
        }
        // The level is built inside EngineHost.Build, so the Awake and OnEnable calls of its
        // scripts wait until the whole level is wired and see the fields Nivel sets. The finished
        // object is then stored as the level prefab.
        EngineHost.Build(() => Resources.Add("Niveles/0/m0_Nivel_0", Nivel("m0_Nivel_0").gameObject));
    }

    /// <summary>
    /// A simple level: the ball over the hole, the game panel and the tap that launches the ball.
    /// </summary>
    public static NivelSimple Nivel(string nombre)
    {
        NivelSimple nivel = Comp<NivelSimple>(nombre);
        nivel.MaxLineas_3_Strellas = 1;
        nivel.maxLineas_2_Strellas = 2;
        nivel.maxTimer = 60f;
        nivel.colorLinea = Color.white;
        GameObject panel = Obj("PanelGame", nivel.transform);
        panel.tag = "panelGame";
        panel.layer = LayerMask.NameToLayer("PanelGame");
        panel.AddComponent<BoxCollider2D>().size = new Vector2(10f, 10f);
        panel.AddComponent<PanelGameControl>();
        Transform externo = Obj("Externo", nivel.transform).transform;
        GameObject ball = Obj("Ball", externo);
        ball.tag = "ball";
        // The ball starts at (0, 3) and the hole at (0, -3), six units straight below. Both lie
        // inside the 10 by 10 panel collider, which stays at the level's origin.
        ball.transform.position = new Vector3(0f, 3f, 0f);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<CircleCollider2D>();
        BallMovement bola = ball.AddComponent<BallMovement>();
        // The explosion is a child of the level, not of the ball.
        bola.die = Comp<ParticleSystem>("Explosion", nivel.transform);
        HoyoScript hoyo = Comp<HoyoScript>("Hoyo", externo);
        hoyo.transform.position = new Vector3(0f, -3f, 0f);
        hoyo.gameObject.AddComponent<SpriteRenderer>();
        AnimacionMosquito mosquito = Comp<AnimacionMosquito>("Mosquito", hoyo.transform);
        mosquito.transform.position = hoyo.transform.position;
        // The hole and the mosquito share one SpriteRenderer: the mosquito draws its frames
        // through img, and the hole reaches the same renderer through spriteMosquito.
        hoyo.spriteMosquito = mosquito.img = mosquito.gameObject.AddComponent<SpriteRenderer>();
        mosquito.spFin = Sprites(2);
        mosquito.spNormal = Sprites(2);
        mosquito.timerAnimMuerte = 0.2f;
        mosquito.timerMinAnimNormal = 0.2f;
        mosquito.timerMaxAnimNormal = 0.4f;
        Comp<InitVelBall>("InitVelBall", nivel.transform).scriptBall = bola;
        Comp<AditivoEfectoMaterial>("Efecto", nivel.transform).gameObject.AddComponent<SpriteRenderer>();
        return nivel;
    }

    /// <summary>
    /// GameControl with its end panel, the stars, the buttons and the coin combo.
    /// </summary>
    public static GameControl Control(Transform canvas)
    {
        GameControl control = Comp<GameControl>("GameControl");
        // Rellenar runs first and fills only Text, Image, Sprite and audio fields. GameObject
        // fields such as the pause button and the end panel are none of those types, so they are
        // set by hand below.
        Rellenar(control);
        control.bt_Pause = Obj("Pausa", canvas, false);
        // The end panel starts hidden; Program waits for it to become active as the sign that the
        // round ended.
        control.panelFin = Obj("PanelFin", canvas, false);
        control.btNextLvl = Obj("NextLvl", control.panelFin.transform);
        PanelGameDone done = control.scriptPanelFinGame = control.panelFin.AddComponent<PanelGameDone>();
        done.coinInGame = Coin(control.panelFin.transform).gameObject;
        done.coinInGame.SetActive(false);
        done.strellas = Obj("Estrellas", control.panelFin.transform);
        // There are three star images, Estrella0 to Estrella2, under one Estrellas object.
        done.img_Star = Enumerable.Range(0, 3).Select(i => Comp<Image>("Estrella" + i, done.strellas.transform)).ToArray();
        done.img_StarBuena = new Sprite { name = "StarBuena" };
        done.img_StarMala = new Sprite { name = "StarMala" };
        done.cajaBts = Obj("Botones", control.panelFin.transform);
        // The particles sit under the canvas, not under the hidden end panel, so they stay active
        // while the panel is off.
        done.transformParticle = Obj("Particulas", canvas).transform;
        done.scriptParticle = done.transformParticle.gameObject.AddComponent<UIParticleSystem>();
        return control;
    }

    public static DibujarLinea2D Linea(GameControl control)
    {
        DibujarLinea2D linea = Comp<DibujarLinea2D>("DibujarLinea");
        // The object is tagged linea, and it gets its own LineRenderer and the GameControl built
        // just before.
        linea.tag = "linea";
        linea.line = linea.gameObject.AddComponent<LineRenderer>();
        linea.scriptGameControl = control;
        return linea;
    }

    public static void Llenar(int escena)
    {
        // Every scene load gets a fresh Main Camera at z -10 and a root Canvas. APantalla uses
        // this camera's x and y as the screen centre.
        Camera camara = Comp<Camera>("Main Camera");
        camara.tag = "MainCamera";
        camara.transform.position = new Vector3(0f, 0f, -10f);
        Transform canvas = Obj("Canvas").transform;
        if (escena == 0)
        {
            Splash(canvas);
        }
        else if (escena == 1)
        {
            Menu(canvas);
        }
        else
        {
            Juego(canvas);
        }
    }

    public static void Splash(Transform canvas)
    {
        SplashScript splash = Comp<SplashScript>("Splash", canvas);
        splash.img = Comp<Image>("Logo", canvas);
        splash.barraCarga = Comp<Slider>("Barra", canvas);
        splash.fadeInTime = 1f;
        // The ad manager and the MusicManager are built at the root, not under the canvas.
        // ManagerAdControler calls DontDestroyOnLoad on itself, so it outlives the splash scene.
        ManagerAdControler ads = Comp<ManagerAdControler>("Ads");
        ads.gameObject.AddComponent<ControladorEventoPublicidad>();
        ads.idBanner = "banner";
        ads.idInterstitial = "interstitial";
        ads.idUnityGame = "game";
        ads.placementVideo = "video";
        ads.placementReward = "rewardedVideo";
        Rellenar(Comp<MusicManager>("MusicManager"));
    }

    public static void Menu(Transform canvas)
    {
        canvas.gameObject.AddComponent<CanvasScaler>();
        canvas.gameObject.AddComponent<ControlResolution>();
        // The CanvasScaler is added two lines earlier so that GetComponent finds it here.
        canvas.gameObject.AddComponent<CanvasResolution>().cv = canvas.GetComponent<CanvasScaler>();
        MenuScript menu = Comp<MenuScript>("Menu", canvas);
        menu.version = 1;
        menu.totalWorlds = 3;
        menu.totalLevels = 3;
        menu.totalSkins = totalSkins;
        menu.folder = carpetaSkins;
        // After Rellenar, the loop below sets ten GameObject fields by name, each as an inactive
        // child of the canvas. A name with no matching public field makes GetField return null and
        // SetValue throw.
        Rellenar(menu);
        foreach (string n in new[] { "panelRateGame", "loadScreen", "panelError", "volverButton", "lvlMenu", "worldMenu", "optionMenu", "tiendaMenu", "infoMenu", "chestMenu" })
        {
            typeof(MenuScript).GetField(n).SetValue(menu, Obj(n, canvas, false));
        }
        menu.mainMenu = Obj("mainMenu", canvas);
        // These two panels need chestMenu, so they must be made after the loop sets it.
        menu.chestPanelOpen = Obj("chestPanelOpen", menu.chestMenu.transform);
        menu.chestPanelERROR = Obj("chestPanelERROR", menu.chestMenu.transform);

        menu.bt_Script_NivelesMundo = new ControlButtonMundo[3];
        menu.mundos = new GameObject[3];
        ControlButton[][] niveles = new ControlButton[3][];
        for (int w = 0; w < 3; w++)
        {
            ControlButtonMundo bm = Comp<ControlButtonMundo>("Mundo" + w, menu.worldMenu.transform);
            // The mundo tag is the one the world slider searches for through tagFind.
            bm.tag = "mundo";
            bm.bt = bm.gameObject.AddComponent<Button>();
            bm.img_Cerrado = Comp<Image>("Candado", bm.transform);
            bm.imgStar = Comp<Image>("Estrella", bm.transform);
            bm.txtTotal = Comp<Text>("Total", bm.transform);
            // The stars needed to unlock a world grow by four per world: world 0 needs 0, world 1
            // needs 4 and world 2 needs 8.
            bm.estrellasDesbloquear = 4 * w;
            bm.tituloUK = "World " + w;
            bm.tituloSP = "Mundo " + w;
            menu.bt_Script_NivelesMundo[w] = bm;
            menu.mundos[w] = Obj("Niveles" + w, menu.lvlMenu.transform);
            // The array holds totalLevels + 1 buttons, so with totalLevels 3 each world gets four
            // level buttons, Nivel0 to Nivel3.
            niveles[w] = new ControlButton[menu.totalLevels + 1];
            for (int l = 0; l <= menu.totalLevels; l++)
            {
                ControlButton b = Comp<ControlButton>("Nivel" + l, menu.mundos[w].transform);
                b.gameObject.AddComponent<Image>();
                b.bt = b.gameObject.AddComponent<Button>();
                b.strellas = Obj("Estrellas", b.transform);
                b.img_Star = Enumerable.Range(0, 3).Select(i => Comp<Image>("Estrella" + i, b.strellas.transform)).ToArray();
                b.img_Cerrado = Comp<Image>("Candado", b.transform);
                niveles[w][l] = b;
            }
        }
        menu.bt_mundo_0 = niveles[0];
        menu.bt_mundo_1 = niveles[1];
        menu.bt_mundo_2 = niveles[2];
        // The world slider shows text (hayTexto true) and collects the objects tagged mundo.
        menu.scriptSliderMenuWorld = Slider(menu.worldMenu, "mundo", true);

        menu.scriptChest = Comp<Chest>("Chest", menu.mainMenu.transform);
        menu.scriptChest.tituloUK = "CHEST";
        menu.scriptChest.tituloSP = "COFRE";
        menu.scriptChest.txtNombre = Comp<Text>("Nombre", menu.scriptChest.transform);
        menu.scriptChest.spriteClick = new Sprite { name = "ChestClick" };
        AnimacionChest anim = menu.gameObject.AddComponent<AnimacionChest>();
        // AnimacionChest lives on the menu object, but its img is the Image on the chest's own
        // object. Chest.ChestClick sets its sprite through GetComponent<Image>() on that object,
        // so both write to the same Image.
        anim.img = menu.scriptChest.gameObject.AddComponent<Image>();
        anim.chestSprite = Sprites(4);
        anim.scriptParticle = Comp<UIParticleSystem>("Particulas", canvas);
        menu.scriptCoin = Coin(menu.chestMenu.transform);

        menu.scriptIdioma = Comp<IdiomaScript>("Idioma", canvas);
        Rellenar(menu.scriptIdioma);
        menu.remoteScript = Comp<RemoteSettingScript>("Noticias", canvas);
        menu.remoteScript.img = Comp<Image>("Info", menu.mainMenu.transform);
        menu.remoteScript.txtInfo = Comp<Text>("TextoInfo", menu.infoMenu.transform);
        menu.remoteScript.duracion = 0.5f;
        menu.remoteScript.info = "";
        Gdpr_Panel gdpr = Comp<Gdpr_Panel>("Gdpr", menu.optionMenu.transform);
        gdpr.panelGDPR = Obj("PanelGdpr", gdpr.transform);
        Rellenar(gdpr);

        // The shop slider has no text and collects the four skin images tagged skin, which are
        // made in the loop below.
        SizeScrollControl sliderTienda = Slider(menu.tiendaMenu, "skin", false);
        TiendaComprarScript tienda = menu.tiendaMenu.AddComponent<TiendaComprarScript>();
        for (int s = 0; s < totalSkins; s++)
        {
            Comp<Image>("Skin" + s, menu.tiendaMenu.transform).tag = "skin";
        }
        tienda.scriptTienda = sliderTienda;
        // txtCoins was created by Rellenar(menu) above, so the shop and the menu write to the same
        // Text. This line depends on that call coming first.
        tienda.txtCoin = menu.txtCoins;
        tienda.costeCompra = 10;
        tienda.timerAnim = 0.25f;
        tienda.finalAlegre = 20;
        tienda.bt_Activar = Obj("Activar", menu.tiendaMenu.transform);
        tienda.imgActivar = tienda.bt_Activar.AddComponent<Image>();
        tienda.bt_Comprar = Obj("Comprar", menu.tiendaMenu.transform);
        tienda.bt_Comprar.AddComponent<Button>();
        tienda.cActivado = Color.green;
        tienda.cNoActivado = Color.white;
        // volverButton was set by the name loop above, so the shop hides or shows the menu's own
        // back button.
        tienda.btVolver = menu.volverButton;
        tienda.duracion = 1f;
    }

    static SizeScrollControl Slider(GameObject menu, string tag, bool hayTexto)
    {
        SizeScrollControl slider = menu.AddComponent<SizeScrollControl>();
        slider.tagFind = tag;
        slider.hayTexto = hayTexto;
        slider.sbSlider = slider.gameObject.AddComponent<Scrollbar>();
        // Items scale from 1 to 1.2 in x and y when focused; z stays 1.
        slider.initSize = new Vector3(1f, 1f, 1f);
        slider.focusSize = new Vector3(1.2f, 1.2f, 1f);
        return slider;
    }

    static SubirCoinInGame Coin(Transform padre)
    {
        // The coin object, with its Moneda child and Combo text, is built the same way for the
        // menu's chest and for the game's end panel.
        SubirCoinInGame coin = Comp<SubirCoinInGame>("Coin", padre);
        coin.coinObject = Obj("Moneda", coin.transform);
        coin.txtComboPoint = Comp<Text>("Combo", coin.transform);
        coin.rectTxtCombo = coin.txtComboPoint.rectTransform;
        coin.timeTotal = 1f;
        coin.maxFont = 40;
        coin.speed = 1f;
        coin.direction = new Vector3(0f, 1f, 0f);
        coin.initFont = 20;
        return coin;
    }

    public static void Juego(Transform canvas)
    {
        // GameControl is made first because the line drawer and the button canvas both hold a
        // reference to it.
        GameControl control = Control(canvas);
        Linea(control);
        CargadorPrefabLevel cargador = Comp<CargadorPrefabLevel>("LoadPrefabLevel");
        cargador.img = Comp<SpriteRenderer>("Intro", cargador.transform);
        cargador.frames = Sprites(21);
        cargador.FrameTimer = 0.1f;
        cargador.FrameCara = 0.2f;
        cargador.fondoGame = Comp<SpriteRenderer>("Fondo");
        // The load screen starts active, unlike the hidden panels made elsewhere.
        cargador.loadScreen = Obj("LoadScreen", canvas);
        cargador.duracion3 = 1f;

        CanvasGameScript botones = canvas.gameObject.AddComponent<CanvasGameScript>();
        botones.scriptGameControl = control;
        // The pause panel starts hidden, and the sound image sits inside it.
        botones.panelPause = Obj("PanelPausa", canvas, false);
        botones.sonidoImg = Sprites(2);
        botones.btSonido = Comp<Image>("Sonido", botones.panelPause.transform);
        Rellenar(canvas.gameObject.AddComponent<IdiomaGameScript>());
        ScriptCanvasTuto tuto = Comp<ScriptCanvasTuto>("Tuto", canvas);
        tuto.panelTuto = Obj("PanelTuto", tuto.transform);
        tuto.panelTuto.AddComponent<CanvasGroup>();
        Comp<Text>("TextoTuto", tuto.panelTuto.transform);
    }

    public static void Frames(int n, float dt = 0.1f)
    {
        // Runs n frames of dt seconds each. Time.timeScale scales deltaTime inside RunFrame, so
        // with timeScale 0 the frames still run but scaled time stands still.
        for (int i = 0; i < n; i++)
        {
            EngineHost.RunFrame(dt);
        }
    }

    public static void EsperarA(Func<bool> condicion, string que)
    {
        // The condition is checked before each frame, for at most 1000 frames of 0.1 s (100
        // seconds of unscaled time), and once more after the loop. If it is still false, the
        // exception names what was awaited.
        for (int i = 0; i < 1000 && !condicion(); i++)
        {
            EngineHost.RunFrame(0.1f);
        }
        if (!condicion())
        {
            throw new Exception("Never reached " + que);
        }
    }

    /// <summary>
    /// Presses the mouse at one world point, drags it to another and lets go, a frame each.
    /// </summary>
    public static void Pulsar(Vector3 desde, Vector3 hasta)
    {
        // The press is set before the first frame. Input.NextFrame turns it into
        // GetMouseButtonDown for that frame, the second frame sees the button held at hasta, and
        // the third sees it released there.
        Input.SetMouse(true, APantalla(desde));
        Frames(1);
        Input.SetMouse(true, APantalla(hasta));
        Frames(1);
        Input.SetMouse(false, APantalla(hasta));
        Frames(1);
    }

    public static Vector3 APantalla(Vector3 mundo)
    {
        Camera cam = Camera.main;
        // pixel is screen pixels per world unit for an orthographic camera whose view is 2 ×
        // orthographicSize tall. With a height of 1080 and a size of 5, pixel is 108, so world (1,
        // 0) with the camera at x 0 and y 0 maps to (1068, 540) on a 1920-wide screen. World z is
        // ignored.
        float pixel = Screen.height / (2f * cam.orthographicSize);
        return new Vector3(Screen.width / 2f + (mundo.x - cam.transform.position.x) * pixel, Screen.height / 2f + (mundo.y - cam.transform.position.y) * pixel, 0f);
    }
}
