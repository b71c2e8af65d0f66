/*
 * Handles trigger contacts for a target that only a "ball_roja" clears: that ball and this object
 * are destroyed, EventManagerLevels.ActivarTrigger is called, and a burst tinted with matAgua
 * plays; "BoomBall" or "ball" instead sets GameControl.gameState to -1 and plays the untinted
 * burst.
 */
using UnityEngine;

public class HoyoScript_BallRoja : MonoBehaviour {

    private SpriteRenderer spriteRenderer;

    public ParticleSystem die;
    ParticleSystem particle;

    public Material matAgua;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "ball_roja")
        {
            ExplotarParticles(true);
            
            Destroy(col.gameObject);

            EventManagerLevels.ActivarTrigger();

            // Any burst is spawned as its own object before this Destroy, so it outlives the
            // target.
            Destroy(gameObject);
            
        }
        else if (col.gameObject.tag == "BoomBall" || col.gameObject.tag == "ball")
        {
            GameControl.gameState = -1;

            ExplotarParticles(false);
        }
    }

    private void ExplotarParticles(bool agua)
    {
        if (die)
        {
            spriteRenderer.enabled = false;

            particle = Instantiate(die, this.transform.position, Quaternion.identity);

            if (agua)
            {
                particle.GetComponent<ParticleSystemRenderer>().material = matAgua;
            }

            particle.Play();

            Destroy(particle.gameObject, particle.main.duration);
        }
    }
}
