/*
 * Reacts to 2D trigger contacts by tag, writing the shared static GameControl.gameState: 1 for
 * "ball", -1 for "BoomBall" or "ball_roja".
 */
using UnityEngine;

public class HoyoScript : MonoBehaviour {
    private SpriteRenderer spriteRenderer;
    public SpriteRenderer spriteMosquito;

    public ParticleSystem die;
    ParticleSystem particle;

    void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
    
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "ball")
        {

            GameControl.gameState = 1;
        }
        else if (col.gameObject.tag == "BoomBall" || col.gameObject.tag == "ball_roja")
        {

            GameControl.gameState = -1;

            // Without a die prefab, the loss still sets the state, but nothing is hidden or
            // spawned.
            if(die)
            {
                spriteRenderer.enabled = false;

                spriteMosquito.enabled = false;

                particle = Instantiate(die, this.transform.position, Quaternion.identity);

                particle.Play();

                // The spawned effect is removed after one cycle of its main duration.
                Destroy(particle.gameObject, particle.main.duration);
            }
        }
    }
}
