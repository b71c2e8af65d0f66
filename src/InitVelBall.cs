using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Waits for the first tap on the game panel and launches the ball, plus the red ball if set. It
/// then removes itself, so later taps do nothing.
/// </summary>
public class InitVelBall : MonoBehaviour
{
    public BallMovement scriptBall;
    public BallMovement_Roja scriptRoja;
    private int layer_mask; //->Se usa par selecciona la layer adecuada para la deteccion de touch
    private RaycastHit2D hit;
    // Start is called before the first frame update
    void Start()
    {
        layer_mask = LayerMask.GetMask("PanelGame");
    }

    // Update is called once per frame
    void Update()
    {
        if (GameControl.isGameActive)
        {

            if (Input.GetMouseButtonDown(0))
            {

                // A zero-direction ray tests only the point under the touch, limited to the
                // PanelGame layer.
                hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, Mathf.Infinity, layer_mask);
                if (hit.collider != null && hit.collider.tag == "panelGame")
                {
                    scriptBall.IniciarVelocidadBall();
                    if (scriptRoja != null)
                    {
                        scriptRoja.IniciarVelocidadBall();
                    }
                    Destroy(gameObject);
                }

            }
        }
    }

}
