/*
 * Moves a bomb ball. At Start it resets its colour, collider and scale, then launches itself
 * straight up or diagonally in one of four directions. It bounces at a fixed speed off everything
 * except objects tagged ball, whose contact sets GameControl.gameState to -1. While enabled it
 * listens to onDetenerMapa and destroys itself when that event fires.
 */
using UnityEngine;

public class TriggerMoveBall_Bomb : MonoBehaviour
{
    private Rigidbody2D rb = null;
    private Vector2 tempVelocity;
    public bool isDerecha, isArriba, isVertical;

    // Start is called before the first frame update
    void Start()
    {        
        GetComponent<SpriteRenderer>().color = Color.white;
        CircleCollider2D ccr = GetComponent<CircleCollider2D>();
        ccr.radius = 0.6f;
        transform.localScale = new Vector3(1f, 1f, 1f);
        rb = GetComponent<Rigidbody2D>();

        IniciarVelocidadBall();
    }

    private float maxSpeed = 6.5f;
    private void OnEnable()
    {
        // Removed again in OnDisable, so the handler is only registered while the bomb is enabled.
        EventManagerLevels.onDetenerMapa += Detener;

    }
    private void OnDisable()
    {
        EventManagerLevels.onDetenerMapa -= Detener;

    }
    

    public void IniciarVelocidadBall()
    { 
        if (isVertical)
            rb.AddForce(new Vector2(0f, maxSpeed), ForceMode2D.Impulse);
        else
        {
            // A diagonal launch splits maxSpeed into equal halves: 6.5 gives an impulse of (±3.25,
            // ±3.25), with signs from isDerecha and isArriba. The first bounce then sets the speed
            // to 6.5.
            float auxX = maxSpeed / 2f;
            float auxY = maxSpeed / 2f;
            if (!isDerecha)
                auxX = -auxX;

            if (!isArriba)
                auxY = -auxY;

            rb.AddForce(new Vector2(auxX, auxY), ForceMode2D.Impulse);

        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {        
       
        if (col.gameObject.tag == "ball")
        {
            GameControl.gameState = -1;

        }else
        {
        tempVelocity = rb.velocity;
        if (col.contacts.Length > 0)
        {

            tempVelocity = Vector2.Reflect(col.relativeVelocity * -1.01f, col.contacts[0].normal);


            rb.velocity = tempVelocity;

        }

        //revision de veloc
        if (rb.velocity.magnitude <= maxSpeed || rb.velocity.magnitude > maxSpeed)
        {

            // Always rescaled to exactly 6.5 after a bounce.
            rb.velocity = (maxSpeed) * rb.velocity.normalized;
        }
        MusicManager.instance.Sonido_BallBoom();
        }
        
    }
    private void Detener()
    {
        Destroy(gameObject);
    }

}
