/*
 * Generates a random mirror puzzle on a UI grid and keeps its solution. Build picks a start cell
 * in the top row, GetMirrorElements lays a right-angled light path through an int matrix,
 * InstantiateElements spawns one mirror prefab per path corner and registers it in MirrorLink, and
 * InitLightPath sets up the mirrors. Each path element keeps the rotation index that passes light
 * along the path, which Solve applies. Awake must run before Build, and Check calls Won on a
 * matching direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Plugins.Core;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using UnityEngine.UI.Extensions;
using ValnoVik.Common;
using Random = UnityEngine.Random;

namespace ValnoVik {
    internal sealed class ReflectionGrid : MonoBehaviour {
        [SerializeField] private ResultPanelController resultPanel;
        [SerializeField] private GameObject m_MirrorBasePrefab;
        [SerializeField] private Transform m_Container;
        [SerializeField] private Settings m_Settings;

        [SerializeField] private RectTransform m_WireImage;
        [SerializeField] private SkeletonAnimation m_BattaryAnimaiton;

        [SerializeField] private Mirror[] m_MirrorDatabase;
        /// <summary>
        /// Filled once by InitMirrors; Dictionary.Add throws if two database entries share a
        /// mirrorType, and InstantiateElements throws unless Default, Start and End entries exist.
        /// </summary>
        private Dictionary<Mirror.Type, Mirror> m_MirrorDatabaseLink = new Dictionary<Mirror.Type, Mirror>();

        /// <summary>
        /// Per-cell generation state indexed [x, y]: -1 free, 0 crossed by a segment, 1 holds a
        /// path corner. InitMatrix recreates it on every generation attempt.
        /// </summary>
        private int[,] m_Matrix;
        private CellSlot[,] m_Mirrors;
        private MirrorElement[] m_MirrorElements;

        /// <summary>
        /// List index is the mirror rotation position and each entry is the pair of sides that
        /// rotation joins; see InitDirections.
        /// </summary>
        private List<Direction> m_Directions = new List<Direction>();
        private MirrorLink m_MirrorsLink = new MirrorLink();

        public Settings settings => m_Settings;
        public List<Direction> directions => m_Directions;
        public MirrorLink mirrorsLink      => m_MirrorsLink;
        public bool        isActive { get => m_IsActive; set => m_IsActive = value; }

        private bool m_IsActive;

        //Visual
        [SerializeField] private UILineRenderer m_LineRenderer;
        [SerializeField] private RectTransform  m_Canvas;
        public RectTransform                    canvas => m_Canvas;

        private RectTransform m_RectTransform;
        private Vector2       m_CellSize;
        private Vector2       m_DefaltCellPosition;

        private CellSlot m_StartPoint;
        private CellSlot m_EndPoint;

        private void Awake() {
            InitValues();
            InitDirections();
            InitMirrors();
        }

        private void Update() { }

        private List<Vector2> m_LightLine = new List<Vector2>();

        public void AddLine(Vector2 position) {
            m_LightLine.Add(position);
            BuildLine();
        }

        public void AddLines(Vector2[] positions) {
            m_LightLine.AddRange(positions);
            BuildLine();
        }

        /// <summary>
        /// Empties the list without calling BuildLine, so the renderer keeps its old points until
        /// the next AddLine, AddLines or BuildLine.
        /// </summary>
        public void ClearLine() {
            m_LightLine.Clear();
        }

        public void BuildLine() {
            m_LineRenderer.Points = m_LightLine.ToArray();
            m_LineRenderer.SetAllDirty();
        }

        #region Initialization

        private void InitValues() {
            m_RectTransform      = (RectTransform) transform;
            // Cells split the rect evenly, and m_DefaltCellPosition is the centre of cell (0, 0),
            // the top-left one, taking the rect's middle as origin. A 400×400 rect with a 4×4 grid
            // gives 100×100 cells and (-150, 150), so slot (2, 3) is placed at (50, -150).
            m_CellSize           = new Vector2(m_RectTransform.rect.width / m_Settings.width, m_RectTransform.rect.height / m_Settings.height);
            m_DefaltCellPosition = new Vector2(-(m_RectTransform.rect.width / 2 - m_CellSize.x / 2), m_RectTransform.rect.height / 2 - m_CellSize.y / 2);
        }

        //Direction
        private void InitDirections() {
            // This order fixes what rotation indices 0 to 3 mean for resultPosition,
            // GetDirectionId, GetEndsRotation and GetLightDirection; reordering changes every
            // stored rotation.
            m_Directions.Add(Direction.Top | Direction.Left);
            m_Directions.Add(Direction.Left | Direction.Bottom);
            m_Directions.Add(Direction.Bottom | Direction.Right);
            m_Directions.Add(Direction.Top | Direction.Right);
        }

        private void InitMatrix() {
            m_Matrix = new int[m_Settings.width, m_Settings.height];
            for ( int i = 0; i < m_Settings.width; i++ ) {
                for ( int j = 0; j < m_Settings.height; j++ ) {
                    m_Matrix[i, j] = -1;
                }
            }
        }

        private void InitMirrors() {
            for ( int i = 0; i < m_MirrorDatabase.Length; i++ ) {
                m_MirrorDatabaseLink.Add(m_MirrorDatabase[i].mirrorType, m_MirrorDatabase[i]);
            }
        }

        private void InitEndPoint(ref MirrorElement mirror) {
            // Replaces the element's rotation with one chosen from its stored direction alone;
            // used only for the first and last elements.
            mirror.resultPosition = GetEndsRotation(mirror.incommingDirection);
        }

        /// <summary>
        /// Sets up every path mirror before InitLight(true) is called on the start mirror, which
        /// comes last.
        /// </summary>
        private void InitLightPath() {
            for ( int i = 0; i < m_MirrorElements.Length; i++ ) {
                m_MirrorsLink[m_MirrorElements[i].slot].InitLightPath();
            }

            m_MirrorsLink[m_StartPoint].InitLight(true);
        }

        #endregion

        #region Functionality

        /// <summary>
        /// Regenerates the puzzle. Container children are destroyed, except the line renderer's
        /// object, which is kept; Unity's Destroy completes at the end of the frame. MirrorLink is
        /// emptied before the new path registers.
        /// </summary>
        public void Build() {
            foreach ( Transform child in m_Container ) {
                if ( child.gameObject != m_LineRenderer.gameObject ) {
                    Destroy(child.gameObject);
                }
            }
            m_MirrorsLink.Clear();

            // Random.Range(int,int) excludes its max, so the start column is 0 to width-1, and the
            // row is always 0.
            m_StartPoint = CreateStartPoint();
            m_MirrorElements = GetMirrorElements(m_StartPoint);
            InstantiateElements(m_MirrorElements);
            InitLightPath();

            m_WireImage.transform.position =
                m_MirrorsLink[m_MirrorElements[m_MirrorElements.Length - 1].slot].transform.position;
        }

        /// <summary>
        /// Turns every mirror to its stored resultPosition and applies it with InitRotation;
        /// InitLight on the start mirror runs only after all rotations are set.
        /// </summary>
        public void Solve() {
            for ( int i = 0; i < m_MirrorElements.Length; i++ ) {
                m_MirrorsLink[m_MirrorElements[i].slot].rotationPosition = m_MirrorsLink[m_MirrorElements[i].slot].resultPosition;
                m_MirrorsLink[m_MirrorElements[i].slot].InitRotation();
            }

            m_MirrorsLink[m_StartPoint].InitLight(true);
        }

        public void Check(Direction outgoingDirection) {
            // The last element's stored direction is always Bottom, because the final generation
            // step is forced downward; each matching call runs Won again.
            if ( outgoingDirection == m_MirrorElements[m_MirrorElements.Length - 1].incommingDirection ) {
                Won();
            }
        }

        public void Won() {
            m_BattaryAnimaiton.state.SetAnimation(0, "Active", true);
            DOVirtual.DelayedCall(2f, () =>
            {
                resultPanel.ShowPanel(3);
            });
        }

        #endregion

        #region Grid Creation

        //Start
        private CellSlot CreateStartPoint() {
            return new CellSlot(Random.Range(0, m_Settings.width), 0);
        }

        private void InstantiateElements(MirrorElement[] mirrorElements) {
            for ( int i = 0; i < mirrorElements.Length; i++ ) {
                // Middle elements use the Default entry. The first and last switch to Start and
                // End below, and only those two have their rotation replaced by InitEndPoint.
                Mirror mirrorData = m_MirrorDatabaseLink[Mirror.Type.Default];

                GameObject     newGameObject = Instantiate(m_MirrorBasePrefab);
                Transform      newTransform  = newGameObject.transform;
                MirrorBase     mirrorBase    = newGameObject.GetComponent<MirrorBase>();
                RectTransform  rectTransform = (RectTransform) newTransform;

                newTransform.SetParent(m_Container);
                newTransform.localPosition = new Vector3(0, 0, -0.3f);
                newTransform.localScale    = Vector3.one;
                rectTransform.sizeDelta    = m_CellSize;
                rectTransform.anchoredPosition =
                    new Vector2(m_DefaltCellPosition.x + m_CellSize.x * mirrorElements[i].slot.x,
                                m_DefaltCellPosition.y - m_CellSize.y * mirrorElements[i].slot.y);

                if ( i == 0 ) {
                    mirrorData = m_MirrorDatabaseLink[Mirror.Type.Start];
                    InitEndPoint(ref mirrorElements[i]);
                }
                else if ( i == mirrorElements.Length - 1 ) {
                    mirrorData = m_MirrorDatabaseLink[Mirror.Type.End];
                    InitEndPoint(ref mirrorElements[i]);
                }

                // resultPosition is passed as the mirror's target rotation, so InitEndPoint must
                // have run for the ends before this call.
                mirrorBase.Init(mirrorElements[i].slot, this, mirrorElements[i].resultPosition, m_CellSize, mirrorData);
                // Cells never repeat here, because every corner is taken from free (-1) cells and
                // marked 1 at once, so Add ignores none of them.
                m_MirrorsLink.Add(mirrorElements[i].slot, mirrorBase);
            }
        }

        /// <summary>
        /// Marks the cells strictly between two corners on one row or column as 0 and leaves both
        /// corners unchanged. For (2, 0) to (2, 3), x is unchanged, so i runs from 1 while it is
        /// not 3, marking (2, 1) and (2, 2). The two cells must differ; GetMirrorElements rejects
        /// the equal case before calling.
        /// </summary>
        private void SetPath(CellSlot start, CellSlot end) {
            CellSlot direction = end - start;
            int      sign      = (int) Mathf.Sign(direction.x != 0 ? direction.x : direction.y);
            int      i         = direction.x != 0 ? start.x + sign : start.y + sign;
            while ( i != (direction.x != 0 ? end.x : end.y) ) {
                if ( direction.x == 0 ) {
                    m_Matrix[start.x, i] = 0;
                }
                else {
                    m_Matrix[i, start.y] = 0;
                }

                i += sign;
            }
        }

        /// <summary>
        /// Records one candidate turn: its free cells, nearest first, go into allowedSlot, and an
        /// AllowedDirection at the farthest free cell goes into allowedDirections. A direction with
        /// no free cell adds to neither list, so the two stay index-aligned.
        /// </summary>
        private void AddAllowedDirection(ref List<AllowedDirection> allowedDirections, ref List<CellSlot[]> allowedSlot, CellSlot slot, Direction direction) {
            CellSlot[] freeSlots = GetAllowedDirectionCount(slot, direction);
            if ( freeSlots.IsNullOrEmpty() == false ) {
                allowedSlot.Add(freeSlots);
                AllowedDirection allowedDirection = new AllowedDirection(freeSlots[freeSlots.Length - 1], direction);
                if ( allowedDirection != null ) {
                    allowedDirections.Add(allowedDirection);
                }
            }
        }

        /// <summary>
        /// Builds a path of mapElements + 1 elements, the start plus one new corner per step, with
        /// each step turning 90 degrees from the last. A step with no free turn, or a rejected
        /// final step, discards the attempt, and the loop starts over on a fresh matrix until an
        /// attempt completes.
        /// </summary>
        private MirrorElement[] GetMirrorElements(CellSlot start) {
            bool success;
            List<MirrorElement>    mirrorElements = null;
            do {
                success = true;
                InitMatrix();

                m_Matrix[start.x, start.y] = 1;

                mirrorElements = new List<MirrorElement>();
                mirrorElements.Add(new MirrorElement(start, 0, Direction.Bottom));
                // Seeded with Right so the first turn is Top or Bottom. The start is in row 0,
                // where a Top scan finds nothing, so the first segment always goes down.
                AllowedDirection allowedDirection = new AllowedDirection(start, Direction.Right);
                for ( int j = 0; j < m_Settings.mapElements; j++ ) {
                    CellSlot[] allowedSlots = null;
                    AllowedDirection direction = GetAllowedDirection(allowedDirection.allowedPosition, allowedDirection.direction, ref allowedSlots);
                    if ( direction == null ) {
                        success = false;
                        break;
                    }

                    CellSlot freePosition = GetRandomPosition(allowedSlots);

                    // The last step is forced straight down to the bottom row in the chosen
                    // column. It fails if that cell is where the step begins, or if it is not a
                    // free cell reached down that column without meeting a mirror.
                    if ( j == m_Settings.mapElements - 1 ) {
                        direction        = new AllowedDirection(new CellSlot(direction.allowedPosition.x, (m_Settings.height - 1)), Direction.Bottom);
                        freePosition     = direction.allowedPosition;
                        if ( allowedDirection.allowedPosition.x == freePosition.x &&
                             allowedDirection.allowedPosition.y == freePosition.y ||
                             Array.IndexOf(GetAllowedDirectionCount(new CellSlot(freePosition.x, allowedDirection.allowedPosition.y), Direction.Bottom), freePosition) < 0 ) {
                            success = false;
                            break;
                        }
                    }

                    // Marking the crossed cells 0 and the new corner 1 lets later scans pass over
                    // this segment but stop at the corner.
                    SetPath(allowedDirection.allowedPosition, freePosition);
                    m_Matrix[freePosition.x, freePosition.y] = 1;
                    // The corner's rotation joins the side the light arrived from, which is
                    // opposite the previous travel direction, with the new travel direction.
                    // Previous Bottom and new Right give Top|Right, index 3.
                    mirrorElements[j].resultPosition = GetDirectionId(GetIncommingDirection(allowedDirection.direction) | direction.direction);
                    // This overwrites the corner's stored direction with the outgoing travel
                    // direction. The new corner stores the same value with rotation -1 until the
                    // next step or InitEndPoint sets it.
                    mirrorElements[j].incommingDirection = direction.direction;
                    mirrorElements.Add(new MirrorElement(freePosition, -1, direction.direction));
                     allowedDirection                 = direction;
                    allowedDirection.allowedPosition = freePosition;
                }
            } while ( success == false );

            return mirrorElements.ToArray();
        }

        /// <summary>
        /// Returns the other side of the rotation's pair, or None when the pair lacks the given
        /// side. Rotation 1 (Left|Bottom) with Left gives Bottom; with Top the mask is unchanged,
        /// so the result is None.
        /// </summary>
        public Direction GetLightDirection(int rotationPosition, Direction incommingDirection) {
            if ( (m_Directions[rotationPosition] & ~incommingDirection) != m_Directions[rotationPosition] ) {
                return m_Directions[rotationPosition] & ~incommingDirection;
            }

            return Direction.None;
        }

        /// <summary>
        /// Maps a travel direction to the side it enters the next cell from; None and combined
        /// flags give None.
        /// </summary>
        public Direction GetIncommingDirection(Direction outgoingDirection) {
            switch ( outgoingDirection ) {
                case Direction.Top:
                    return Direction.Bottom;
                case Direction.Left:
                    return Direction.Right;
                case Direction.Bottom:
                    return Direction.Top;
                case Direction.Right:
                    return Direction.Left;
                default:
                    return Direction.None;
            }
        }

        private CellSlot GetRandomPosition(CellSlot[] allowedSlots) {
            // Random.Range(int,int) excludes its max, so the index runs from 0 to Length-2, and
            // the farthest free cell comes up only when it is the sole one (Range(0, 0) returns
            // 0). With three cells the index is 0 or 1.
            return allowedSlots[Random.Range(0, allowedSlots.Length - 1)];
        }

        /// <summary>
        /// Offers the two turns perpendicular to insertDirection, picks one at random among those
        /// with free cells, and sets allowedSlots to that turn's cells. Returns null, leaving
        /// allowedSlots unchanged, when neither turn has a free cell or insertDirection is not a
        /// single side.
        /// </summary>
        private AllowedDirection GetAllowedDirection(CellSlot slot, Direction insertDirection, ref CellSlot[] allowedSlots) {
            List<AllowedDirection> allowedDirections = new List<AllowedDirection>();
            List<CellSlot[]>       allowedSlot       = new List<CellSlot[]>();
            switch ( insertDirection ) {
                case Direction.Top:
                    AddAllowedDirection(ref allowedDirections, ref allowedSlot, slot, Direction.Right);
                    AddAllowedDirection(ref allowedDirections, ref allowedSlot, slot, Direction.Left);
                    break;
                case Direction.Left:
                    AddAllowedDirection(ref allowedDirections, ref allowedSlot, slot, Direction.Top);
                    AddAllowedDirection(ref allowedDirections, ref allowedSlot, slot, Direction.Bottom);
                    break;
                case Direction.Bottom:
                    AddAllowedDirection(ref allowedDirections, ref allowedSlot, slot, Direction.Right);
                    AddAllowedDirection(ref allowedDirections, ref allowedSlot, slot, Direction.Left);
                    break;
                case Direction.Right:
                    AddAllowedDirection(ref allowedDirections, ref allowedSlot, slot, Direction.Top);
                    AddAllowedDirection(ref allowedDirections, ref allowedSlot, slot, Direction.Bottom);
                    break;
            }

            int index = 0;
            if ( allowedDirections.Count == 0 ) {
                return null;
            }
            else if ( allowedDirections.Count > 1 ) {
                index = Random.Range(0, allowedDirections.Count);
            }

            allowedSlots = allowedSlot[index];
            return allowedDirections[index];
        }

        /// <summary>
        /// Returns a rotation whose pair contains the side opposite the given direction: Bottom
        /// gives 0 (Top|Left), Top gives 2 (Bottom|Right), Left gives 3 (Top|Right) and Right gives
        /// 1 (Left|Bottom); anything else gives -1.
        /// </summary>
        private int GetEndsRotation(Direction incommingDirection) {
            switch ( incommingDirection ) {
                case Direction.Top:
                    return 2;
                case Direction.Left:
                    return 3;
                case Direction.Bottom:
                    return 0;
                case Direction.Right:
                    return 1;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Scans outward from slot, nearest first, stopping at the first corner (1) and skipping
        /// crossed cells (0) without stopping, so a segment may cross an earlier one but never pass
        /// a corner. The slot itself is never returned. Scanning Bottom from y=0 over column values
        /// 1, -1, 0, -1, 1 yields y=1 and y=3.
        /// </summary>
        private CellSlot[] GetAllowedDirectionCount(CellSlot slot, Direction direction) {
            List<CellSlot> allowedSlots = new List<CellSlot>();
            switch ( direction ) {
                case Direction.Top:
                    if ( slot.y > 0 ) {
                        for ( int i = slot.y - 1; i >= 0; i-- ) {
                            if ( m_Matrix[slot.x, i] > 0 ) {
                                break;
                            }

                            if ( m_Matrix[slot.x, i] != 0 ) {
                                allowedSlots.Add(new CellSlot(slot.x, i));
                            }
                        }
                    }

                    break;
                case Direction.Left:
                    if ( slot.x > 0 ) {
                        for ( int i = slot.x - 1; i >= 0; i-- ) {
                            if ( m_Matrix[i, slot.y] > 0 ) {
                                break;
                            }

                            if ( m_Matrix[i, slot.y] != 0 ) {
                                allowedSlots.Add(new CellSlot(i,    slot.y));
                            }
                        }
                    }

                    break;
                case Direction.Bottom:
                    if ( slot.y < m_Settings.height ) {
                        for ( int i = slot.y + 1; i < m_Settings.height; i++ ) {
                            if ( m_Matrix[slot.x, i] > 0 ) {
                                break;
                            }

                            if ( m_Matrix[slot.x, i] != 0 ) {
                                allowedSlots.Add(new CellSlot(slot.x, i));
                            }
                        }
                    }

                    break;
                case Direction.Right:
                    if ( slot.x < m_Settings.width ) {
                        for ( int i = slot.x + 1; i < m_Settings.width; i++ ) {
                            if ( m_Matrix[i, slot.y] > 0 ) {
                                break;
                            }

                            if ( m_Matrix[i, slot.y] != 0 ) {
                                allowedSlots.Add(new CellSlot(i,    slot.y));
                            }
                        }
                    }

                    break;
            }

            return allowedSlots.ToArray();
        }

        private int GetDirectionId(Direction direction) {
            // Needs an exact match of the flag combination; a pair not in the table, such as
            // Top|Bottom or a single side, returns -1.
            for ( int i = 0; i < m_Directions.Count; i++ ) {
                if ( m_Directions[i].Equals(direction) ) {
                    return i;
                }
            }

            return -1;
        }

        #endregion

        private class AllowedDirection {
            private Direction m_Direction;
            private CellSlot  m_AllowedPosition;

            public AllowedDirection(CellSlot slot, Direction direction) {
                m_AllowedPosition = slot;
                m_Direction       = direction;
            }

            public Direction direction       => m_Direction;

            public CellSlot  allowedPosition { get => m_AllowedPosition; set => m_AllowedPosition = value; }
        }

        /// <summary>
        /// One path corner: its cell, the rotation index that passes light along the path, and a
        /// travel direction whose meaning is set in GetMirrorElements.
        /// </summary>
        [Serializable]
        private class MirrorElement {
            private CellSlot  m_Slot;
            private int       m_ResultPosition;
            private Direction m_IncommingDirection;

            public CellSlot slot => m_Slot;

            public int resultPosition { get => m_ResultPosition; set => m_ResultPosition = value; }

            public Direction incommingDirection { get => m_IncommingDirection; set => m_IncommingDirection = value; }

            public MirrorElement(CellSlot slot, int resultPosition, Direction incommingDirection) {
                m_Slot              = slot;
                m_ResultPosition    = resultPosition;
                m_IncommingDirection = incommingDirection;
            }
        }

        /// <summary>
        /// Cell-to-mirror lookup. Both indexers return null for an unregistered cell rather than
        /// throwing, and Add keeps the first mirror for a cell unless canOverride is true.
        /// </summary>
        public class MirrorLink {
            private Dictionary<CellSlot, MirrorBase> m_MirrorLink = new Dictionary<CellSlot, MirrorBase>();
            public Dictionary<CellSlot, MirrorBase> mirrors => m_MirrorLink;

            public MirrorBase this[CellSlot slot] {
                get {
                    if ( m_MirrorLink.ContainsKey(slot) ) {
                        return m_MirrorLink[slot];
                    }
                    else {
                        return null;
                    }
                }
            }

            public MirrorBase this[int x, int y] {
                get {
                    CellSlot slot = new CellSlot(x, y);
                    if ( m_MirrorLink.ContainsKey(slot) ) {
                        return m_MirrorLink[slot];
                    }
                    else {
                        return null;
                    }
                }
            }

            public void Add(CellSlot slot, MirrorBase mirror, bool canOverride = false) {
                if ( m_MirrorLink.ContainsKey(slot) == false ) {
                    m_MirrorLink.Add(slot, mirror);
                }
                else if ( canOverride ) {
                    m_MirrorLink[slot] = mirror;
                }
            }

            public void Clear() {
                m_MirrorLink.Clear();
            }
        }

        [Serializable]
        public class Settings {
            [SerializeField] private int   m_Width;
            [SerializeField] private int   m_Height;
            [SerializeField] private int   m_MapElements;
            [SerializeField] private float m_RotationSpeed;

            public int   width         => m_Width;
            public int   height        => m_Height;
            public int   mapElements   => m_MapElements;
            public float rotationSpeed => m_RotationSpeed;
        }
    }
}
