// Stand-in for the UI particle script (outside code, a renderer effect): nothing is drawn.
using UnityEngine;

public class UIParticleSystem : MonoBehaviour
{
    public void Play() { }
}
