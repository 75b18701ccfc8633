using UnityEngine;

namespace ValnoVik {
    /// <summary>
    /// The slice trail that SliceManager moves with the pointer. While it is active it slices each
    /// object it passes over, once (a sliced object's collider is off), and counts the slice with
    /// the manager; an object cut over the pot falls into it.
    /// </summary>
    internal sealed class SliceTrigger : MonoBehaviour {
        private const float SWEEP_STEP = 0.1f;

        private SliceManager m_Manager;
        private Vector3 m_LastPosition;
        private bool m_WasActive;

        public bool isActive { get; set; }

        public void Init(SliceManager manager) {
            m_Manager = manager;
            isActive  = false;
            m_WasActive = false;
        }

        private void LateUpdate() {
            if ( isActive ) {
                // The way moved since the last active frame is swept, so a fast swipe misses
                // nothing; a trail that just became active cuts only where it is.
                Vector3 from  = m_WasActive ? m_LastPosition : transform.position;
                Vector3 way   = transform.position - from;
                int     steps = Mathf.CeilToInt(Vector3.Distance(from, transform.position) / SWEEP_STEP);
                for ( int i = 0; i <= steps; i++ ) {
                    SliceAt(from + way * (steps == 0 ? 0f : (float) i / steps));
                }
            }

            m_WasActive    = isActive;
            m_LastPosition = transform.position;
        }

        private void SliceAt(Vector3 position) {
            Collider2D[] touched = Physics2D.OverlapPointAll(position);
            for ( int i = 0; i < touched.Length; i++ ) {
                SliceObject sliceObject = touched[i].GetComponent<SliceObject>();
                if ( sliceObject != null && sliceObject.sliced == false ) {
                    sliceObject.Slice(m_Manager.IsUnderPot(sliceObject.transform.position.x));
                    m_Manager.AdjustSliceCount();
                }
            }
        }
    }
}
