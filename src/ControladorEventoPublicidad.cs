/*
 * Subscribes to the static ad-shown event only while enabled. On a true result it sets
 * StaticValues.isShowInter from tipoPubli (0 gives false, any other value true), stores the shown
 * time and zeroes falloCount.
 */
using UnityEngine;

public class ControladorEventoPublicidad : MonoBehaviour {

    void OnEnable()
    {
        EventMediationManager.onAnuncioStateShowed += EventoPedirAnuncioResultado;
    }

    void OnDisable()
    {
        // The event is static and holds its handlers, so removing this one here stops it running
        // after the component is disabled.
        EventMediationManager.onAnuncioStateShowed -= EventoPedirAnuncioResultado;
    }

    void EventoPedirAnuncioResultado(bool s)
    {
        if(s == true)
        {
            if(StaticValues.tipoPubli == 0)
            {
                StaticValues.isShowInter = false;
            }
            else
            {
                StaticValues.isShowInter = true;
            }

            StaticValues.timerSaved = Time.realtimeSinceStartup;
            StaticValues.falloCount = 0;
        }
    }
}
