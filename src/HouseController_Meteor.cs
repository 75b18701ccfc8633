/*
 * Sets a house on fire after either two collisions with "Meteor"-tagged bodies or 25 calls to
 * CheckParticleCollision, whichever comes first. Both paths raise Fiery and set fiery, so later
 * hits are ignored. PlayFire then shows the character, plays the fire particles and starts
 * TimerToBroke. Three seconds later the house switches to its broken sprite. Three seconds after
 * that it explodes, plays a sound, turns off its collider, stops the fire and shows the burned-out
 * sprite.
 */
using System.Collections;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class HouseController_Meteor : MonoBehaviour
{
    public static event Callback Fiery;

    public ParticleSystem fire;
    public GameObject pers;
    public Sprite broken_house;
    public Sprite burned_out_house;
    public GameObject explosionPref;

    Collider2D collider;
    SpriteRenderer spriteRenderer;

    int hitCount;
    int meteorHitCount;
    bool fiery;

    /// <summary>
    /// This single wait object is reused for both 3-second pauses.
    /// </summary>
    WaitForSeconds waiter1 = new WaitForSeconds(3);

    int hitCountBeforeFire = 25;
    int meteorHitCountBeforeFire = 2;

    void Awake()
    {
        collider = GetComponent<Collider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    IEnumerator TimerToBroke()
    {
        yield return waiter1;
        spriteRenderer.sprite = broken_house;
        yield return waiter1;
        GameObject explosion = Instantiate(explosionPref);
        explosion.transform.position = this.transform.position;
        ParticleSystem particle = explosion.GetComponent<ParticleSystem>();
        Renderer renderer = particle.GetComponent<Renderer>();
        // The explosion root and each of its direct children are drawn one sorting order above the
        // house. This requires every child to have a ParticleSystem.
        renderer.sortingOrder = spriteRenderer.sortingOrder + 1;
        for (int i = 0; i < explosion.transform.childCount; i++)
        {
            particle = explosion.transform.GetChild(i).GetComponent<ParticleSystem>();
            renderer = particle.GetComponent<Renderer>();
            renderer.sortingOrder = spriteRenderer.sortingOrder + 1;
        }

        AudioController.Play("ydar").SetGroup(StreamGroup.FX).Start();


        collider.enabled = false;
        fire.Stop();
        spriteRenderer.sprite = burned_out_house;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Meteor") && !fiery)
        {
            meteorHitCount++;
            if (meteorHitCount >= meteorHitCountBeforeFire)
            {
                if (Fiery != null)
                {
                    Fiery();
                }
                fiery = true;
                PlayFire();
            }
        }
    }

    /// <summary>
    /// Each call counts one particle hit. The 25th call while the house is not burning sets it on
    /// fire.
    /// </summary>
    public void CheckParticleCollision()
    {
        if (!fiery)
        {
            hitCount++;
            if (hitCount >= hitCountBeforeFire)
            {
                if (Fiery != null)
                {
                    Fiery();
                }
                fiery = true;
                PlayFire();
            }
        }
    }

    void PlayFire()
    {
        pers.SetActive(true);
        fire.Play();
        StartCoroutine("TimerToBroke");
    }
}
