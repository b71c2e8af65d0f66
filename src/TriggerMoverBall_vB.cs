/*
 * Switches the referenced Rigidbody2D to Dynamic when an object tagged ball hits this one, so
 * physics moves it from then on; every collision plays a sound.
 */
using UnityEngine;

public class TriggerMoverBall_vB : MonoBehaviour
{
    public Rigidbody2D rb;

   
    private void OnCollisionEnter2D(Collision2D col)
    {

        if (col.transform.tag == "ball")
        {
            rb.bodyType = RigidbodyType2D.Dynamic;

        }

        MusicManager.instance.Sonido_BallRoja();


    }
}
