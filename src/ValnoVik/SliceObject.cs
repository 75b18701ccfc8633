/*
 * Moves one pooled object of the slicing game with its own simple physics. Init caches components
 * and deactivates it. SpawnObject reactivates it with upward and sideways velocity, a skin, a
 * random scale and a spin. Update then applies gravity, moves and rotates it, and deactivates it
 * below a height limit. Slice stops sideways motion, caps upward speed, disables the collider so
 * it cannot be hit twice, and plays effects; a pot hit also marks it sliced, which raises that
 * limit.
 */
using OBTAVEL;
using OBTAVEL.Audio;
using ValnoVik.Common;
using Spine.Unity;
using UnityEngine;
using Random = UnityEngine.Random;

namespace ValnoVik {
    [RequireComponent(typeof(SkeletonAnimation))]
    [RequireComponent(typeof(BoxCollider2D))]
    internal sealed class SliceObject : MonoBehaviour {
        private const float DEFAULT_Y_POSITION = 1f;
        private const float MINIMUM_Y_POSITION = -6f;

        [SerializeField] private float m_Gravity = 2f;
        
        private bool  m_IsActive;
        private float m_VerticalVelocity;
        private float m_Speed;
        private float m_RotationSpeed;
        /// <summary>
        /// Used as the spawn z and, in Update, as a z velocity per second.
        /// </summary>
        private float m_SortingOrder;
        private bool  m_Sliced;
        public bool sliced => m_Sliced;

        private BoxCollider2D    m_Collider;
        private SkeletonAnimation m_Animation;
        private MeshRenderer    m_MeshRenderer;
        private ParticleSystem  m_Particle;
        
        public void Init() {
            m_Animation      = GetComponent<SkeletonAnimation>();
            m_Collider       = GetComponent<BoxCollider2D>();
            m_MeshRenderer   = GetComponent<MeshRenderer>();
            // The first child must hold the particle system used by Slice and Disable.
            m_Particle       = transform.GetChild(0).GetComponent<ParticleSystem>();
            
            gameObject.SetActive(false);
        }

        public void SpawnObject(float verticalVelocity, float speed, float spawnPositionX, string skin,  float sortingOrder = 0f) {
            gameObject.SetActive(true);
            m_Collider.enabled = true;
            m_IsActive         = true;
            m_Sliced           = false;
            m_Speed            = speed;
            m_VerticalVelocity = verticalVelocity;
            m_SortingOrder     = sortingOrder;
            
            // Integer Random.Range, so the spin is a whole number of degrees per second from -180
            // to 179.
            m_RotationSpeed    = Random.Range(-180, 180);
            transform.localScale = Vector3.one * Random.Range(0.8f, 1.4f);
            // Reset on spawn because a pot hit sets the sorting order to 1.
            m_MeshRenderer.sortingOrder = 0;
            m_Animation.skeleton.SetSkin(skin);
            
            PlayAnimation("Idle");

            transform.position = new Vector3(spawnPositionX, DEFAULT_Y_POSITION , m_SortingOrder);
        }
        
        private void Update() {
            if ( m_IsActive == false ) return;
            
            // Falling objects get double gravity: with m_Gravity 2, velocity drops by 2 per second
            // while rising and by 4 per second while falling.
            if ( m_VerticalVelocity < 0f ) {
                m_VerticalVelocity -= m_Gravity * 2f * Time.deltaTime;
            }
            else {
                m_VerticalVelocity -= m_Gravity * Time.deltaTime;
            }

            transform.position += new Vector3(m_Speed, m_VerticalVelocity, m_SortingOrder) * Time.deltaTime;
            transform.Rotate(new Vector3(0, 0, m_RotationSpeed) * Time.deltaTime);

            if ( m_Sliced ) {
                if ( transform.position.y <= -3 ) {
                    Disable();
                }
            }
            else {
                if ( transform.position.y <= MINIMUM_Y_POSITION ) {
                    Disable();
                }
            }
        }

        private void PlayAnimation(string name) {
            if ( m_Animation != null ) {
                m_Animation.state.SetAnimation(0, name, false);
            }
        }

        /// <summary>
        /// Capping upward velocity at 0.5 makes the object barely rise before it falls. Only a pot
        /// hit marks it sliced and sorts it above unsliced objects.
        /// </summary>
        public void Slice(bool hitedPot = false) {
            if ( m_VerticalVelocity > 0.5f ) {
                m_VerticalVelocity = 0.5f;
            }
            
            m_Speed            = 0f;
            m_Collider.enabled = false;

            m_Particle.Play();
            PlayAnimation("Idle3");   

            AudioController.PlaySound("Led " + Random.Range(1, 7), StreamGroup.FX, 1f, false);

            if ( hitedPot ) {
                m_Sliced = true;
                m_MeshRenderer.sortingOrder = 1;
            }
        }

        /// <summary>
        /// Sets the same velocity and speed as Slice, but the collider stays on and the object is
        /// not marked sliced.
        /// </summary>
        public void Fall() {
            m_VerticalVelocity = 0.5f;
            m_Speed = 0f;
        }

        /// <summary>
        /// Deactivating the GameObject makes it available to SliceManager's pool again.
        /// </summary>
        private void Disable() {
            m_IsActive = false;            
            gameObject.SetActive(false);
            m_Particle.Stop();
        }
    }
}
