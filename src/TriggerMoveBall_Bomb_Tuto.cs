/*
 * Behaves like the regular bomb ball but at speed 4.5 and without a launch at Start; the launch
 * waits for the onInitMove event. onDetenerMapa destroys it, and a hit on an object tagged ball
 * sets gameState to -1.
 */
using UnityEngine;

public class TriggerMoveBall_Bomb_Tuto : MonoBehaviour
{
    private Rigidbody2D rb = null;
    private Vector2 tempVelocity;  
    public bool isDerecha, isArriba, isVertical;
    private float maxSpeed = 4.5f;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
        CircleCollider2D ccr = GetComponent<CircleCollider2D>();
        ccr.radius = 0.6f;
        transform.localScale = new Vector3(1f, 1f, 1f);
        rb = GetComponent<Rigidbody2D>();
    }
    private void OnEnable()
    {
        EventManagerLevels.onDetenerMapa += Detener;
        // Both handlers are removed in OnDisable. If onInitMove fires more than once while the
        // bomb is enabled, each call adds another impulse.
        EventManagerLevels.onInitMove += IniciarVelocidadBall;

    }
    private void OnDisable()
    {
        EventManagerLevels.onDetenerMapa -= Detener;
        EventManagerLevels.onInitMove -= IniciarVelocidadBall;

    }

    public void IniciarVelocidadBall()
    {        

        if (isVertical)
            rb.AddForce(new Vector2(0f, maxSpeed), ForceMode2D.Impulse);
        else
        {
            // The diagonal impulse here is (±2.25, ±2.25).
            float auxX = maxSpeed / 2f;
            float auxY = maxSpeed / 2f;
            if (!isDerecha)
                auxX = -auxX;

            if (!isArriba )
                auxY = -auxY;

            rb.AddForce(new Vector2(auxX, auxY), ForceMode2D.Impulse);

        }
    }
    void OnCollisionEnter2D(Collision2D col)
    {        
        if (col.gameObject.tag == "ball")
        {
            GameControl.gameState = -1;        

        }
        else
        {
            tempVelocity = rb.velocity;
            if (col.contacts.Length > 0)
            {

                // Negated relative velocity scaled by 1.01 and mirrored about the first contact
                // normal.
                tempVelocity = Vector2.Reflect(col.relativeVelocity * -1.01f, col.contacts[0].normal);

                rb.velocity = tempVelocity;

            }

            //revision de veloc
            if (rb.velocity.magnitude <= maxSpeed || rb.velocity.magnitude > maxSpeed)
            {

                // Speed is always reset to exactly 4.5.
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
