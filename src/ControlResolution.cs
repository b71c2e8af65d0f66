/*
 * Sets the main camera's orthographic size and the CanvasScaler's width/height match once at
 * start. It truncates the camera aspect to two decimals and picks a preset for a few aspect bands,
 * falling back to size 5 with a match of 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlResolution : MonoBehaviour
{

    CanvasScaler cv;

    // Use this for initialization
    void Start()
    {
        cv = GetComponent<CanvasScaler>();
        UpdateResolution();
    }

    void UpdateResolution()
    {
        float cameraRatio = Camera.main.aspect;
        // The aspect is truncated, not rounded. An aspect of 16/9 = 1.7777 becomes 177/100 = 1.77,
        // which matches no listed band and so takes the default branch.
        float ratioInt = ((int)(cameraRatio * 100F)) / 100F;
        if (ratioInt == 1.65F || ratioInt == 1.66F || ratioInt == 1.57F)
        {
            Addratios(0, 5.34F);
        }
        else
            if (ratioInt == 2.04F || ratioInt == 2.05F || ratioInt == 2.06F)
        {
            Addratios(0.88F, 4.86F);
        } else
        if ( ratioInt == 1.7F || ratioInt == 1.71F || ratioInt == 1.69F)
        {
            Addratios(0, 5.21F);
        }
        //IPAD 4/3
        else if (ratioInt == 1.33F || ratioInt == 1.32F || ratioInt == 1.34F)
        {
            Addratios(0, 6.77F);
        }
        else
        {
            // 16/9 , Iphone 5 es 16/9
            Addratios(0, 5);
        }
    }

    void Addratios(float m, float sz)
    {
        // The camera size is set even when there is no CanvasScaler, and only the match value is
        // skipped.
        if (cv != null)
        {
            cv.matchWidthOrHeight = m;
        }
        Camera.main.orthographicSize = sz;
    }
}
