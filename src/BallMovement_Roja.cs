/*
 * Moves a secondary ball with the main ball's bounce rule: an optional downward impulse of 5 at
 * Start, reflection about the first contact normal and speed reset to 5 on each collision. Each
 * collision also plays this ball's sound, and it has no hazard tags or end-of-game handling.
 */
using UnityEngine;


public class BallMovement_Roja : MonoBehaviour
{
    private Rigidbody2D rb=null;        
    private Vector2 tempVelocity;
    public bool velInit;
  

    private float maxSpeed = 5f;

    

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

                tempVelocity = Vector2.Reflect(col.relativeVelocity * -1.01f, col.contacts[0].normal);


                rb.velocity = tempVelocity;

            }

            //revision de veloc
            if (rb.velocity.magnitude <= maxSpeed || rb.velocity.magnitude > maxSpeed)
            {

                // Always rescaled, so the speed stays at 5 whatever the impact.
                rb.velocity = (maxSpeed) * rb.velocity.normalized;
            }
           MusicManager.instance.Sonido_BallRoja();
        

    }
}
