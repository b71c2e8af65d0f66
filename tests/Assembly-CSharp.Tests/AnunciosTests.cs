/*
 * Drives the splash, menu and level scenes frame by frame and checks the ads side: the splash
 * waiting for the ad manager's loads, the chest's reward video, the consent choice sent as the npa
 * extra of ad requests, and interstitials paced by level loads and by elapsed time. Results are
 * read from the scene index, StaticValues, PlayerPrefs, the save and the log.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The splash, the chest's videos, the ads consent and the interstitial pacing.
/// </summary>
public class AnunciosTests : Prueba
{
    [Fact]
    public void SplashEsperaALasPrimerasCargasAntesDeActivarElMenu()
    {
        SceneManager.LoadScene(0);
        EngineHost.RunFrame(0.1f);
        ManagerAdControler ads = ManagerAdControler.instance;
        // One frame in, the counter is 2; a value under maxCarga, here 1, keeps the splash on
        // scene 0 for ten frames.
        Assert.Equal(2, ads.primeraCarga);
        ads.primeraCarga = 1;
        Escenas.Frames(10);
        Assert.Equal(0, escena);

        // At maxCarga the bar fills in one frame and scene 1 loads on the next, with the same ad
        // manager still the instance.
        ads.primeraCarga = ads.maxCarga;
        EngineHost.RunFrame(0.1f);
        Assert.Equal(1f, Buscar<SplashScript>().barraCarga.value);
        EngineHost.RunFrame(0.1f);
        Assert.Equal(1, escena);
        Assert.True(ManagerAdControler.instance == ads);
    }

    [Fact]
    public void CofreConVideoSumaMonedasGuardaYVuelveAlMenu()
    {
        MenuScript menu = AlMenu();
        menu.ButtonCHest();
        Assert.True(menu.chestPanelOpen.activeSelf);
        Assert.Same(menu.scriptChest.spriteClick, menu.scriptChest.GetComponent<UnityEngine.UI.Image>().sprite);
        Escenas.Frames(25);
        Assert.InRange(StaticValues.coins, 5, 20);
        Assert.Equal(StaticValues.coins, Guardado().monedas);
        Assert.Equal("+" + StaticValues.coins, menu.scriptCoin.txtComboPoint.text);
        Assert.Contains("ChestOpened", Log);
        Escenas.Frames(15);
        Assert.True(menu.mainMenu.activeSelf);
        Assert.False(menu.chestMenu.activeSelf);
    }

    [Fact]
    public void CofreSinInternetOConVideoSinTerminarMuestraElError()
    {
        MenuScript menu = AlMenu();
        Application.internetReachability = NetworkReachability.NotReachable;
        menu.ButtonCHest();
        Assert.True(menu.chestPanelERROR.activeSelf);
        Assert.False(menu.chestPanelOpen.activeSelf);
        menu.ButtonVolver();

        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        // A video reported as unfinished shows the error panel even with a connection, and no
        // coins are added afterwards.
        EventMediationManager.VideoFinalizado(false);
        Assert.True(menu.chestPanelERROR.activeSelf);
        Assert.Contains("ChestFallo", Log);
        Escenas.Frames(40);
        Assert.Equal(0, StaticValues.coins);
    }

    [Fact]
    public void ConsentimientoSeGuardaSeMarcaYViajaEnLaPeticion()
    {
        AlMenu();
        Buscar<MenuScript>().ButtonOptions();
        Gdpr_Panel gdpr = Buscar<Gdpr_Panel>();
        gdpr.ButtonGDPR();
        Assert.True(gdpr.panelGDPR.activeSelf);
        Assert.Equal(Color.green, gdpr.btPersonal.color);

        gdpr.Button_ElegirGDPR(1);
        Assert.False(gdpr.panelGDPR.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("gdpr"));
        Assert.Equal(Color.green, gdpr.btNo.color);
        Assert.Equal(Color.white, gdpr.btPersonal.color);
        Assert.Equal("1", ManagerAdControler.instance.bannerView.Request.Extras["npa"]);
        Assert.Equal("1", ManagerAdControler.instance.interstitial.Request.Extras["npa"]);

        gdpr.ButtonGDPR();
        gdpr.Button_ElegirGDPR(0);
        Assert.Empty(ManagerAdControler.instance.interstitial.Request.Extras);
    }

    // Loads the level scene again, as the next level does, and tells whether an ad was shown.
    bool SiguienteNivelConAnuncio()
    {
        // Splitting on the marker gives one piece more than its occurrences, so a larger count
        // after the reload means at least one new PedirAnuncio_CORRECTO entry.
        int antes = Log.Split("PedirAnuncio_CORRECTO").Length;
        StaticValues.lvlLoad = 1;
        SceneManager.LoadScene(2);
        EngineHost.RunFrame(0.1f);
        return Log.Split("PedirAnuncio_CORRECTO").Length > antes;
    }

    [Fact]
    public void InterstitialSeMuestraSegunNivelesYTiempo()
    {
        MenuScript menu = AlMenu();
        Assert.True(ManagerAdControler.instance.bannerView.IsShown);
        menu.ButtonLevel(0);
        EngineHost.RunFrame(0.1f);
        Assert.False(ManagerAdControler.instance.bannerView.IsShown);
        Assert.DoesNotContain("PedirAnuncio", Log);

        // Trace: the first reload after the menu shows an ad and resets falloCount; the next two
        // show none and raise it to totalFallo; the one after shows an ad and sets isShowInter.
        Assert.True(SiguienteNivelConAnuncio());
        Assert.Equal(0, StaticValues.falloCount);
        Assert.False(SiguienteNivelConAnuncio());
        Assert.False(SiguienteNivelConAnuncio());
        Assert.Equal(StaticValues.totalFallo, StaticValues.falloCount);
        Assert.True(SiguienteNivelConAnuncio());
        Assert.True(StaticValues.isShowInter);
        Assert.Equal(0, StaticValues.falloCount);

        // Right after an ad none is shown until 60 one-second frames pass; the ad then shown
        // stores the current real time in timerSaved, compared to one decimal place.
        Assert.False(SiguienteNivelConAnuncio());
        Escenas.Frames(60, 1f);
        Assert.True(SiguienteNivelConAnuncio());
        Assert.Equal(Time.realtimeSinceStartup, StaticValues.timerSaved, 1);
    }
}
