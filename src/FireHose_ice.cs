/*
 * Turns a hose's water particles and 2D collider on while the mouse or touch is held, and moves
 * the hose to the pointer while keeping its own z; release turns both off again.
 */
using UnityEngine;
using OBTAVEL.Audio;

public class FireHose_ice : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem m_WaterParticle;

    private bool m_Active;
    public Collider2D m_Collider;

    OBTAVEL.Audio.PlayingSound m_HoseSource;
    string m_SoundName = "voda ogon";

    private void OnDisable()
    {
        StopHose();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            StopHose();
            m_Active = true;
            m_WaterParticle.Play();
            // The collider is enabled only while spraying, so the hose touches other colliders
            // only then.
            m_Collider.enabled = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            m_Active = false;
            m_WaterParticle.Stop();
            m_Collider.enabled = false;
            StopHose();
        }

        if (m_Active)
        {
            Vector3 newPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector3(newPosition.x, newPosition.y, transform.position.z);
        }
    }

    private void StopHose()
    {
        if (m_HoseSource != null)
        {
            m_HoseSource.Stop();
        }
    }
}
