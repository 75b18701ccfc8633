/*
 * Runs a slicing minigame. While active, each frame moves the slice trail to the pointer, enables
 * it only when the pointer moved fast enough since the previous frame, and spawns bursts from a
 * fixed pool of SliceObjects on a cooldown. Init must run first: it prepares the pool, resets the
 * timer and counter, and passes itself to the trail. AdjustSliceCount counts slices, fades in one
 * picture every second slice, and at REQUIRED_SLICE_COUNT stops play and schedules the win.
 */
using System;
using OBTAVEL;
using UnityEngine;
using DG.Tweening;
using OBTAVEL.Audio;
using ValnoVik.Common;
using Random = UnityEngine.Random;

namespace ValnoVik {
    internal sealed class SliceManager : MonoBehaviour {
        /// <summary>
        /// Squared screen-pixel distance, so 75 means a move of more than about 8.7 pixels since
        /// the previous frame.
        /// </summary>
        private const int   MIN_SLICE_DISTANCE     = 75;
        private const float RANDOM_X_RANGE         = 4f;
        /// <summary>
        /// Pictures are revealed at counts 0, 2 … 34, which is indices 0 to 17, so m_SlicedObjecs
        /// needs at least 18 entries.
        /// </summary>
        private const int   REQUIRED_SLICE_COUNT   = 36;

        private bool m_IsActive;
        [SerializeField] private Transform m_LeftBorder;
        [SerializeField] private Transform m_RightBorder;
        [SerializeField] private SliceTrigger m_SliceTrail;
        [Header("Spawner")]
        [SerializeField] private float m_SpawnCooldown;
        [SerializeField] private int m_SpawnBoost = 3;
        /// <summary>
        /// Far in the past, so the first SpawnerUpdate spawns at once for any ordinary cooldown.
        /// </summary>
        private float m_SpawnTime = -999;

        [Header("Objects")]
        [SerializeField] private SpriteRenderer[] m_SlicedObjecs;
        [Header("Slice Objects")]
        [SerializeField] private SliceObject[] m_SliceObjects;
        private int m_SlicedObjectsCount;

        private Vector3 m_LastMousePosition;

        [SerializeField] private string[] m_AllowedSkins;

        [SerializeField] private ResultPanelController resultPanel;

        public void Init() {
            for ( int i = 0; i < m_SliceObjects.Length; i++ ) {
                m_SliceObjects[i].Init();
            }

            m_IsActive    = true;
            m_SpawnTime   = -999;
            m_SlicedObjectsCount = 0;
            m_SliceTrail.Init(this);
        }

        public void HideSlices() {
            for ( int i = 0; i < m_SlicedObjecs.Length; i++ ) {
                m_SlicedObjecs[i].color = new Color(255, 255, 255, 0);
            }
        }

        public void Stop() {
            m_IsActive = false;
            for ( int i = 0; i < m_SliceObjects.Length; i++ ) {
                if ( m_SliceObjects[i].gameObject.activeSelf ) {
                    m_SliceObjects[i].Fall();
                }
            }
        }

        /// <summary>
        /// The index uses the count before the increment, and odd counts reveal nothing. The win
        /// fires only on the call that brings the count to exactly 36.
        /// </summary>
        public void AdjustSliceCount() {
            if ( m_SlicedObjectsCount % 2 == 0 && m_SlicedObjectsCount != REQUIRED_SLICE_COUNT ) {
                m_SlicedObjecs[m_SlicedObjectsCount / 2].DOColor(Color.white, 1f);
            }
            
            m_SlicedObjectsCount++;

            if ( m_SlicedObjectsCount == REQUIRED_SLICE_COUNT ) {
                Stop();
                Won();
            }
        }

        public void Won() {
            DOVirtual.DelayedCall(2f, () =>
            {
                AudioControllerBase.Release(true);
                resultPanel.ShowPanel(3);
            });
        }

        private void Update() {
            if ( m_IsActive == false ) return;

            if ( Input.GetMouseButton(0) ) {
                // Subtracting Vector3.back adds 1 to the world z returned by ScreenToWorldPoint.
                m_SliceTrail.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) - Vector3.back;

                if ( (Input.mousePosition - m_LastMousePosition).sqrMagnitude > MIN_SLICE_DISTANCE ) {
                    m_SliceTrail.isActive = true;
                }
                else {
                    m_SliceTrail.isActive = false;
                }
            }

            if ( Input.GetMouseButtonUp(0) ) {
                m_SliceTrail.isActive = false;
            }

            SpawnerUpdate();

            // Stored every frame, pressed or not, so the first frame of a press compares against
            // the previous frame's position.
            m_LastMousePosition = Input.mousePosition;
        }

        /// <summary>
        /// Strict comparisons: an x exactly on either border counts as outside.
        /// </summary>
        public bool IsUnderPot(float positionX) {
            return m_LeftBorder.position.x < positionX && m_RightBorder.position.x > positionX;
        }

        #region Spawner

        private void SpawnerUpdate() {
            if ( Time.time - m_SpawnCooldown >= m_SpawnTime ) {
                SpawnObject();
            }
        }

        private void SpawnObject() {
            // Random.Range(int,int) excludes its max, so a burst holds 1 to m_SpawnBoost objects,
            // which is one, two or three with the default of 3.
            int objectsToSpawn = Random.Range(1, m_SpawnBoost + 1);

            for ( int i = 0; i < objectsToSpawn; i++ ) {
                SliceObject sliceObject = GetSliceObject();
                // When the whole pool is in flight the rest of the burst is skipped, yet
                // m_SpawnTime still resets.
                if ( sliceObject != null ) {
                    int sign = 1.SetRandomSign();
                    // Speed and spawn x take opposite signs from the same random sign, and each
                    // object of a burst gets a slightly different z.
                    sliceObject.SpawnObject(
                        Random.Range(2.5f, 5.5f), 
                        sign * Random.Range(4f, 8f), 
                        -(sign * Random.Range(GetScreen.right, GetScreen.right + 2f)), 
                        m_AllowedSkins.GetRandomElement(), 
                        -0.0001f * i
                    );
                }
            }

            m_SpawnTime   = Time.time;
        }

        private SliceObject GetSliceObject() {
            for ( int i = 0; i < m_SliceObjects.Length; i++ ) {
                if ( m_SliceObjects[i].gameObject.activeSelf == false ) {
                    return m_SliceObjects[i];
                }
            }

            return null;
        }

        #endregion
    }
}
