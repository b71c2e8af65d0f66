/*
 * Moves a ball with the same bounce rule at speed 6.5. It takes an optional downward impulse at
 * Start and reflects off the first contact normal on each collision. Each collision also resets
 * the speed and plays a sound.
 */
using UnityEngine;

public class Trigger_MoverBall_vA : MonoBehaviour
{
    private Rigidbody2D rb = null;

    private Vector2 tempVelocity;
    public bool velInit;

    private float maxSpeed = 6.5f;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        if (velInit)
            IniciarVelocidadBall();
    }
    public void IniciarVelocidadBall()
    {
        rb.AddForce(new Vector2(0, -maxSpeed), ForceMode2D.Impulse);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        tempVelocity = rb.velocity;

        if (col.contacts.Length > 0)
        {

            // The 1.01 factor is cancelled by the rescale below, which always sets the speed to
            // 6.5.
            tempVelocity = Vector2.Reflect(col.relativeVelocity * -1.01f, col.contacts[0].normal);


            rb.velocity = tempVelocity;

        }

        //revision de veloc
        if (rb.velocity.magnitude <= maxSpeed || rb.velocity.magnitude > maxSpeed)
        {

            rb.velocity = (maxSpeed) * rb.velocity.normalized;
        }
        MusicManager.instance.Sonido_BallRoja();


    }
}
