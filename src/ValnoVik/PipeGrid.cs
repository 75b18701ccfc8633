/*
 * Builds and runs a pipe-rotation puzzle on a UI grid. Build lays a random shortest path from a
 * start cell to an end cell, grows side branches ("roots") off it, spawns one PipeBase per cell,
 * links adjacent pipes, prunes root links, caps both ends, picks each cell's pipe type from its
 * links and records the rotation that matches them. The ordered list m_MapLine and the
 * slot-to-pipe map m_MapLineLink are the shared state every later step reads, and both are rebuilt
 * on each Build. Awake must run first. Afterwards CheckSelectedPipe steps the highlight through
 * m_MapLine, Check calls Won when all pipes finish, and Solve turns every pipe to its recorded
 * rotation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;

namespace ValnoVik
{
    /// <summary>
    /// Only one per GameObject, and that object's transform must be a RectTransform, because
    /// InitValues casts it and sizes the cells from its rect.
    /// </summary>
    [DisallowMultipleComponent]
    class PipeGrid : MonoBehaviour
    {
        public ResultPanelController resultPanel;

        /// <summary>
        /// Parent of all cell objects; Build destroys its children before spawning a new map.
        /// </summary>
        [SerializeField] private Transform m_MapContainer = default;
        /// <summary>
        /// Cell prefab; it must carry a PipeBase, which InstantiateSlot reads with GetComponent.
        /// </summary>
        [SerializeField] private GameObject m_MapPrefab = default;
        /// <summary>
        /// Cap prefab; InitValues makes exactly two instances, for the start and end caps.
        /// </summary>
        [SerializeField] private GameObject m_MapCapPrefab = default;
        /// <summary>
        /// Grid width and height in cells, plus how many roots to grow and how many steps each may
        /// take.
        /// </summary>
        [SerializeField] [Space(10f)] private Settings m_Settings = default;

        [Header("Pipes")]
        [SerializeField] private Pipe[] m_PipesDatabase = default;
        /// <summary>
        /// Maps a pipe type to its index in m_PipesDatabase; filled once in InitPipes.
        /// </summary>
        private Dictionary<Pipe.Type, int> m_PipesLink = new Dictionary<Pipe.Type, int>();

        /// <summary>
        /// Ordered cells of the current map. After Build it holds the start cell, the path cells
        /// toward the end, the root cells in the order they were grown, and the end cell last. This
        /// order is the play order used by CheckSelectedPipe.
        /// </summary>
        private List<CellSlot> m_MapLine = new List<CellSlot>();
        /// <summary>
        /// Slot-to-pipe lookup for every cell on the map; cells without a pipe read as null.
        /// </summary>
        private PipesLink m_MapLineLink = new PipesLink();
        /// <summary>
        /// Solved rotation index per cell, indexed [x, y]; cells not on the map stay 0.
        /// </summary>
        private int[,] m_MapResult;
        private bool m_IsActive = false;

        [SerializeField] private Transform m_PipeButtonsPanel = default;
        [SerializeField] private GameObject m_PipeButtonPrefab = default;

        [SerializeField] private Canvas m_Canvas = default;

        [SerializeField] private bool m_IsStartRandom = default;
        private bool m_IsDragging;
        private Pipe m_DraggingPipe;
        /// <summary>
        /// Index into m_MapLine of the highlighted cell; it stays -1 until Build selects index 0.
        /// </summary>
        private int m_SelectedPipeId = -1;

        /// <summary>
        /// Index 0 is the start cap and index 1 the end cap.
        /// </summary>
        private PipeBase[] m_CapObjects;
        private RectTransform m_RectTransform;
        /// <summary>
        /// Size of one cell: the rect size divided by the grid dimensions.
        /// </summary>
        private Vector2 m_CellSize;
        /// <summary>
        /// Anchored position of cell (0, 0), the top-left cell; other cells are offset from it by
        /// whole cell sizes.
        /// </summary>
        private Vector2 m_DefaltCellPosition;
        private CellSlot m_StartPoint;
        private CellSlot m_EndPoint;

        public Settings settings
        {
            get { return m_Settings; }
        }

        public Pipe[] pipesDatabase
        {
            get { return m_PipesDatabase; }
            set { m_PipesDatabase = value; }
        }

        public int[,] mapResult
        {
            get { return m_MapResult; }
        }

        public bool isActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        public Canvas canvas
        {
            get
            {
                return m_Canvas;
            }
        }

        public bool isDragging
        {
            get
            {
                return m_IsDragging;
            }

            set
            {
                m_IsDragging = value;
            }
        }

        public Pipe draggingPipe
        {
            get
            {
                return m_DraggingPipe;
            }

            set
            {
                m_DraggingPipe = value;
            }
        }

        private void Awake()
        {
            InitPipes();
            InitValues();
        }

        private void Update()
        {
        }

        /// <summary>
        /// Derives the cell geometry from the rect and creates the two cap objects, each parented
        /// to this grid and sized to one cell.
        /// </summary>
        private void InitValues()
        {
            m_RectTransform = (RectTransform)transform;
            // Example: a 400x400 rect with a 4x4 grid gives cells of 100x100.
            m_CellSize = new Vector2(m_RectTransform.rect.width / m_Settings.width, m_RectTransform.rect.height / m_Settings.height);
            // Centre of the top-left cell. With the example above this is (-(200 - 50), 200 - 50)
            // = (-150, 150).
            m_DefaltCellPosition = new Vector2(-(m_RectTransform.rect.width / 2f - m_CellSize.x / 2f), m_RectTransform.rect.height / 2f - m_CellSize.y / 2f);

            m_CapObjects = new PipeBase[2];

            for (int i = 0; i < 2; i++)
            {
                GameObject instance = Instantiate(m_MapCapPrefab);

                instance.transform.SetParent(transform);
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;

                ((RectTransform)instance.transform).sizeDelta = m_CellSize;

                m_CapObjects[i] = instance.GetComponent<PipeBase>();
            }
        }

        /// <summary>
        /// Fills the type-to-index lookup, then overwrites each type's opening mask. The Cross type
        /// gets no mask here, so it keeps whatever the database holds.
        /// </summary>
        private void InitPipes()
        {
            for (int i = 0; i < m_PipesDatabase.Length; i++)
            {
                m_PipesLink.Add(m_PipesDatabase[i].type, i);
            }

            // Each mask ORs the sides a pipe opens to in its unrotated pose; GetSolvedResult later
            // compares these, through GetDirection, with the mask of linked neighbours.
            GetPipe(Pipe.Type.Curve_01).pipeDirections = new Direction[] { Direction.Top | Direction.Right };
            GetPipe(Pipe.Type.Curve_02).pipeDirections = new Direction[] { Direction.Top | Direction.Left };
            GetPipe(Pipe.Type.Curve_03).pipeDirections = new Direction[] { Direction.Left | Direction.Bottom };
            GetPipe(Pipe.Type.Curve_04).pipeDirections = new Direction[] { Direction.Bottom | Direction.Right };

            GetPipe(Pipe.Type.Plug_01).pipeDirections = new Direction[] { Direction.Top };
            GetPipe(Pipe.Type.Plug_02).pipeDirections = new Direction[] { Direction.Left };
            GetPipe(Pipe.Type.Plug_03).pipeDirections = new Direction[] { Direction.Bottom };
            GetPipe(Pipe.Type.Plug_04).pipeDirections = new Direction[] { Direction.Right };

            GetPipe(Pipe.Type.Side_01).pipeDirections = new Direction[] { Direction.Top | Direction.Left | Direction.Right };
            GetPipe(Pipe.Type.Side_02).pipeDirections = new Direction[] { Direction.Top | Direction.Left | Direction.Bottom };
            GetPipe(Pipe.Type.Side_03).pipeDirections = new Direction[] { Direction.Left | Direction.Bottom | Direction.Right };
            GetPipe(Pipe.Type.Side_04).pipeDirections = new Direction[] { Direction.Top | Direction.Bottom | Direction.Right };

            GetPipe(Pipe.Type.Straight_01).pipeDirections = new Direction[] { Direction.Left | Direction.Right };
            GetPipe(Pipe.Type.Straight_02).pipeDirections = new Direction[] { Direction.Top | Direction.Bottom };
        }

        private void InitNeighbors(List<CellSlot> slots)
        {
            for (int i = 0; i < slots.Count; i++)
            {
                InitNeighbor(slots[i]);
            }
        }

        /// <summary>
        /// Links one cell to whatever pipes sit directly next to it. At this stage every adjacent
        /// pipe counts, including root cells that touch the path away from their ends.
        /// </summary>
        private void InitNeighbor(CellSlot slot)
        {
            // Get neighbors
            Dictionary<Direction, PipeBase> neighbours = GetNeighbors(slot);

            m_MapLineLink[slot].SetNeighbors(neighbours);
        }

        /// <summary>
        /// Called with the pipe type the player picked. It advances only when the highlighted cell
        /// holds that exact type, and it needs Build to have run first, since m_SelectedPipeId
        /// starts at -1.
        /// </summary>
        public void CheckSelectedPipe(Pipe.Type pipeType)
        {
            if (m_MapLineLink[m_MapLine[m_SelectedPipeId]].currentPipe.type == pipeType)
            {
                m_MapLineLink[m_MapLine[m_SelectedPipeId]].Activate();

                // Stops at the last entry, so after the end cell matches, the highlight stays on
                // it.
                if (m_SelectedPipeId < m_MapLine.Count - 1)
                {
                    SelectPipe(m_SelectedPipeId + 1);
                }
            }
        }

        /// <summary>
        /// Only turns the outline of the new cell on; this method never turns an earlier outline
        /// off.
        /// </summary>
        private void SelectPipe(int id)
        {
            m_SelectedPipeId = id;
            m_MapLineLink[m_MapLine[id]].outline.gameObject.SetActive(true);
        }

        /// <summary>
        /// Regenerates the whole puzzle. The order of steps matters: caps must be linked before
        /// SetPipes so they count as neighbours, and SetPipes must finish before GetSolvedResult
        /// reads the pipe types.
        /// </summary>
        public void Build()
        {
            m_MapLine = new List<CellSlot>();
            m_MapLineLink.Clear();

            // A random start is either a cell in the left column or a cell in the top row;
            // otherwise the start is the bottom-left cell.
            if (m_IsStartRandom)
            {
                m_StartPoint = GetRandomBorderSlot();
            }
            else
            {
                m_StartPoint = new CellSlot(0, m_Settings.height - 1);
            }

            // The end is always the bottom-right cell. Rows grow downward on screen because
            // InstantiateSlot subtracts y times the cell height.
            m_EndPoint = new CellSlot(m_Settings.width - 1, m_Settings.height - 1);

            // Old cells are destroyed, and m_MapLineLink was cleared above, so InstantiateSlot
            // creates fresh objects for every slot.
            foreach (Transform item in m_MapContainer)
            {
                Destroy(item.gameObject);
            }



            // GetPath returns the end cell first, then the start, then the cells between them in
            // walking order.
            m_MapLine.AddRange(GetPath(m_StartPoint, m_EndPoint));
            InstantiateSlots(m_MapLine, PipeBase.PlaceType.Base);

            List<CellSlot>[] roots = new List<CellSlot>[m_Settings.rootsCount];

            for (int i = 0; i < roots.Length; i++)
            {
                roots[i] = new List<CellSlot>();
                // m_MapLine already holds earlier roots when it is passed here, so each new root
                // avoids both the path and every root grown before it.
                roots[i].AddRange(GetRoots(m_MapLine));

                m_MapLine.AddRange(roots[i]);
                // Root cells that coincide with existing slots are skipped by InstantiateSlot, so
                // no cell gets two objects.
                InstantiateSlots(roots[i], PipeBase.PlaceType.Root);
            }

            // Neighbours are linked for all cells before pruning, so ClearRootNeighbors starts
            // from full adjacency.
            InitNeighbors(m_MapLine);

            for (int i = 0; i < roots.Length; i++)
            {
                ClearRootNeighbors(roots[i]);
            }

            // Moves the end cell from the front to the very back. Example: [End, Start, a, b, r1]
            // becomes [Start, a, b, r1, End].
            SwipePipes(0, m_MapLine.Count - 1);


            // Setting the caps writes them into the start and end cells' neighbour slots, so those
            // cells gain one extra opening toward the border.
            SetStartPoint(m_StartPoint);
            SetEndPoint(m_EndPoint);
            SetPipes(m_MapLine);

            m_MapResult = GetSolvedResult();

            InitPipesPanel();
            SelectPipe(0);
        }

        /// <summary>
        /// Rebuilds the pipe-type buttons. First it adds one button for each distinct type on the
        /// map, in map order, then random other types from the database until nine distinct types
        /// are shown.
        /// </summary>
        public void InitPipesPanel()
        {
            foreach (Transform item in m_PipeButtonsPanel)
            {
                Destroy(item.gameObject);
            }

            List<Pipe.Type> mapPipes = new List<Pipe.Type>();

            for (int i = 0; i < m_MapLine.Count; i++)
            {
                if (!mapPipes.Contains(m_MapLineLink[m_MapLine[i]].currentPipe.type))
                {
                    InstantiatePipeButton(m_MapLineLink[m_MapLine[i]].currentPipe);
                    mapPipes.Add(m_MapLineLink[m_MapLine[i]].currentPipe.type);
                }
            }

            // Array.FindAll returns an empty array rather than null when nothing matches, so this
            // null check always passes.
            Pipe[] availablePipes = Array.FindAll(m_PipesDatabase, x => !mapPipes.Contains(x.type));

            if (availablePipes != null)
            {
                // This loop ends only once nine distinct types are listed, so the database must
                // offer enough types that are not already on the map. Random picks of a type
                // already listed are simply retried.
                while (mapPipes.Count < 9)
                {
                    Pipe pipe = availablePipes[UnityEngine.Random.Range(0, availablePipes.Length)];

                    if (!mapPipes.Contains(pipe.type))
                    {
                        InstantiatePipeButton(pipe);
                        mapPipes.Add(pipe.type);
                    }
                }
            }
        }

        /// <summary>
        /// Creates one button under the panel and hands it the pipe and this grid.
        /// </summary>
        private void InstantiatePipeButton(Pipe currentPipe)
        {
            GameObject instance = Instantiate(m_PipeButtonPrefab);

            instance.transform.SetParent(m_PipeButtonsPanel);
            instance.transform.localScale = Vector3.one;
            instance.transform.localPosition = Vector3.zero;

            PipePanelButton pipeButton = instance.GetComponent<PipePanelButton>();
            pipeButton.Init(currentPipe, this);
            // A coin flip moves some buttons to the front, so the button order does not simply
            // follow the map order.
            if (CustomExtensions.RandomBool())
                pipeButton.transform.SetAsFirstSibling();
        }

        /// <summary>
        /// Turns each pipe by repeated single increments until its rotationPosition equals the
        /// value stored in m_MapResult, then applies that rotation with InitRotation. This relies
        /// on Build having filled m_MapResult.
        /// </summary>
        public void Solve()
        {
            for (int i = 0; i < m_MapLine.Count; i++)
            {
                while (m_MapLineLink[m_MapLine[i]].rotationPosition != m_MapResult[m_MapLine[i].x, m_MapLine[i].y])
                {
                    m_MapLineLink[m_MapLine[i]].rotationPosition++;
                }

                m_MapLineLink[m_MapLine[i]].InitRotation();
            }
        }

        /// <summary>
        /// Stops at the first pipe that is not finished; Won runs only when every cell in m_MapLine
        /// reports finished.
        /// </summary>
        public void Check()
        {
            for (int i = 0; i < m_MapLine.Count; i++)
            {
                if (!m_MapLineLink[m_MapLine[i]].isFinished)
                {
                    return;
                }
            }

            Won();
        }


        public void DisablePipesPanel()
        {
            m_PipeButtonsPanel.gameObject.SetActive(false);
        }
        public void EnabePipesPanel()
        {
            m_PipeButtonsPanel.gameObject.SetActive(true);
        }

        /// <summary>
        /// Virtual, so a subclass can replace what happens on completion; here it hides the
        /// mini-game panel through its singleton.
        /// </summary>
        public virtual void Won()
        {
            MiniGameRefillPipes.instance.HidePanel();
        }

        /// <summary>
        /// Removes the item before inserting it, so the target index refers to the shortened list.
        /// Example: moving index 0 of [A, B, C] to index 2 gives [B, C, A].
        /// </summary>
        private void SwipePipes(int position, int newPosition)
        {
            CellSlot item = m_MapLine[position];
            m_MapLine.RemoveAt(position);
            m_MapLine.Insert(newPosition, item);
        }

        private void InstantiateSlots(List<CellSlot> map, PipeBase.PlaceType placeType, Color? color = null)
        {
            for (int i = 0; i < map.Count; i++)
            {
                InstantiateSlot(map[i], placeType, color);
            }
        }

        /// <summary>
        /// Creates a cell only when the slot has no pipe yet, positions it from
        /// m_DefaltCellPosition and gives it its place type and an optional tint.
        /// </summary>
        private void InstantiateSlot(CellSlot slot, PipeBase.PlaceType placeType, Color? color = null)
        {
            if (m_MapLineLink[slot] == null)
            {
                GameObject instance = Instantiate(m_MapPrefab);

                instance.transform.SetParent(m_MapContainer);
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;

                RectTransform rectTransform = (RectTransform)instance.transform;
                rectTransform.sizeDelta = m_CellSize;
                // Example: with 100x100 cells and a top-left centre of (-150, 150), slot (2, 3)
                // lands at (-150 + 200, 150 - 300) = (50, -150).
                rectTransform.anchoredPosition = new Vector2(m_DefaltCellPosition.x + m_CellSize.x * slot.x, m_DefaltCellPosition.y - m_CellSize.y * slot.y);

                // The Add call does not override, so the first pipe registered for a slot is kept.
                m_MapLineLink.Add(slot, instance.GetComponent<PipeBase>(), false);
                m_MapLineLink[slot].Init(this, new CellSlot(slot.x, slot.y), placeType);
                if (color != null)
                    m_MapLineLink[slot].image.color = color.Value;
            }
        }

        /// <summary>
        /// Cuts the links between a root and the base path so the root joins the path only at its
        /// ends. Interior root cells drop every base neighbour. The first and last root cells keep
        /// only the first base neighbour met, in the neighbour dictionary's key order. Links
        /// between root cells are left untouched.
        /// </summary>
        private void ClearRootNeighbors(List<CellSlot> slots)
        {
            if (slots.Count > 0)
            {
                int count = 0;

                for (int i = 0; i < slots.Count; i++)
                {
                    List<Direction> directions = new List<Direction>(m_MapLineLink[slots[i]].neighbors.Keys);
                    // nextSlot is the entry before this one in the root, which is closer to where
                    // the root left the path, and prevSlot is the entry after it; each is null at
                    // the ends of the list.
                    CellSlot nextSlot = i - 1 < 0 ? null : slots[i - 1];
                    CellSlot prevSlot = i + 1 >= slots.Count ? null : slots[i + 1];

                    for (int j = 0; j < directions.Count; j++)
                    {
                        PipeBase neighbor = m_MapLineLink[slots[i]].neighbors[directions[j]];

                        if (neighbor != null)
                        {
                            // When the first and last entries compare equal, as for a one-cell
                            // root, no link of that root is pruned.
                            if (slots[0] == slots[slots.Count - 1])
                            {
                                continue;
                            }

                            if (neighbor.placeType == PipeBase.PlaceType.Base)
                            {
                                // True only for interior cells, so every base link of a cell in
                                // the middle of a root is removed.
                                if (slots[i] != slots[0] && slots[i] != slots[slots.Count - 1] &&
                                    nextSlot != null && prevSlot != null &&
                                    neighbor.slot != nextSlot && neighbor.slot != prevSlot)
                                {
                                    m_MapLineLink[slots[i]].RemoveNeighbor(directions[j], true);
                                }
                                else
                                {
                                    // End cells of a root count their base links and keep only the
                                    // first; count is reset for each cell below.
                                    count++;

                                    if (count > 1)
                                    {
                                        m_MapLineLink[slots[i]].RemoveNeighbor(directions[j], true);
                                    }
                                }
                            }
                        }
                    }

                    count = 0;
                }
            }
        }

        /// <summary>
        /// Chooses each cell's pipe type from its neighbour count and the sides that hold a
        /// neighbour. Example: the default start cell (0, h-1) on a straight bottom path has the
        /// start cap on its Left and the next path cell on its Right, so it gets Straight_01.
        /// </summary>
        private void SetPipes(List<CellSlot> slots)
        {
            for (int i = 0; i < slots.Count; i++)
            {
                if (m_MapLineLink[slots[i]] != null)
                {
                    // Get neighbors count
                    m_MapLineLink[slots[i]].InitNeighborsCount();

                    // The count comes from InitNeighborsCount, which runs just before, so it
                    // reflects the pruning and the caps.
                    switch (m_MapLineLink[slots[i]].neighborsCount)
                    {
                        case 1:

                            if (m_MapLineLink[slots[i]].neighbors[Direction.Top] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Plug_01));
                            }
                            else if (m_MapLineLink[slots[i]].neighbors[Direction.Left] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Plug_02));
                            }
                            else if (m_MapLineLink[slots[i]].neighbors[Direction.Bottom] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Plug_03));
                            }
                            else if (m_MapLineLink[slots[i]].neighbors[Direction.Right] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Plug_04));
                            }
                            break;

                        case 2:

                            if (m_MapLineLink[slots[i]].neighbors[Direction.Left] != null &&
                                m_MapLineLink[slots[i]].neighbors[Direction.Right] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Straight_01));
                            }
                            else if (m_MapLineLink[slots[i]].neighbors[Direction.Top] != null &&
                                       m_MapLineLink[slots[i]].neighbors[Direction.Bottom] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Straight_02));
                            }
                            else if (m_MapLineLink[slots[i]].neighbors[Direction.Top] != null &&
                                       m_MapLineLink[slots[i]].neighbors[Direction.Right] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Curve_01));
                            }
                            else if (m_MapLineLink[slots[i]].neighbors[Direction.Top] != null &&
                                       m_MapLineLink[slots[i]].neighbors[Direction.Left] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Curve_02));
                            }
                            else if (m_MapLineLink[slots[i]].neighbors[Direction.Bottom] != null &&
                                       m_MapLineLink[slots[i]].neighbors[Direction.Left] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Curve_03));
                            }
                            else if (m_MapLineLink[slots[i]].neighbors[Direction.Bottom] != null &&
                                       m_MapLineLink[slots[i]].neighbors[Direction.Right] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Curve_04));
                            }

                            break;

                        case 3:

                            if (m_MapLineLink[slots[i]].neighbors[Direction.Left] != null &&
                                m_MapLineLink[slots[i]].neighbors[Direction.Top] != null &&
                                m_MapLineLink[slots[i]].neighbors[Direction.Right] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Side_01));
                            }
                            else if (m_MapLineLink[slots[i]].neighbors[Direction.Left] != null &&
                                    m_MapLineLink[slots[i]].neighbors[Direction.Bottom] != null &&
                                    m_MapLineLink[slots[i]].neighbors[Direction.Top] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Side_02));
                            }
                            else if (m_MapLineLink[slots[i]].neighbors[Direction.Left] != null &&
                                    m_MapLineLink[slots[i]].neighbors[Direction.Bottom] != null &&
                                    m_MapLineLink[slots[i]].neighbors[Direction.Right] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Side_03));
                            }
                            else if (m_MapLineLink[slots[i]].neighbors[Direction.Top] != null &&
                                    m_MapLineLink[slots[i]].neighbors[Direction.Bottom] != null &&
                                    m_MapLineLink[slots[i]].neighbors[Direction.Right] != null)
                            {
                                m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Side_04));
                            }
                            break;

                        case 4:
                            m_MapLineLink[slots[i]].SetPipe(GetPipe(Pipe.Type.Cross));
                            break;
                    }
                }
            }
        }

        private void SetStartPoint(CellSlot slot)
        {
            SetCapPoint(m_CapObjects[0], slot);
        }

        private void SetEndPoint(CellSlot slot)
        {
            SetCapPoint(m_CapObjects[1], slot);
        }

        /// <summary>
        /// Places a cap just outside the border side of a cell, rotates it to face inward and
        /// registers it as that cell's neighbour. The left and right edges are tested before the
        /// top and bottom, so a corner cell gets a side cap. For example, the default end (w-1,
        /// h-1) gets its cap on the Right.
        /// </summary>
        private void SetCapPoint(PipeBase pipe, CellSlot slot)
        {
            PipeBase link = m_MapLineLink[slot];
            RectTransform rectTransform = pipe.image.rectTransform;

            if (slot.x == 0)
            {
                rectTransform.eulerAngles = new Vector3(0, 0, 270);
                rectTransform.anchoredPosition = new Vector2(m_MapLineLink[slot].image.rectTransform.anchoredPosition.x - m_CellSize.x,
                                                 m_MapLineLink[slot].image.rectTransform.anchoredPosition.y);

                link.neighbors[Direction.Left] = pipe;
            }
            else if (slot.x == m_Settings.width - 1)
            {
                rectTransform.eulerAngles = new Vector3(0, 0, 90);
                rectTransform.anchoredPosition = new Vector2(m_MapLineLink[slot].image.rectTransform.anchoredPosition.x + m_CellSize.x,
                                                 m_MapLineLink[slot].image.rectTransform.anchoredPosition.y);
                link.neighbors[Direction.Right] = pipe;
            }
            else if (slot.y == 0)
            {
                // Adding the cell height moves the cap up, since rows grow downward on screen.
                rectTransform.eulerAngles = new Vector3(0, 0, 180);
                rectTransform.anchoredPosition = new Vector2(m_MapLineLink[slot].image.rectTransform.anchoredPosition.x,
                                                 m_MapLineLink[slot].image.rectTransform.anchoredPosition.y + m_CellSize.y);
                link.neighbors[Direction.Top] = pipe;

            }
            else if (slot.y == m_Settings.height - 1)
            {
                rectTransform.eulerAngles = new Vector3(0, 0, 0);
                rectTransform.anchoredPosition = new Vector2(m_MapLineLink[slot].image.rectTransform.anchoredPosition.x,
                                                 m_MapLineLink[slot].image.rectTransform.anchoredPosition.y - m_CellSize.y);
                link.neighbors[Direction.Bottom] = pipe;
            }
        }

        /// <summary>
        /// Hands each pipe its solved rotation so SetRandomRotationPosition can pick a starting
        /// pose; it needs m_MapResult, so it can only be used after Build.
        /// </summary>
        private void SetPipesRandomRotation()
        {
            for (int i = 0; i < m_MapLine.Count; i++)
            {
                m_MapLineLink[m_MapLine[i]].SetRandomRotationPosition(m_MapResult[m_MapLine[i].x, m_MapLine[i].y]);
            }
        }

        /// <summary>
        /// Grows at most one branch from a random cell of baseRoots. It walks up to rootsLength
        /// steps into free in-grid cells and adds each cell it leaves except the starting path
        /// cell, so the cell reached last is not added. Example: with rootsLength 5 and no dead
        /// ends, four cells are returned, listed from the one touching the path outward. If a start
        /// cell yields nothing, another is tried, up to baseRoots.Count times, and the result may
        /// be empty.
        /// </summary>
        private CellSlot[] GetRoots(List<CellSlot> baseRoots)
        {
            List<CellSlot> rootsList = new List<CellSlot>();

            for (int i = baseRoots.Count; i > 0; i--)
            {
                CellSlot currentLiveObject = baseRoots[UnityEngine.Random.Range(0, baseRoots.Count - 1)];
                CellSlot[] neighbors = new CellSlot[4];

                CellSlot selectedObject = currentLiveObject;
                for (int j = 0; j < m_Settings.rootsLength; j++)
                {
                    bool isAdded = false;
                    // Get neighbors
                    neighbors[0] = selectedObject.x + 1 >= m_Settings.width ? null : new CellSlot(selectedObject.x + 1, selectedObject.y);
                    neighbors[1] = selectedObject.x - 1 < 0 ? null : new CellSlot(selectedObject.x - 1, selectedObject.y);
                    neighbors[2] = selectedObject.y + 1 >= m_Settings.height ? null : new CellSlot(selectedObject.x, selectedObject.y + 1);
                    neighbors[3] = selectedObject.y - 1 < 0 ? null : new CellSlot(selectedObject.x, selectedObject.y - 1);

                    // Shuffling the candidate list makes the branch turn in a random direction at
                    // each step.
                    neighbors = OBTAVEL.Utils.Shuffle<CellSlot>(neighbors, false);

                    for (int k = 0; k < neighbors.Length; k++)
                    {
                        // If in the map line not contains this neighbor
                        if (neighbors[k] != null &&
                            m_MapLine.FindIndex(x => x.Equals(neighbors[k])) == -1 &&
                            rootsList.FindIndex(x => x.Equals(neighbors[k])) == -1)
                        {
                            // The first step leaves the path cell without adding it, because that
                            // cell already belongs to the path.
                            if (selectedObject == currentLiveObject)
                            {
                                selectedObject = neighbors[k];
                                isAdded = true;
                                break;
                            }
                            else if (m_MapLine.FindIndex(x => x.Equals(selectedObject)) == -1 &&
                                rootsList.FindIndex(x => x.Equals(selectedObject)) == -1)
                            {
                                rootsList.Add(selectedObject);
                                selectedObject = neighbors[k];
                                isAdded = true;
                                break;
                            }
                        }
                    }

                    // A dead end stops this walk early; any cells added so far are kept.
                    if (!isAdded)
                    {
                        break;
                    }
                }

                // One non-empty branch is enough, so the retry loop ends here.
                if (rootsList.Count > 0)
                {
                    break;
                }
            }

            return rootsList.ToArray();
        }

        /// <summary>
        /// Walks from the start toward the target along strictly decreasing costs, picking at
        /// random among equally cheap next cells. This gives a random shortest path. Returns null
        /// when no cost field could be built.
        /// </summary>
        private List<CellSlot> GetPath(CellSlot startSlot, CellSlot targetSlot)
        {
            List<CellSlot> path = new List<CellSlot>();

            int[,] calculatedPrice = GetCalculatedPrice(startSlot, targetSlot);
            if (calculatedPrice == null)
            {
                return null;
            }

            int newX = startSlot.x;
            int newY = startSlot.y;
            int[] spawnPrice = new int[4];
            // The start's cost is its step distance to the target, so the walk adds distance minus
            // one cells between them. Example: start (0, 3) and target (3, 3) cost 3, giving two
            // cells, (1, 3) and (2, 3).
            int count = calculatedPrice[startSlot.x, startSlot.y] - 1;

            // The target goes in first and the start second; Build later moves the target to the
            // end of the list.
            path.Add(targetSlot);
            path.Add(startSlot);

            List<CellSlot> temp = new List<CellSlot>();
            for (int i = 0; i < count; i++)
            {
                spawnPrice[0] = newX + 1 >= m_Settings.width ? -1 : calculatedPrice[newX + 1, newY];
                spawnPrice[1] = newX - 1 < 0 ? -1 : calculatedPrice[newX - 1, newY];
                spawnPrice[2] = newY + 1 >= m_Settings.height ? -1 : calculatedPrice[newX, newY + 1];
                spawnPrice[3] = newY - 1 < 0 ? -1 : calculatedPrice[newX, newY - 1];

                // If direction is wall set the max hight number
                for (int j = 0; j < spawnPrice.Length; j++)
                {
                    // Cells outside the grid, and cells the cost wave never reached (still -1),
                    // are pushed to a huge cost so the sort never picks them.
                    if (spawnPrice[j] < 0)
                    {
                        spawnPrice[j] = 99999;
                    }
                }

                Array.Sort(spawnPrice);


                temp.Clear();
                // Scans the 3x3 block around the current cell for cells whose cost equals the
                // minimum. Costs are step distances on an open grid, so diagonal cells and the
                // current cell differ from that minimum by an even amount, and only side
                // neighbours match.
                for (int j = newX - 1 >= 0 ? newX - 1 : newX; j <= (newX + 1 < m_Settings.width ? newX + 1 : newX); j++)
                {
                    for (int n = newY + 1 < m_Settings.height ? newY + 1 : newY; n >= (newY - 1 >= 0 ? newY - 1 : newY); n--)
                    {
                        if (calculatedPrice[j, n] == spawnPrice[0])
                        {
                            temp.Add(new CellSlot(j, n));
                        }
                    }
                }

                // The random choice among equally cheap cells is what varies the path shape
                // between builds.
                int rIndex = UnityEngine.Random.Range(0, temp.Count);
                path.Add(temp[rIndex]);
                newX = temp[rIndex].x;
                newY = temp[rIndex].y;
            }

            return path;
        }

        /// <summary>
        /// Fills a grid with step distances from the target, in breadth-first waves. Unvisited
        /// cells hold -1 and the target holds 0, and each pass gives every unvisited neighbour of a
        /// cost-n cell the cost n+1. Cells set during a pass never spread in that same pass,
        /// because they hold n+1, not n.
        /// </summary>
        private int[,] GetCalculatedPrice(CellSlot startSlot, CellSlot targetSlot)
        {
            bool isCalculating = true;
            int[,] cost = new int[m_Settings.width, m_Settings.height];
            int currentCost = 0;

            for (int i = 0; i < m_Settings.width; i++)
            {
                for (int j = 0; j < m_Settings.height; j++)
                {
                    cost[i, j] = -1;
                }
            }

            cost[targetSlot.x, targetSlot.y] = 0;

            while (isCalculating)
            {
                for (int i = 0; i < m_Settings.width; i++)
                {
                    for (int j = 0; j < m_Settings.height; j++)
                    {
                        if (cost[i, j] == currentCost)
                        {
                            if (i - 1 >= 0 && cost[i - 1, j] == -1)
                            {
                                cost[i - 1, j] = currentCost + 1;
                            }
                            if (j - 1 >= 0 && cost[i, j - 1] == -1)
                            {
                                cost[i, j - 1] = currentCost + 1;
                            }
                            if (i + 1 < m_Settings.width && cost[i + 1, j] == -1)
                            {
                                cost[i + 1, j] = currentCost + 1;
                            }
                            if (j + 1 < m_Settings.height && cost[i, j + 1] == -1)
                            {
                                cost[i, j + 1] = currentCost + 1;
                            }
                        }
                    }
                }

                currentCost++;

                isCalculating = true;
                // Stops as soon as the start has a cost, so cells farther from the target than the
                // start may stay -1.
                if (cost[startSlot.x, startSlot.y] != -1)
                {
                    isCalculating = false;
                }

                // After width*height waves without reaching the start, the method gives up and
                // returns null.
                if (currentCost > m_Settings.width * m_Settings.height)
                {
                    return null;
                }


            }

            return cost;
        }

        private int GetNeighborsCount(CellSlot slot)
        {
            return m_MapLineLink[slot].neighborsCount;
        }

        /// <summary>
        /// Returns all four sides. Each side maps to the pipe in the adjacent cell, or to null when
        /// it lies outside the grid or holds no pipe.
        /// </summary>
        private Dictionary<Direction, PipeBase> GetNeighbors(CellSlot slot)
        {
            Dictionary<Direction, PipeBase> neighbores = new Dictionary<Direction, PipeBase>();
            neighbores.Add(Direction.Right, slot.x + 1 >= m_Settings.width ? null : m_MapLineLink[slot.x + 1, slot.y]);
            neighbores.Add(Direction.Left, slot.x - 1 < 0 ? null : m_MapLineLink[slot.x - 1, slot.y]);
            neighbores.Add(Direction.Bottom, slot.y + 1 >= m_Settings.height ? null : m_MapLineLink[slot.x, slot.y + 1]);
            neighbores.Add(Direction.Top, slot.y - 1 < 0 ? null : m_MapLineLink[slot.x, slot.y - 1]);

            return neighbores;
        }

        /// <summary>
        /// ORs together the sides whose neighbour entry is non-null. It reads the pipe's own
        /// neighbour table, so pruned links are excluded and caps are included.
        /// </summary>
        private Direction GetNeighborsDirection(CellSlot slot)
        {
            Direction direction = Direction.None;

            if (m_MapLineLink[slot.x, slot.y].neighbors[Direction.Right] != null)
            {
                direction = direction | Direction.Right;
            }
            if (m_MapLineLink[slot.x, slot.y].neighbors[Direction.Left] != null)
            {
                direction = direction | Direction.Left;
            }
            if (m_MapLineLink[slot.x, slot.y].neighbors[Direction.Bottom] != null)
            {
                direction = direction | Direction.Bottom;
            }
            if (m_MapLineLink[slot.x, slot.y].neighbors[Direction.Top] != null)
            {
                direction = direction | Direction.Top;
            }

            return direction;
        }

        /// <summary>
        /// Dictionary lookup, so a type missing from m_PipesDatabase throws instead of returning
        /// null.
        /// </summary>
        private Pipe GetPipe(Pipe.Type type)
        {
            return m_PipesDatabase[m_PipesLink[type]];
        }

        /// <summary>
        /// Picks a random row in the given column.
        /// </summary>
        private CellSlot GetRandomBorderSlot(int positionX)
        {
            return new CellSlot(positionX, UnityEngine.Random.Range(0, m_Settings.height));
        }

        /// <summary>
        /// Picks a random column. Column 0 gets a random row; any other column gets row 0, the top
        /// row. The loop repeats only when ignoredSlot is given and the pick equals it.
        /// </summary>
        private CellSlot GetRandomBorderSlot(CellSlot ignoredSlot = null)
        {
            int x;
            int y;

            do
            {
                x = UnityEngine.Random.Range(0, m_Settings.width);
                if (x == 0 || x == m_Settings.width)
                {
                    y = UnityEngine.Random.Range(0, m_Settings.height);
                }
                else
                {
                    y = 0;
                }
            }
            while (ignoredSlot != null && (x == ignoredSlot.x && y == ignoredSlot.y));


            return new CellSlot(x, y);
        }


        /// <summary>
        /// Snapshot of the current rotation per cell, shaped and indexed like m_MapResult; cells
        /// not on the map stay 0.
        /// </summary>
        private int[,] GetCurrentResult()
        {
            int[,] result = new int[m_Settings.width, m_Settings.height];
            for (int i = 0; i < m_MapLine.Count; i++)
            {
                result[m_MapLine[i].x, m_MapLine[i].y] = m_MapLineLink[m_MapLine[i]].rotationPosition;
            }

            return result;
        }

        /// <summary>
        /// For each cell, counts up rotation positions from 0 until the pipe's rotated openings
        /// equal its linked sides. The loop has no upper bound, so it relies on SetPipes having
        /// chosen a type that can match that side pattern. Example: a Straight_01 cell with links
        /// Left and Right matches at position 0.
        /// </summary>
        private int[,] GetSolvedResult()
        {
            int[,] result = new int[m_Settings.width, m_Settings.height];
            int currentRotationPosition = 0;

            for (int i = 0; i < m_MapLine.Count; i++)
            {
                while (m_MapLineLink[m_MapLine[i]].GetDirection(currentRotationPosition) != GetNeighborsDirection(m_MapLine[i]))
                {
                    currentRotationPosition++;
                }

                result[m_MapLine[i].x, m_MapLine[i].y] = currentRotationPosition;
                currentRotationPosition = 0;
            }

            return result;
        }

        /// <summary>
        /// Slot-to-pipe map whose indexers return null for missing slots instead of throwing.
        /// </summary>
        private class PipesLink
        {
            private Dictionary<CellSlot, PipeBase> m_PipesLink = new Dictionary<CellSlot, PipeBase>();

            public Dictionary<CellSlot, PipeBase> pipes
            {
                get { return m_PipesLink; }
            }

            public PipeBase this[CellSlot slot]
            {
                get
                {
                    if (m_PipesLink.ContainsKey(slot))
                    {
                        return m_PipesLink[slot];
                    }

                    return null;
                }
            }

            /// <summary>
            /// Builds a new CellSlot for the lookup, so it finds entries only if CellSlot equality
            /// and hashing compare coordinates.
            /// </summary>
            public PipeBase this[int x, int y]
            {
                get
                {
                    CellSlot slot = new CellSlot(x, y);
                    if (m_PipesLink.ContainsKey(slot))
                    {
                        return m_PipesLink[slot];
                    }

                    return null;
                }
            }

            /// <summary>
            /// When the slot already exists, the new pipe is ignored unless canOverride is true.
            /// </summary>
            public void Add(CellSlot slot, PipeBase pipe, bool canOverride = false)
            {
                if (!m_PipesLink.ContainsKey(slot))
                {
                    m_PipesLink.Add(slot, pipe);
                }
                else
                {
                    if (canOverride)
                    {
                        m_PipesLink[slot] = pipe;
                    }
                }
            }

            public void Clear()
            {
                m_PipesLink.Clear();
            }
        }

        /// <summary>
        /// Grid and root settings edited in the Inspector; the fields are read-only from code.
        /// </summary>
        [Serializable]
        public class Settings
        {
            [SerializeField] private int m_Width = default;
            [SerializeField] private int m_Height = default;
            /// <summary>
            /// Number of roots Build tries to grow, one GetRoots call each; a call may return no
            /// cells.
            /// </summary>
            [SerializeField] private int m_RootsCount = default;
            /// <summary>
            /// Maximum walk steps per root; a root adds at most one fewer cell than this.
            /// </summary>
            [SerializeField] private int m_RootsLength = 5;

            public int width
            {
                get { return m_Width; }
            }
            public int height
            {
                get { return m_Height; }
            }
            public int rootsCount
            {
                get { return m_RootsCount; }
            }
            public int rootsLength
            {
                get { return m_RootsLength; }
            }
        }
    }

}
