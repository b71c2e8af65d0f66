/*
 * Static relay: callers use VideoFinalizado or AnuncioStateShowed to pass a bool to every handler
 * subscribed to the matching static event.
 */
using UnityEngine;

public class EventMediationManager {

    public delegate void OnVideoFinalizado(bool state);
    public static event OnVideoFinalizado onVideoFinalizado;
    public static void VideoFinalizado(bool state)
    {
        // Skips raising when nothing is subscribed, because invoking a null event throws.
        if(onVideoFinalizado != null)
        {
            onVideoFinalizado(state);
        }
    }

    public delegate void OnAnuncioStateShowed(bool state);
    public static event OnAnuncioStateShowed onAnuncioStateShowed;
    public static void AnuncioStateShowed(bool state)
    {
        if(onAnuncioStateShowed != null)
        {
            onAnuncioStateShowed(state);
        }
    }

}
