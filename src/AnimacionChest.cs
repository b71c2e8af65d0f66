/*
 * Animates a UI chest by stepping the image through every sprite frame with a sound and particle
 * bursts, then calls the reward handler and resets the image to its first frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class AnimacionChest : MonoBehaviour
{
    public Sprite[] chestSprite;
    public UIParticleSystem scriptParticle;
    public Image img;
    float timerAnim = 0.25f;
    private void OnDisable()
    {
        StopCoroutine(animFinBueno());
    }
    public void AnimarChest()
    {
        StartCoroutine(animFinBueno());
    }

    IEnumerator animFinBueno()
    {
        MusicManager.instance.Sonido_Chest();
        for (int i = 0; i < chestSprite.Length; i++)
        {
            img.sprite = chestSprite[i];
            scriptParticle.Play();
            // Each frame shows for 0.25 seconds, so four frames take one second.
            yield return new WaitForSeconds(timerAnim);
        }
        yield return new WaitForSeconds(0.5f);
        GetComponent<MenuScript>().ButtonRecompensa();
        img.sprite = chestSprite[0];
    }

}
