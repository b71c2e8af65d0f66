/*
 * Tests that drive the game scene the way a player would and then check the state it leaves
 * behind. Each test starts through Prueba's helpers: AlMenu or AlNivel go from the splash screen
 * to the menu and on into a level, and Escenas and EngineHost advance frames or simulate presses.
 * The results are read from scene objects, from the static fields of GameControl and StaticValues,
 * from the save file through Guardado, and from the captured Log. Prefab edits the level prefab in
 * Resources, so those edits must come before ButtonLevel or ButtonREPETIR loads the level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game scene's jobs: loading the level, drawing, the ball, the end of the round, the buttons
/// and the texts.
/// </summary>
public class PartidaTests : Prueba
{
    [Fact]
    public void CargaElNivelTrasLaTransicionYLaIntro()
    {
        // Prefab returns the script on the Resources prefab itself, so these flags change what the
        // level is built from on its next load.
        NivelSimple prefab = Prefab(0, 0);
        prefab.hayReduccion = true;
        prefab.borrarLineaGolpear = true;
        prefab.colorLinea = Color.green;
        MenuScript menu = AlMenu();
        int inicios = 0;
        // Counts onInitMove events; the test expects none during the intro and exactly one once
        // the game is active.
        EventManagerLevels.onInitMove += () => inicios++;
        menu.ButtonLevel(0);
        EngineHost.RunFrame(0.1f);
        CargadorPrefabLevel cargador = Buscar<CargadorPrefabLevel>();
        // ball_hoyo sits under the loaded level object m0_Nivel_0 and stays inactive until the
        // game starts.
        GameObject externo = cargador.ball_hoyo;
        Assert.Equal("m0_Nivel_0", externo.transform.parent.name);
        Assert.False(externo.activeSelf);
        Assert.Same(Resources.Load<Sprite>("Fondos/0"), cargador.fondoGame.sprite);
        Assert.Contains(cargador.mat_Externo, Resources.LoadAll<Material>("EfectosInit"));

        // Fourteen frames into the intro, the image is shown but onInitMove has not fired, and the
        // additive effect already uses the material the loader picked.
        Escenas.Frames(14);
        Assert.True(cargador.img.enabled);
        Assert.Equal(0, inicios);
        Assert.Same(cargador.mat_Externo, Buscar<AditivoEfectoMaterial>().sp.material);
        DibujarLinea2D linea = Buscar<DibujarLinea2D>();
        // The prefab's hayReduccion, borrarLineaGolpear and colorLinea reach DibujarLinea2D as
        // seReduceLinea, seBorraAlGolpear and colorLinea.
        Assert.True(linea.seReduceLinea && linea.seBorraAlGolpear);
        Assert.Equal(Color.green, linea.colorLinea);

        Escenas.EsperarA(() => GameControl.isGameActive, "the game");
        Assert.True(externo.activeSelf);
        Assert.Equal(1, inicios);
        EngineHost.RunFrame(0.1f);
        // Unity's overloaded == reports a destroyed object as null, so this checks that the loader
        // is gone a frame after the game begins.
        Assert.True(cargador == null);
    }

    [Fact]
    public void DibujarHaceUnaLineaConSuColliderYLaCuenta()
    {
        GameControl control = AlNivel(0, 0);
        // A drag from (-2,-1) to (2,1) gives a squared length of 16+4=20, an angle of
        // atan(2/4)=26.565 degrees and a midpoint x of 0; size.x is squared so it can be compared
        // with 20.
        Escenas.Pulsar(new Vector3(-2f, -1f, 0f), new Vector3(2f, 1f, 0f));
        GameObject linea = GameObject.Find("Collider");
        Assert.Equal(20f, linea.GetComponent<BoxCollider2D>().size.x * linea.GetComponent<BoxCollider2D>().size.x, 2);
        Assert.Equal(26.565f, linea.transform.eulerAngles.z, 2);
        Assert.Equal(0f, linea.transform.position.x, 3);
        Assert.Equal("DibujarLinea", linea.transform.parent.name);

        // A press and release on the same point draws nothing, and while paused a real drag draws
        // nothing either.
        Escenas.Pulsar(new Vector3(1f, 1f, 0f), new Vector3(1f, 1f, 0f));
        Assert.Null(GameObject.Find("Collider"));
        Buscar<CanvasGameScript>().ButtonPAUSE(true);
        Escenas.Pulsar(new Vector3(-2f, 1f, 0f), new Vector3(2f, 1f, 0f));
        Assert.Null(GameObject.Find("Collider"));
        Buscar<CanvasGameScript>().ButtonPAUSE(false);

        // Forcing gameState to -1 ends the round, and the one line drawn earlier shows as "1".
        GameControl.gameState = -1;
        EngineHost.RunFrame(0.1f);
        Assert.Equal("1", control.txtFinalLineas.text);
    }

    [Fact]
    public void LineaSeEncogeTrasEsperarOSeBorraAlGolpearla()
    {
        NivelSimple prefab = Prefab(0, 0);
        prefab.hayReduccion = true;
        prefab.reducirTiempo = true;
        prefab.tiempoLlamarReducir = 0.5f;
        prefab.tiempoReduccionLinea = 1f;
        AlNivel(0, 0);
        Escenas.Pulsar(new Vector3(-2f, 0f, 0f), new Vector3(2f, 0f, 0f));
        BoxCollider2D col = GameObject.Find("Collider").GetComponent<BoxCollider2D>();
        // With the 4-unit line, after 10 frames the collider has shrunk into 0.1 to 3.5, and after
        // 6 more frames it is destroyed.
        Escenas.Frames(10);
        Assert.InRange(col.size.x, 0.1f, 3.5f);
        Escenas.Frames(6);
        Assert.True(col == null);

        // The changed prefab only takes effect on the level that ButtonREPETIR reloads.
        prefab.hayReduccion = false;
        prefab.borrarLineaGolpear = true;
        Buscar<CanvasGameScript>().ButtonREPETIR();
        Escenas.EsperarA(() => GameControl.isGameActive, "the repeat");
        Escenas.Pulsar(new Vector3(-2f, 0f, 0f), new Vector3(2f, 0f, 0f));
        GameObject linea = GameObject.Find("Collider");
        // Sending the collision straight to the line stands for the ball hitting it; with
        // borrarLineaGolpear set, the line is destroyed and the drawer's widthMultiplier drops to
        // 0.
        linea.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.FindGameObjectsWithTag("ball")[0], Vector2.zero));
        EngineHost.RunFrame(0.1f);
        Assert.True(linea == null);
        Assert.Equal(0f, Buscar<DibujarLinea2D>().line.widthMultiplier);
    }

    [Fact]
    public void BolaSeLanzaRebotaYSeComeElMosquitoAlGanar()
    {
        GameControl control = AlNivel(0, 0);
        GameObject ball = GameObject.FindGameObjectsWithTag("ball")[0];
        Rigidbody2D rb = ball.GetComponent<Rigidbody2D>();
        // A press and release on the ball itself launches it straight down at speed 5.
        Escenas.Pulsar(ball.transform.position, ball.transform.position);
        Assert.Equal(-5f, rb.velocity.y);

        // Hitting the line with normal (0,1) keeps the speed at 5, turns the velocity upward,
        // plays the bounce sound and switches the sprite to skin 22.
        ball.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("DibujarLinea"), new Vector2(3f, 5f), new Vector2(0f, 1f)));
        Assert.Equal(5f, rb.velocity.magnitude, 3);
        Assert.True(rb.velocity.y > 0f);
        Assert.True(MusicManager.instance.sonidoBallBound.isPlaying);
        AnimBallMain anim = ball.GetComponent<AnimBallMain>();
        Assert.Same(anim.ballSkinSprite[22], ball.GetComponent<SpriteRenderer>().sprite);

        GameObject mosquito = GameObject.Find("Mosquito");
        // Entering the hole destroys the mosquito before the ball; after that the end panel opens
        // with gameState 1.
        GameObject.Find("Hoyo").SendMessage("OnTriggerEnter2D", ball.GetComponent<CircleCollider2D>());
        Escenas.EsperarA(() => mosquito == null, "the mosquito eaten");
        Assert.True(ball != null);
        Escenas.EsperarA(() => ball == null, "the ball gone");
        EngineHost.RunFrame(0.1f);
        Assert.True(control.panelFin.activeSelf);
        Assert.Equal(1, GameControl.gameState);
    }

    [Fact]
    public void PinchosOSalirDelPanelPierden()
    {
        GameControl control = AlNivel(0, 0);
        GameObject ball = GameObject.FindGameObjectsWithTag("ball")[0];
        // Leaving PanelGame's trigger loses at once: gameState is -1 straight away, and the title
        // reads GAME OVER on the next frame.
        GameObject.Find("PanelGame").SendMessage("OnTriggerExit2D", ball.GetComponent<CircleCollider2D>());
        Assert.Equal(-1, GameControl.gameState);
        EngineHost.RunFrame(0.1f);
        Assert.Equal("GAME OVER", control.txtTitulo.text);

        Buscar<CanvasGameScript>().ButtonREPETIR();
        Escenas.EsperarA(() => GameControl.isGameActive, "the repeat");
        EngineHost.RunFrame(0.1f);
        // The repeat rebuilds the scene, so the control and the ball must be looked up again.
        control = Buscar<GameControl>();
        ball = GameObject.FindGameObjectsWithTag("ball")[0];
        GameObject pinchos = Escenas.Obj("Pinchos");
        // With the "pinxos" tag set, hitting the spikes loses: the stars text shows -1, the
        // next-level button and the stars are hidden, the buttons are shown, and -1 is saved for
        // level 0.
        pinchos.tag = "pinxos";
        ball.SendMessage("OnCollisionEnter2D", new Collision2D(pinchos, Vector2.zero));
        Escenas.EsperarA(() => control.panelFin.activeSelf, "the end panel");
        Assert.Equal("GAME OVER", control.txtTitulo.text);
        Assert.Equal("-1", control.txtStrellas.text);
        Assert.False(control.btNextLvl.activeSelf || control.scriptPanelFinGame.strellas.activeSelf);
        Assert.True(control.scriptPanelFinGame.cajaBts.activeSelf);
        Assert.Equal(-1, Guardado().mundo[0].estrellas[0]);
    }

    [Fact]
    public void RondaGanadaMuestraElTituloYGuardaLasEstrellas()
    {
        GameControl control = AlNivel(0, 0);
        // These level values, with two counted lines, give 2 stars; the save keeps the 2 stars,
        // opens level 1 and holds 5 coins.
        control.AsignamosValoresNivel(1, 2, 60f);
        control.SubirContadorLinea();
        control.SubirContadorLinea();
        GameControl.gameState = 1;
        EngineHost.RunFrame(0.1f);

        Assert.Equal("CONGRATULATIONS", control.txtTitulo.text);
        Assert.Equal("2", control.txtStrellas.text);
        Assert.Equal("2", control.txtFinalLineas.text);
        Assert.Equal(2, Guardado().mundo[0].estrellas[0]);
        Assert.True(Guardado().mundo[0].isActivo[1]);
        Assert.Equal(5, Guardado().monedas);
        // The analytics line has the form world_Level_level Strellas=stars.
        Assert.Contains("Analytics 0_Level_0 Strellas=2", Log);

        PanelGameDone panel = control.scriptPanelFinGame;
        Escenas.EsperarA(() => control.panelFin.activeSelf, "the end panel");
        // The stars light up one by one: after 7 frames only the first, and 20 frames later the
        // second, by which time the buttons are shown.
        Escenas.Frames(7);
        Assert.Equal(new[] { true, false, false }, panel.img_Star.Select(i => i.sprite == panel.img_StarBuena));
        Assert.False(panel.cajaBts.activeSelf);
        Escenas.Frames(20);
        Assert.Equal(new[] { true, true, false }, panel.img_Star.Select(i => i.sprite == panel.img_StarBuena));
        Assert.True(panel.cajaBts.activeSelf);
        Assert.Equal("+5", panel.coinInGame.GetComponent<SubirCoinInGame>().txtComboPoint.text);
        // After the +5 coin combo the game pauses with timeScale 0, and the coin object is hidden.
        Escenas.EsperarA(() => Time.timeScale == 0f, "the pause after the combo");
        Assert.False(panel.coinInGame.GetComponent<SubirCoinInGame>().coinObject.activeSelf);
    }

    [Theory]
    [InlineData(10, 1, 3)]
    [InlineData(10, 3, 2)]
    [InlineData(10, 4, 1)]
    [InlineData(10, 5, 0)]
    [InlineData(40, 2, 2)]
    [InlineData(40, 3, 1)]
    [InlineData(70, 2, 1)]
    [InlineData(70, 3, 0)]
    public void EstrellasSegunLineasYTiempo(int segundos, int lineas, int estrellas)
    {
        GameControl control = AlNivel(0, 0);
        // Frames(segundos, 1f) runs that many frames of 1 second each. Per the data, at 10 s one
        // line earns 3 stars and five earn 0, at 40 s two lines earn 2, and at 70 s two lines earn
        // 1.
        Escenas.Frames(segundos, 1f);
        for (int i = 0; i < lineas; i++)
        {
            control.SubirContadorLinea();
        }
        GameControl.gameState = 1;
        // A small step, so the ending frame adds almost no time.
        EngineHost.RunFrame(0.01f);
        Assert.Equal(estrellas.ToString(), control.txtStrellas.text);
    }

    [Fact]
    public void UltimoNivelAcabaElMundoYSiguienteLlevaAlOtroMundo()
    {
        // Makes sure level 3 of world 0 exists; winning it with no lines sets isFinWorld, logs the
        // world and saves 3 stars.
        Prefab(0, 3);
        GameControl control = AlNivel(0, 3);
        GameControl.gameState = 1;
        EngineHost.RunFrame(0.1f);
        Assert.True(control.isFinWorld);
        Assert.Contains("Analytics Mundo_ 0", Log);
        Assert.Equal(3, Guardado().mundo[0].estrellas[3]);

        // Next level after a world's last level goes back to scene 1 with mundoLvl 1 and shows the
        // rate panel.
        Buscar<CanvasGameScript>().ButtonNextLevel();
        EngineHost.RunFrame(0.1f);
        Assert.Equal(1, escena);
        Assert.Equal(1, StaticValues.mundoLvl);
        Assert.True(Buscar<MenuScript>().panelRateGame.activeSelf);
    }

    [Fact]
    public void PausaYSonidoDesdeElPanel()
    {
        AlNivel(0, 0);
        CanvasGameScript canvas = Buscar<CanvasGameScript>();
        // Pause sets timeScale to 0, clears isGameActive and shows the panel; icon 0 means the
        // sound is on.
        canvas.ButtonPAUSE(true);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(GameControl.isGameActive);
        Assert.True(canvas.panelPause.activeSelf);
        Assert.Same(canvas.sonidoImg[0], canvas.btSonido.sprite);

        // ButtonMusica switches both prefs together, so their sum is 0 when off and 1+1=2 when on;
        // background volume goes to 0 when off.
        canvas.ButtonMusica();
        Assert.Same(canvas.sonidoImg[1], canvas.btSonido.sprite);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicaFondo") + PlayerPrefs.GetInt("MusicaEffect"));
        Assert.Equal(0f, MusicManager.instance.sonidoFondo.volume);
        Assert.False(MusicManager.instance.hayMusicEffect);
        canvas.ButtonMusica();
        Assert.Equal(2, PlayerPrefs.GetInt("MusicaFondo") + PlayerPrefs.GetInt("MusicaEffect"));
        Assert.True(MusicManager.instance.hayMusicEffect);

        canvas.ButtonPAUSE(false);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GameControl.isGameActive && !canvas.panelPause.activeSelf);
    }

    [Fact]
    public void BotonesDelFinCarganLaEscenaConSusValores()
    {
        // Level 1 must exist for ButtonNextLevel further down.
        Prefab(0, 1);
        AlNivel(0, 0);
        Buscar<CanvasGameScript>().ButtonREPETIR();
        EngineHost.RunFrame(0.1f);
        Assert.Equal(1, StaticValues.lvlLoad);
        int frames = 0;
        // The counter goes up on every check, so frames bounds how long the repeat takes to become
        // active.
        Escenas.EsperarA(() => ++frames > 0 && GameControl.isGameActive, "the repeat");
        Assert.InRange(frames, 1, 13);

        Buscar<CanvasGameScript>().ButtonNextLevel();
        EngineHost.RunFrame(0.1f);
        // Next level sets lvlGame to 1, resets lvlLoad to 0 and loads m0_Nivel_1.
        Assert.Equal(1, StaticValues.lvlGame);
        Assert.Equal(0, StaticValues.lvlLoad);
        Assert.Equal("m0_Nivel_1", Buscar<NivelSimple>().name);

        Buscar<CanvasGameScript>().ButtonMENU_WORLD();
        EngineHost.RunFrame(0.1f);
        // ButtonMENU_WORLD opens the menu at the world step, while ButtonMENU returns at the
        // Levels step, with the level menu active two frames later.
        Assert.Equal(MenuStep.World, StaticValues.step);
        Assert.True(Buscar<MenuScript>().worldMenu.activeSelf);

        Buscar<MenuScript>().ButtonLevel(1);
        Escenas.EsperarA(() => escena == 2 && GameControl.isGameActive, "the level");
        Buscar<CanvasGameScript>().ButtonMENU();
        EngineHost.RunFrame(0.1f);
        Assert.Equal(MenuStep.Levels, StaticValues.step);
        Escenas.Frames(2);
        Assert.True(Buscar<MenuScript>().lvlMenu.activeSelf);
    }

    [Fact]
    public void TextosEnIngLesYPistaQueApareceYSeVa()
    {
        MenuScript menu = AlMenu();
        menu.ButtonLevel(0);
        EngineHost.RunFrame(0.1f);
        IdiomaGameScript idioma = Buscar<IdiomaGameScript>();
        EngineHost.RunFrame(0.1f);
        // With default settings the texts are in English.
        Assert.Equal("REPEAT", idioma.txt1.text);
        Assert.Equal("Level: 0", idioma.txtLvl.text);
        ScriptCanvasTuto tuto = Buscar<ScriptCanvasTuto>();
        Assert.StartsWith("Use your fingers", tuto.txtTuto.text);
        // The tip starts transparent, is fully shown after 45 frames, and is destroyed 70 frames
        // after that.
        Assert.Equal(0f, tuto.PanelGroup.alpha);
        Escenas.Frames(45);
        Assert.Equal(1f, tuto.PanelGroup.alpha, 2);
        Escenas.Frames(70);
        Assert.True(tuto == null);
    }

    [Fact]
    public void TextosEnEspanolYSinAyudaNoHayPista()
    {
        MenuScript menu = AlMenu();
        // Set after reaching the menu but before ButtonLevel, so the level is built with Spanish
        // texts and without the tutorial object.
        StaticValues.isUK = false;
        StaticValues.isHelp = false;
        menu.ButtonLevel(0);
        Escenas.Frames(2);
        Assert.Equal("REPETIR", Buscar<IdiomaGameScript>().txt1.text);
        Assert.Equal("Nivel: 0", Buscar<IdiomaGameScript>().txtLvl.text);
        Assert.Null(Buscar<ScriptCanvasTuto>());
    }
}
