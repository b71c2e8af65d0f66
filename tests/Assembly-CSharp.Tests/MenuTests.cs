/*
 * Runs the menu scene through the host and checks it from outside, through the save file,
 * PlayerPrefs, StaticValues, UI objects and the log: the save, settings, the world map,
 * navigation, starting a level, the skin shop, rating, news, scaling and music. Many tests change
 * the save or static values after AlMenu and then call Recargar, so the menu reads the new state
 * while it starts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu scene's jobs: the save, the settings, the map, navigation, the shop, rating and news.
/// </summary>
public class MenuTests : Prueba
{
    [Fact]
    public void PrimeraVezCreaLaPartidaYLuegoLaCarga()
    {
        AlMenu();
        NivelControl g = Guardado();
        // A new save has skin0 to skin3 with only skin0 unlocked and active, three worlds, and
        // world 0's first level open.
        Assert.Equal(new[] { "skin0", "skin1", "skin2", "skin3" }, g.skinsBall.Select(s => s.name));
        Assert.True(g.skinsBall[0].isDesbloqueado && g.skinsBall[0].isActivo);
        Assert.False(g.skinsBall[1].isDesbloqueado);
        Assert.Equal(3, g.mundo.Count);
        Assert.True(g.mundo[0].isActivo[0]);

        // Coins are saved and then zeroed in memory; the reloaded menu shows 7, so it takes the
        // count from the save file.
        SaveLoad.nivelesGameControl.SumarMonedas(7);
        SaveLoad.Save();
        SaveLoad.nivelesGameControl.monedas = 0;
        Assert.Equal("7", Recargar().txtCoins.text);
    }

    [Fact]
    public void OtraVersionAnadeMundosYSkinsYRegalaLaNueva()
    {
        AlMenu();
        // The save is rebuilt with two skins and 2 stars on world 0's first level; on reload it
        // becomes version 1 with three worlds and four skins, keeps the stars and skin0, and
        // unlocks and activates skin 3, also put in skinIndex.
        SaveLoad.IniciarSaveLoad(0, 2, 3, 2);
        SaveLoad.nivelesGameControl.AddSkin("skin0");
        SaveLoad.nivelesGameControl.AddSkin("skin1");
        SaveLoad.nivelesGameControl.DesbloquearSkin(0);
        SaveLoad.nivelesGameControl.AsignarNuevaSkinActiva(0);
        Estrellas(0, 2);
        Recargar();

        NivelControl g = Guardado();
        Assert.Equal(1, g.version);
        Assert.Equal(3, g.mundo.Count);
        Assert.Equal(2, g.mundo[0].estrellas[0]);
        Assert.Equal(4, g.skinsBall.Count);
        Assert.True(g.skinsBall[0].isDesbloqueado);
        Assert.True(g.skinsBall[3].isDesbloqueado && g.skinsBall[3].isActivo);
        Assert.Equal(3, StaticValues.skinIndex);
    }

    [Fact]
    public void PartidaIlegibleMuestraElPanelDeError()
    {
        // A save file that is not JSON makes the menu open its error panel.
        File.WriteAllText(Application.persistentDataPath + "/savedGamesFTW.ggg", "{ no es json");
        Assert.True(AlMenu().panelError.activeSelf);
    }

    [Fact]
    public void AjustesSiguenElIdiomaDelSistemaYSeGuardanAlCambiar()
    {
        // With Spanish as system language the texts and flag are Spanish, IdiomaUK is stored as 0
        // and background music plays at volume 0.5.
        Application.systemLanguage = SystemLanguage.Spanish;
        MenuScript menu = AlMenu();
        IdiomaScript idioma = menu.scriptIdioma;
        Assert.Equal("JUGAR", idioma.txt5.text);
        Assert.Equal("COFRE", menu.scriptChest.txtNombre.text);
        Assert.Same(idioma.spainFlag, idioma.imgIdioma.sprite);
        Assert.Equal(0, PlayerPrefs.GetInt("IdiomaUK"));
        Assert.Equal(0.5f, MusicManager.instance.sonidoFondo.volume);

        // Each settings button flips its option, swaps its icon and stores the new 1 or 0 in
        // PlayerPrefs.
        menu.Button_Idioma();
        Assert.Equal("PLAY", idioma.txt5.text);
        Assert.Equal("CHEST", menu.scriptChest.txtNombre.text);
        Assert.Same(idioma.englishFlag, idioma.imgIdioma.sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("IdiomaUK"));

        menu.Button_MusicaFondo();
        Assert.Equal(0, PlayerPrefs.GetInt("MusicaFondo"));
        Assert.Same(idioma.sonidoOFF, idioma.imgMusica.sprite);
        Assert.Equal(0f, MusicManager.instance.sonidoFondo.volume);
        menu.Button_MusicaEffect();
        Assert.Equal(0, PlayerPrefs.GetInt("MusicaEffect"));
        Assert.Same(idioma.sonidoOFF, idioma.imgSonidoEffect.sprite);
        Assert.False(MusicManager.instance.hayMusicEffect);
        menu.Button_Tutorial();
        Assert.Equal(0, PlayerPrefs.GetInt("Help"));
        Assert.Same(idioma.tutorialOFF, idioma.imgTutorial.sprite);

        // isUK is forced off before reloading; the menu restores it from PlayerPrefs, along with
        // the music and help settings.
        StaticValues.isUK = false;
        menu = Recargar();
        Assert.True(StaticValues.isUK);
        Assert.False(StaticValues.isMusicFondo || StaticValues.isHelp);
        Assert.Equal("PLAY", menu.scriptIdioma.txt5.text);
    }

    [Fact]
    public void MapaMuestraEstrellasCandadosYElMundoPorEstrellas()
    {
        AlMenu();
        // World 0's four levels get 3, 2, 1 and 3 stars, 9 in all, and the map opens on world 1.
        Estrellas(0, 3, 2, 1, 3);
        StaticValues.mundoLvl = 1;
        MenuScript menu = Recargar();
        menu.ButtonPlay();
        Escenas.Frames(3);

        // World 1 opens, labelled World 1, with its first level marked active in the save, while
        // world 2 stays shut; the map slider focuses world 1.
        Assert.All(menu.bt_Script_NivelesMundo.Take(2), b => Assert.True(b.bt.interactable));
        Assert.Equal("World 1", menu.bt_Script_NivelesMundo[1].txtTotal.text);
        Assert.False(menu.bt_Script_NivelesMundo[2].bt.interactable);
        Assert.True(Guardado().mundo[1].isActivo[0]);
        Assert.Equal(1, menu.scriptSliderMenuWorld.btFocus);
        ControlButton[] w0 = menu.bt_mundo_0;
        // Each world 0 button shows as many good-star images as its stars; world 1's first level
        // is open with gray stars and its second shows a lock.
        Assert.Equal(new[] { 3, 2, 1, 3 }, w0.Select(b => b.img_Star.Count(i => i.sprite == menu.img_StarBuena)));
        ControlButton[] w1 = menu.bt_mundo_1;
        Assert.True(w1[0].bt.interactable && w1[0].img_Star.All(i => i.color.Equals(Color.gray)));
        Assert.True(!w1[1].bt.interactable && w1[1].img_Cerrado.enabled);

        menu.Button_ElegirMundo(1);
        Assert.Equal("World: The Hall", menu.txtMundoLevel.text);
        Assert.True(menu.mundos[1].activeSelf && !menu.mundos[0].activeSelf && menu.lvlMenu.activeSelf);
    }

    [Fact]
    public void MundoSinEstrellasBastantesQuedaCerradoConLaCuenta()
    {
        AlMenu();
        // Here world 0 earns 3 stars, 1 + 1 + 1 + 0, and world 1 stays shut with 3/4 on its button
        // and nothing activated in the save.
        Estrellas(0, 1, 1, 1, 0);
        MenuScript menu = Recargar();
        menu.ButtonPlay();
        Assert.False(menu.bt_Script_NivelesMundo[1].bt.interactable);
        Assert.Equal("3/4", menu.bt_Script_NivelesMundo[1].txtTotal.text);
        Assert.False(Guardado().mundo[1].isActivo[0]);
    }

    [Fact]
    public void VolverYEscapeCierranLosSubmenusYEscapeSale()
    {
        MenuScript menu = AlMenu();
        menu.ButtonPlay();
        menu.Button_ElegirMundo(0);
        // Back steps from levels to worlds to the main menu, which hides the back button; Escape
        // closes options first and quits only from the main menu.
        menu.ButtonVolver();
        Assert.True(menu.worldMenu.activeSelf && !menu.lvlMenu.activeSelf);
        menu.ButtonVolver();
        Assert.True(menu.mainMenu.activeSelf && !menu.worldMenu.activeSelf && !menu.volverButton.activeSelf);
        menu.ButtonOptions();
        Input.PressKey(KeyCode.Escape);
        EngineHost.RunFrame(0.1f);
        Assert.True(menu.mainMenu.activeSelf && !menu.optionMenu.activeSelf);
        Assert.DoesNotContain("Application.Quit", Log);
        Input.PressKey(KeyCode.Escape);
        EngineHost.RunFrame(0.1f);
        Assert.Contains("Application.Quit", Log);
    }

    [Fact]
    public void VolverDeUnNivelAbreLaListaPedida()
    {
        AlMenu();
        // StaticValues.step set before a reload picks the menu that opens: World gives the world
        // list, Levels the level list of world mundoLvl.
        StaticValues.step = MenuStep.World;
        MenuScript menu = Recargar();
        Assert.True(menu.worldMenu.activeSelf && !menu.mainMenu.activeSelf);
        StaticValues.step = MenuStep.Levels;
        StaticValues.mundoLvl = 0;
        menu = Recargar();
        Assert.True(menu.lvlMenu.activeSelf && menu.mundos[0].activeSelf && !menu.worldMenu.activeSelf);
    }

    [Fact]
    public void EmpezarNivelReiniciaLosContadoresYActivaLaEscena()
    {
        MenuScript menu = AlMenu();
        StaticValues.falloCount = 2;
        StaticValues.timerSaved = 10f;
        StaticValues.isShowInter = true;
        StaticValues.lvlGame = 3;
        // Starting a level resets the ad pacing values, hides the banner and shows the load
        // screen; scene 2 is active after the next frame.
        menu.ButtonLevel(0);
        Assert.False(ManagerAdControler.instance.bannerView.IsShown);
        Assert.Equal(0, StaticValues.falloCount);
        Assert.Equal(-1f, StaticValues.timerSaved);
        Assert.False(StaticValues.isShowInter);
        Assert.Equal(0, StaticValues.lvlGame);
        Assert.True(menu.loadScreen.activeSelf);
        EngineHost.RunFrame(0.1f);
        Assert.Equal(2, escena);
    }

    /// <summary>
    /// Sets the coin count, opens the shop, runs two frames and returns the shop script found in
    /// the scene.
    /// </summary>
    TiendaComprarScript Tienda(MenuScript menu, int monedas)
    {
        StaticValues.coins = monedas;
        menu.ButtonTienda();
        Escenas.Frames(2);
        return Buscar<TiendaComprarScript>();
    }

    [Fact]
    public void ComprarDesbloqueaUnaSkinTrasElBarridoYActivarlaLlegaAlJuego()
    {
        TiendaComprarScript tienda = Tienda(AlMenu(), 10);
        Assert.Equal(Color.black, tienda.img[1].color);
        // With 10 coins, buying hides the button and sweeps over the locked skins, drawn black; 30
        // frames later all coins are spent, one of skins 1 to 3 is unlocked and drawn white, and
        // buying is disabled.
        tienda.ButtonComprarTienda();
        Assert.False(tienda.bt_Comprar.activeSelf);
        Escenas.Frames(30);
        NivelControl g = Guardado();
        Assert.Equal(0, g.monedas);
        int nueva = tienda.seleccion;
        Assert.Equal(new[] { true, nueva == 1, nueva == 2, nueva == 3 }, g.skinsBall.Select(s => s.isDesbloqueado));
        Assert.Equal(Color.white, tienda.img[nueva].color);
        Assert.False(tienda.bt_Comprar.GetComponent<Button>().interactable);

        // A few frames on, the new skin is the one animating; activating it is saved, and the
        // level's ball uses that skin's sprites.
        Escenas.Frames(5);
        Assert.Equal(nueva, tienda.btAnimada);
        tienda.ButtonActivar();
        Assert.Equal(nueva, Guardado().indexSkinActiva);
        Buscar<MenuScript>().ButtonLevel(0);
        Escenas.EsperarA(() => escena == 2 && GameControl.isGameActive, "the level");
        EngineHost.RunFrame(0.1f);
        Assert.Equal(Resources.LoadAll<Sprite>("Skins/skin" + nueva), Buscar<AnimBallMain>().ballSkinSprite);
    }

    [Fact]
    public void SinMonedasNoCompraYConUnaBloqueadaLaDaSinBarrido()
    {
        AlMenu();
        // With skins 1 and 2 unlocked only skin 3 is locked: 9 coins leave buying disabled and
        // spend nothing, while 12 give skin 3 at once for 10, leaving 2.
        SaveLoad.nivelesGameControl.DesbloquearSkin(1);
        SaveLoad.nivelesGameControl.DesbloquearSkin(2);
        SaveLoad.Save();
        TiendaComprarScript tienda = Tienda(Recargar(), 9);
        Assert.False(tienda.bt_Comprar.GetComponent<Button>().interactable);
        tienda.ButtonComprarTienda();
        Assert.Equal(9, StaticValues.coins);

        StaticValues.coins = 12;
        tienda.ButtonComprarTienda();
        Assert.True(Guardado().skinsBall[3].isDesbloqueado);
        Assert.Equal(2, Guardado().monedas);
        Assert.Equal("2", tienda.txtCoin.text);
        Assert.Empty(tienda.totalBloqueados);
    }

    [Fact]
    public void CadaSkinAbiertaSeAnimaConSusFigurasAlBarrerYAlVolverALaTienda()
    {
        AlMenu();
        SaveLoad.nivelesGameControl.DesbloquearSkin(2);
        SaveLoad.Save();
        MenuScript menu = Recargar();
        TiendaComprarScript tienda = Tienda(menu, 10);
        Sprite[] skin2 = Resources.LoadAll<Sprite>("Skins/skin2");
        // Skin 2 is already open, so while the sweep passes it its image shows one of skin 2's own
        // sprites, and one skin stays locked afterwards.
        tienda.ButtonComprarTienda();
        // Frames as long as a picture of the animation: the sweep passes the open skin 2.
        Escenas.Frames(12, tienda.timerAnim);
        Assert.Single(tienda.totalBloqueados);
        Assert.Contains(tienda.img[2].sprite, skin2);

        // Focus left on the skin still locked; the shop opens again on the active skin 0.
        tienda.scriptTienda.SeleccionBoton(tienda.totalBloqueados[0]);
        Escenas.Frames(5);
        // On reopening, the active skin 0 animates again, so its image is no longer its first
        // sprite.
        menu.ButtonVolver();
        menu.ButtonTienda();
        Escenas.Frames(10);
        Sprite[] skin0 = Resources.LoadAll<Sprite>("Skins/skin0");
        Assert.Equal(0, tienda.btAnimada);
        Assert.NotEqual(skin0[0], tienda.img[0].sprite);
    }

    [Fact]
    public void PanelDeValoracionSeMuestraMientrasLaCuentaEsBaja()
    {
        AlMenu();
        // step Panel shows the rate panel over the world menu; answer 2 closes it and sets
        // showPanelRate to 0, answer 1 opens a URL and stores rate 1, after which the panel stays
        // hidden.
        StaticValues.step = MenuStep.Panel;
        MenuScript menu = Recargar();
        Assert.True(menu.panelRateGame.activeSelf && menu.worldMenu.activeSelf);
        menu.ButtonRate(2);
        Assert.False(menu.panelRateGame.activeSelf);
        Assert.Equal(0, StaticValues.showPanelRate);
        Assert.DoesNotContain("OpenURL", Log);

        StaticValues.step = MenuStep.Panel;
        menu = Recargar();
        menu.ButtonRate(1);
        Assert.Contains("Application.OpenURL", Log);
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
        menu.ButtonRate(1);

        StaticValues.step = MenuStep.Panel;
        Assert.False(Recargar().panelRateGame.activeSelf);
    }

    [Fact]
    public void NoticiasDelArchivoRemotoParpadeanHastaLeerlas()
    {
        // REMOTE_SETTINGS_FILE points the news reader at a temporary JSON file; News<<Two...Three
        // shows as a line break before News and one in place of each << and ....
        string archivo = Path.Combine(Directory.CreateTempSubdirectory().FullName, "remote.json");
        File.WriteAllText(archivo, "{\"id\": 3, \"infoUK\": \"News<<Two...Three\", \"infoSP\": \"Noticias\"}");
        Environment.SetEnvironmentVariable("REMOTE_SETTINGS_FILE", archivo);
        MenuScript menu = AlMenu();
        Escenas.Frames(12);
        RemoteSettingScript remoto = menu.remoteScript;
        Assert.Equal("\nNews\nTwo\nThree", remoto.txtInfo.text);
        Assert.True(remoto.isParpadeo);
        // Within eight frames of 0.1 s the news icon turns green at least once.
        Assert.Contains(Enumerable.Range(0, 8).Select(i => { EngineHost.RunFrame(0.1f); return remoto.img.color; }), c => c.Equals(Color.green));

        // Opening the news stores id 3 under remote, which stops the blinking now and after a
        // reload.
        menu.ButtonInformacion();
        Assert.True(menu.infoMenu.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("remote"));
        Escenas.Frames(12);
        Assert.Equal(Color.white, remoto.img.color);
        Assert.False(Recargar().remoteScript.isParpadeo);
        // Cleared so later menus in the same process do not read this file.
        Environment.SetEnvironmentVariable("REMOTE_SETTINGS_FILE", null);
    }

    /// <summary>
    /// Rows: screen width and height, then the expected CanvasScaler reference resolution and
    /// camera orthographic size; 2048 by 1536 must give 1024 by 768 and 6.77.
    /// </summary>
    [Theory]
    [InlineData(2048, 1536, 1024f, 768f, 6.77f)]
    [InlineData(2050, 1000, 960f, 540f, 4.86f)]
    [InlineData(1920, 1200, 1280f, 800f, 5f)]
    public void ResolucionYTamanoDeCamaraSiguenElAspecto(int ancho, int alto, float referencia, float referenciaAlto, float tamano)
    {
        Screen.SetResolution(ancho, alto, true);
        AlMenu();
        Assert.Equal(new Vector2(referencia, referenciaAlto), Buscar<CanvasScaler>().referenceResolution);
        Assert.Equal(tamano, Camera.main.orthographicSize);
    }

    [Fact]
    public void UnSoloMusicManagerYEfectosSoloSiEstanActivos()
    {
        AlMenu();
        MusicManager musica = MusicManager.instance;
        // A second MusicManager built into the running scene is gone after a frame, and the first
        // stays the instance.
        EngineHost.Build(() => Escenas.Rellenar(Escenas.Comp<MusicManager>("Otro")));
        EngineHost.RunFrame(0.1f);
        Assert.Null(GameObject.Find("Otro"));
        Assert.Same(musica, Buscar<MusicManager>());

        // With effects off the chest sound does not start; turned back on, it plays.
        musica.ControlMusicEffect(false);
        musica.Sonido_Chest();
        Assert.False(musica.sonidoChest.isPlaying);
        musica.ControlMusicEffect(true);
        musica.Sonido_Chest();
        Assert.True(musica.sonidoChest.isPlaying);
    }

    [Fact]
    public void MensajesEnPantallaVanBajoCanvasCadaUnoMasAbajo()
    {
        AlMenu();
        // Each message becomes a Text named after its text with spaces as hyphens, under Canvas;
        // here the first sits at y 510 and the second 50 lower at 460.
        DebugScreen.createMessage("uno", Color.white);
        DebugScreen.createMessage("dos dos", Color.white);
        Text dos = GameObject.Find("dos-dos").GetComponent<Text>();
        Assert.Equal("Canvas", dos.transform.parent.name);
        Assert.Equal(510f, GameObject.Find("uno").GetComponent<Text>().rectTransform.anchoredPosition.y);
        Assert.Equal(460f, dos.rectTransform.anchoredPosition.y);
    }
}
