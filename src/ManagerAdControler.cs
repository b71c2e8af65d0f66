/*
 * Keeps one ad manager alive across scene loads. It loads a bottom banner and an interstitial from
 * Google Mobile Ads and shows the two Unity Ads video placements. primeraCarga counts the first
 * answer, success or failure, of each of the two Google ads. Video results go to
 * EventMediationManager.VideoFinalizado, and interstitial requests go to ManagerUnityAnalytics and
 * EventMediationManager. The personalisation choice in gdpr is read from PlayerPrefs at Start, and
 * a change reloads both Google ads with the new request.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// Ad manager kept across scenes: a bottom banner and an interstitial from Google Mobile Ads, and
/// the two Unity Ads videos. SplashScript waits until the first loads have answered.
/// </summary>
public class ManagerAdControler : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake is kept; any later copy destroys its own object in Awake.
    /// </summary>
    public static ManagerAdControler instance = null;
    public string idBanner, idInterstitial, idUnityGame;
    public string placementVideo, placementReward;

    // maxCarga: the banner and the interstitial loaded at start.
    public int primeraCarga;
    /// <summary>
    /// primeraCarga reaches maxCarga once both the banner and the interstitial have answered.
    /// </summary>
    public int maxCarga = 2;
    //0 personalizados, 1 no personalizados
    public int gdpr;
    public BannerView bannerView;
    public InterstitialAd interstitial;
    bool isBannerRespondido, isInterRespondido;

    void Awake()
    {
        // This runs even on a duplicate, before that duplicate destroys its object below.
        DontDestroyOnLoad(this);
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        // A duplicate that still reaches Start returns here, so only the kept instance sets up
        // ads.
        if (instance != this)
        {
            return;
        }
        // GetInt gives 0 when nothing is stored, so the first launch uses personalised ads.
        gdpr = PlayerPrefs.GetInt("gdpr");
        Advertisement.Initialize(idUnityGame);

        bannerView = new BannerView(idBanner, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.OnAdLoaded += (s, e) => RespuestaBanner();
        // A failure counts as an answer too, so a banner that fails still lets the first-load
        // count finish.
        bannerView.OnAdFailedToLoad += (s, e) => RespuestaBanner();

        interstitial = new InterstitialAd(idInterstitial);
        interstitial.OnAdLoaded += (s, e) => RespuestaInterstitial();
        interstitial.OnAdFailedToLoad += (s, e) => RespuestaInterstitial();
        // Un interstitial cerrado se sustituye por uno nuevo.
        interstitial.OnAdClosed += (s, e) => interstitial.LoadAd(CrearRequest());

        bannerView.LoadAd(CrearRequest());
        interstitial.LoadAd(CrearRequest());
    }

    void RespuestaBanner()
    {
        // Only the first answer counts, so reloads after a close or from CambiarGDPR never push
        // primeraCarga past 2.
        if (!isBannerRespondido)
        {
            isBannerRespondido = true;
            primeraCarga++;
        }
    }

    void RespuestaInterstitial()
    {
        if (!isInterRespondido)
        {
            isInterRespondido = true;
            primeraCarga++;
        }
    }

    AdRequest CrearRequest()
    {
        AdRequest.Builder builder = new AdRequest.Builder();
        if (gdpr == 1)
        {
            // The npa extra with value 1 asks Google Mobile Ads for non-personalised ads.
            builder.AddExtra("npa", "1");
        }
        return builder.Build();
    }

    /// <summary>
    /// The new value is saved, then both ads reload so the next requests carry it.
    /// </summary>
    public void CambiarGDPR(int v)
    {
        gdpr = v;
        PlayerPrefs.SetInt("gdpr", gdpr);
        bannerView.LoadAd(CrearRequest());
        interstitial.LoadAd(CrearRequest());
    }

    public bool CheckInernet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void HiddenBanner()
    {
        bannerView.Hide();
    }

    public bool IsVideoUnityRewardReady()
    {
        return Advertisement.IsReady(placementReward);
    }

    public void ShowRewardedVideo()
    {
        Advertisement.Show(placementReward, new ShowOptions { resultCallback = VideoTerminado });
    }

    public bool CheckInterstitialVideo_State()
    {
        return Advertisement.IsReady(placementVideo);
    }

    public void ShowInterstitial_Video()
    {
        Advertisement.Show(placementVideo, new ShowOptions { resultCallback = VideoTerminado });
    }

    void VideoTerminado(ShowResult result)
    {
        // Only a finished video reports true; skipped or failed ones report false.
        EventMediationManager.VideoFinalizado(result == ShowResult.Finished);
    }

    /// <summary>
    /// Shows the interstitial if one is loaded and reports the result; ControladorEventoPublicidad
    /// handles AnuncioStateShowed.
    /// </summary>
    public void PedirAnuncio_new(bool isTiempoAgotado = false)
    {
        bool mostrado = false;
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            mostrado = true;
        }
        // Analytics hear of every request, but SolicitudAnuncio runs only when an ad was actually
        // shown.
        ManagerUnityAnalytics.PedirAnuncioAnalisis(mostrado);
        if (mostrado)
        {
            ManagerUnityAnalytics.SolicitudAnuncio();
        }
        EventMediationManager.AnuncioStateShowed(mostrado);
    }
}
