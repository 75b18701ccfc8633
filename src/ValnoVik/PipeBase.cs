using System.Collections.Generic;
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;

namespace ValnoVik {
    /// <summary>
    /// A grid cell that shows one pipe piece. It keeps the piece's rotation index and a visual
    /// quarter-turn count, links to neighbouring cells in both directions, and a finished flag that
    /// Activate sets before it calls the owning grid's Check.
    /// </summary>
    [RequireComponent(typeof(Image))]
    [DisallowMultipleComponent]
    internal sealed class PipeBase : MonoBehaviour {
        public enum PlaceType { None, Base, Root }

        private CellSlot m_Slot;

        private Image m_Image;
        private Image m_Outline;

        /// <summary>
        /// Number of non-null entries in m_Neighbors, recounted only by InitNeighborsCount;
        /// clearing a neighbour does not update it.
        /// </summary>
        private int m_NeighborsCount;
        /// <summary>
        /// Index into m_CurrentPipe.pipeDirections, kept in 0..m_MaxRotationPosition-1 by the
        /// rotationPosition setter.
        /// </summary>
        private int m_RotationPosition;
        private int m_MaxRotationPosition;
        /// <summary>
        /// Visual quarter-turn step that InitRotation turns into a Z angle, so it can differ from
        /// the rotation index.
        /// </summary>
        private int m_DisplayedPosition;

        private bool m_IsFinished = false;

        private PlaceType m_PlaceType = PlaceType.None;
        private Pipe m_CurrentPipe = null;

        private PipeGrid m_Grid = null;
        private Dictionary<Direction, PipeBase> m_Neighbors = new Dictionary<Direction, PipeBase>();


        public CellSlot slot { get { return m_Slot; } }
        public Image image { get { return m_Image; } }
        public Image outline { get { return m_Outline; } }
        public int neighborsCount { get { return m_NeighborsCount; } }
        public int rotationPosition {
            get { return m_RotationPosition; }
            // Values wrap at both ends: with 2 directions, setting 2 gives 0 and setting -1 gives
            // 1. Each assignment advances displayedPosition by one step, whatever value is
            // assigned.
            set {
                if (value < 0) {
                    m_RotationPosition = m_MaxRotationPosition - 1;
                } else if (value >= m_MaxRotationPosition) {
                    m_RotationPosition = 0;
                } else {
                    m_RotationPosition = value;
                }
                ++displayedPosition;
            }
        }
        public int displayedPosition {
            get { return m_DisplayedPosition; }
            private set {
                if (value < 0) {
                    m_DisplayedPosition = 4;
                } else if (value >= 4) {
                    m_DisplayedPosition = 0;
                } else {
                    m_DisplayedPosition = value;
                }
            }
        }
        public bool isFinished { get { return m_IsFinished; } }
        /// <summary>
        /// Needs SetPipe to have run first, because m_CurrentPipe starts null.
        /// </summary>
        public Direction direction { get { return m_CurrentPipe.pipeDirections[m_RotationPosition]; } }
        public PlaceType placeType { get { return m_PlaceType; } }
        public Dictionary<Direction, PipeBase> neighbors { get { return m_Neighbors; } }
        public Pipe currentPipe { get { return m_CurrentPipe; } }


        void Awake() {
            m_Image = GetComponent<Image>();
            // Expects the outline Image on the first child transform.
            m_Outline = transform.GetChild(0).GetComponent<Image>();
        }


        void OnEnable() {

        }

        public void Init(PipeGrid grid, CellSlot slot, PlaceType type) {
            m_Grid = grid;
            m_Slot = slot;
            m_PlaceType = type;
        }

        public void InitNeighborsCount() {
            m_NeighborsCount = 0;
            foreach (var keyValuePair in neighbors) {
                if (keyValuePair.Value != null) {
                    ++m_NeighborsCount;
                }
            }
        }

        public void InitRotation() {
            // Each step is 90 degrees about Z, so step 3 gives 270.
            transform.eulerAngles = new Vector3(0f, 0f, displayedPosition * 90f);
        }

        /// <summary>
        /// The link is cleared on both sides. The neighbour receives the opposite side with
        /// unlinkNeighbor false, which stops it calling back. The indexer throws if direction is
        /// not a key.
        /// </summary>
        public void RemoveNeighbor(Direction direction, bool unlinkNeighbor = true) {
            if (m_Neighbors[direction] != null) {
                if (unlinkNeighbor == true) {
                    // Stays None for any value other than the four sides.
                    var newDirection = Direction.None;
                    switch (direction) {
                        case Direction.Top: {
                            newDirection = Direction.Bottom;
                            break;
                        }
                        case Direction.Left: {
                            newDirection = Direction.Right;
                            break;
                        }
                        case Direction.Bottom: {
                            newDirection = Direction.Top;
                            break;
                        }
                        case Direction.Right: {
                            newDirection = Direction.Left;
                            break;
                        }
                    }
                    m_Neighbors[direction].RemoveNeighbor(newDirection, false);
                }
                m_Neighbors[direction] = null;
            }
        }

        public void RemoveNeighbor(PipeBase pipeBase, bool unlinkNeighbor = true) {
            // The keys are copied first so that entries can be assigned while the loop runs.
            // Matching is by reference, and only the first match is cleared.
            var keys = new List<Direction>(neighbors.Keys);
            for (int i = 0; i < keys.Count; ++i) {
                var pipe = neighbors[keys[i]];
                if (pipe != null && pipe == pipeBase) {
                    if (unlinkNeighbor == true) {
                        neighbors[keys[i]].RemoveNeighbor(this, false);
                    }
                    neighbors[keys[i]] = null;
                    return;
                }
            }
        }

        public void SetPipe(Pipe pipe) {
            m_Image.sprite = pipe.sprite;
            m_Outline.sprite = pipe.spriteOutline;
            m_CurrentPipe = pipe;
            // One rotation index for each direction entry, so a piece with one entry cannot turn.
            m_MaxRotationPosition = pipe.pipeDirections.Length;

            InitRotation();
        }

        /// <summary>
        /// Resets to 0, then picks an index other than ignoredValue. It reaches that index through
        /// the setter, so the visual steps follow. For example, with 4 directions and a pick of 3,
        /// both positions end at 3 and the angle is 270.
        /// </summary>
        public void SetRandomRotationPosition(int ignoredValue) {
            m_RotationPosition = 0;
            m_DisplayedPosition = 0;

            // With fewer than two positions no other value exists, so the piece stays at 0 and the
            // loop cannot spin.
            if (m_MaxRotationPosition > 1) {
                int randomPosition;
                do {
                    randomPosition = Random.Range(0, m_MaxRotationPosition);
                } while (randomPosition == ignoredValue);

                for (int i = 0; i < randomPosition; ++i) {
                    rotationPosition++;
                }
            }

            InitRotation();
        }

        public void SetNeighbors(Dictionary<Direction, PipeBase> neighbors) {
            // The caller's dictionary is stored by reference, so changes from either side are seen
            // by both.
            m_Neighbors = neighbors;
        }

        public Direction GetDirection(int rotationValue) {
            // rotationValue must be a valid index into pipeDirections.
            return m_CurrentPipe.pipeDirections[rotationValue];
        }

        public void Activate() {
            m_Outline.gameObject.SetActive(false);
            m_Image.color = Color.white;

            // The flag is set before Check, so any read of isFinished during Check already returns
            // true.
            m_IsFinished = true;

            m_Grid.Check();

            AudioController.PlaySound("trubi", StreamGroup.FX, 1f, false);
        }
    }
}
