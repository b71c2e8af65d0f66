/*
 * Drives a ball's 2D rigidbody: it subscribes to the level's init-move event to push the ball
 * downward when velInit is set, and on each collision bounces it off the first contact normal,
 * rescales its speed to maxSpeed and plays its hit sound.
 */
using UnityEngine;

public class BallMovement_Roja_Tuto : MonoBehaviour
{
    Rigidbody2D rb;
    Vector2 tempVelocity;
    public bool velInit;
    private float maxSpeed = 5f;
    private void OnEnable()
    {
        EventManagerLevels.onInitMove += IniciarVelocidadBall;
    }
    private void OnDisable()
    {
        EventManagerLevels.onInitMove -= IniciarVelocidadBall;
    }
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }
    public void IniciarVelocidadBall()
    {
        if (velInit == true)
        {
            // Adds an impulse of 5 straight down; rb comes from Start.
            rb.AddForce(new Vector2(0f, -1 * maxSpeed), ForceMode2D.Impulse);
        }
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        tempVelocity = rb.velocity;

        if (col.contacts.Length > 0)
        {
            // Negating relativeVelocity gives the ball's incoming velocity, which is mirrored
            // about the contact normal.
            tempVelocity = Vector2.Reflect(col.relativeVelocity * -1.01f, col.contacts[0].normal);
            rb.velocity = tempVelocity;
        }

        if (rb.velocity.magnitude > maxSpeed || rb.velocity.magnitude <= maxSpeed)
        {
            // Keeps the direction at length 5, so (6,8) becomes (3,4).
            rb.velocity = maxSpeed * rb.velocity.normalized;
        }

        MusicManager.instance.Sonido_BallRoja();
    }
}
