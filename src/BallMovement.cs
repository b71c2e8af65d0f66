/*
 * Drives the main ball: it gives the ball a downward impulse and reflects it off surfaces at a
 * fixed speed. The ball's end goes either to an explosion or to the win animation on the
 * AnimBallMain component added in Awake. Contact with objects tagged pinxos or BoomBall sets
 * GameControl.gameState to -1 instead of bouncing, and destroying the ball signals the level end.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallMovement : MonoBehaviour
{
    private Rigidbody2D rb = null;
        
    private Vector2 tempVelocity;
    public bool velInit;
    public AnimBallMain scriptAnimBall;
    public ParticleSystem die;

    private SpriteRenderer spriteRenderer;
    private ParticleSystem particle;


    private float maxSpeed = 5f;

    private void Awake()
    {
        // Added in Awake so it exists before any collision or ActivarFinBallConExplosion call
        // reaches it.
        scriptAnimBall = gameObject.AddComponent(typeof(AnimBallMain)) as AnimBallMain;
    }

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (velInit)
            IniciarVelocidadBall();
        CircleCollider2D ccr = GetComponent<CircleCollider2D>();
        // Collider and scale are forced here, overriding whatever the prefab set.
        ccr.radius = 0.55f;
        ccr.offset = new Vector2(0f, -0.1f);
        transform.localScale = new Vector3(1f, 1f, 1f);
    }
    private void OnDestroy()
    {
            // Runs on both end paths: after the explosion particle's duration, or when
            // AnimBallMain destroys the ball after the win frames.
            EventManagerLevels.FinalizarGame();

    }
    public void ActivarFinBallConExplosion(bool isExplosion)
    {
        if (isExplosion)
        {
            MusicManager.instance.Sonido_Muerte();
            spriteRenderer.enabled = false ;
            particle= Instantiate(die, transform.position,Quaternion.identity);
                particle.Play();
            // Ball and particle are destroyed together after one particle cycle, with the ball's
            // renderer hidden meanwhile.
            Destroy(particle.gameObject, particle.main.duration);
            Destroy(gameObject, particle.main.duration);
        }
        else
        {
            // Turning off simulation freezes the ball in place while the win animation runs.
            rb.simulated = false;
            scriptAnimBall.AnimacionGanador();
        }


    }
    public void IniciarVelocidadBall()
    {
        rb.AddForce(new Vector2(0, -maxSpeed), ForceMode2D.Impulse);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        
        scriptAnimBall.AnimarColision();
         tempVelocity = rb.velocity;
        if (col.gameObject.tag == "pinxos"|| col.gameObject.tag== "BoomBall")
        {
            GameControl.gameState = -1;
        }
        else
        {
            if (col.contacts.Length > 0)
            {

                // Bounce: the relative velocity, negated and scaled by 1.01, is mirrored about the
                // first contact's normal.
                tempVelocity = Vector2.Reflect(col.relativeVelocity * -1.01f, col.contacts[0].normal);


                rb.velocity = tempVelocity;

            }

            //revision de veloc
            if (rb.velocity.magnitude <= maxSpeed || rb.velocity.magnitude > maxSpeed)
            {

                // The condition holds for every magnitude, so the velocity is always rescaled to
                // exactly maxSpeed (5); a zero velocity stays zero.
                rb.velocity = (maxSpeed) * rb.velocity.normalized;
            }
            MusicManager.instance.Sonido_EffectRebote();

        }

    }


}
