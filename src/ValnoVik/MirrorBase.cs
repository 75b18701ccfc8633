/*
 * A clickable mirror in the reflection grid. InitLightPath raycasts in four directions to record
 * neighbouring mirrors. InitLight then traces light from the Start mirror downward; each Default
 * mirror turns the beam according to its rotation via the grid and passes it on. Line points are
 * added through the grid until the beam leaves the board, stops, or reaches an End mirror, which
 * triggers the grid's check. Clicking a Default mirror turns it a quarter and then re-traces the
 * whole path from the Start mirror.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ValnoVik
{
	[RequireComponent(typeof(BoxCollider2D))]
	internal sealed class MirrorBase : MonoBehaviour, IPointerDownHandler
	{
		[SerializeField]
		UnityEngine.UI.Image m_Image;

		CellSlot m_Slot;

		int m_RotationPosition;
		int m_ResultPosition;

		Dictionary<Direction, MirrorBase> m_AllowedDirections = new Dictionary<Direction, MirrorBase>();

		Direction m_IncommingDirection;
		MirrorBase m_SelectedDirection;

		bool m_IncommingLight;

		ReflectionGrid m_Grid;
		BoxCollider2D m_Collider;
		RectTransform m_RectTransform;

		Mirror m_CurrentMirror;

		bool m_IsBusy;

		/// <summary>
		/// Static, so the most recently initialised Start mirror is the one every click, on any
		/// instance, re-traces from.
		/// </summary>
		static MirrorBase m_StartMirror;

		public CellSlot slot
		{
			get
			{
				return m_Slot;
			}
		}

		public int rotationPosition
		{
			get
			{
				return m_RotationPosition;
			}
			set
			{
				// Wraps around: setting 4 gives 0 and -1 gives 3, so the ++ in OnPointerDown
				// cycles 0, 1, 2, 3, 0. The image angle is this value times 90 degrees.
				if (value < 0)
				{
					m_RotationPosition = 3;
				}
				else if (value >= 4)
				{
					m_RotationPosition = 0;
				}
				else
				{
					m_RotationPosition = value;
				}
			}
		}

		public int resultPosition
		{
			get
			{
				return m_ResultPosition;
			}
		}

		public RectTransform rectTransform
		{
			get
			{
				return m_RectTransform;
			}
		}

		void Awake()
		{
			m_Collider = GetComponent<BoxCollider2D>();
			m_RectTransform = (RectTransform)transform;
		}

		/// <summary>
		/// True when the current quarter turn equals the target given to Init. Start and End
		/// mirrors are set to their target there, and clicks never turn them.
		/// </summary>
		public bool Check()
		{
			return m_RotationPosition == m_ResultPosition;
		}

		public void Init(CellSlot slot, ReflectionGrid grid, int resultPosition, Vector2 size, Mirror mirror)
		{
			m_Slot = slot;
			m_Grid = grid;
			m_ResultPosition = resultPosition;
			m_Collider.size = size;
			m_CurrentMirror = mirror;

			m_Image.sprite = m_CurrentMirror.sprite;

			if (mirror.mirrorType == Mirror.Type.End || mirror.mirrorType == Mirror.Type.Start)
			{
				if (mirror.mirrorType == Mirror.Type.Start)
				{
					m_StartMirror = this;
				}

				m_RotationPosition = m_ResultPosition;
				InitRotation();
			}
		}

		public void InitRotation()
		{
			m_Image.transform.eulerAngles = new Vector3(0.0f, 0.0f, rotationPosition * 90);
		}

		public void InitLightPath()
		{
			// The own collider is disabled during the raycasts so each ray reports the next mirror
			// instead of this one.
			m_Collider.enabled = false;

			Transform currentTransform = null;
			
			// Left ray
			currentTransform = GetAllowedMirror(Direction.Left);
			if (currentTransform != null)
			{
				// Add throws on a duplicate key, so InitLightPath can run only once per mirror
				// while the dictionary keeps its entries.
				m_AllowedDirections.Add(Direction.Left, currentTransform.GetComponent<MirrorBase>());
			}

			// Right ray
			currentTransform = GetAllowedMirror(Direction.Right);
			if (currentTransform != null)
			{
				m_AllowedDirections.Add(Direction.Right, currentTransform.GetComponent<MirrorBase>());
			}

			// Top ray
			currentTransform = GetAllowedMirror(Direction.Top);
			if (currentTransform != null)
			{
				m_AllowedDirections.Add(Direction.Top, currentTransform.GetComponent<MirrorBase>());
			}

			// Bottom ray
			currentTransform = GetAllowedMirror(Direction.Bottom);
			if (currentTransform != null)
			{
				m_AllowedDirections.Add(Direction.Bottom, currentTransform.GetComponent<MirrorBase>());
			}

			m_Collider.enabled = true;
		}

		public void InitLight(bool clear = true)
		{
            // Only the outermost call clears the drawn line. The recursive calls from SetLine pass
            // false, so points keep accumulating along the path.
            if (clear)
            {
                m_Grid.ClearLine();
            }

            if (m_CurrentMirror.mirrorType == Mirror.Type.Start)
			{				
				if (m_SelectedDirection != null)
				{
					ResetLine();
				}

				m_Grid.AddLine(m_RectTransform.anchoredPosition);
				// The beam always leaves the Start mirror downward, whatever its rotation.
				SetLine(GetLightPath(Direction.Bottom), Direction.Bottom);
			}
			else if (m_CurrentMirror.mirrorType == Mirror.Type.Default)
			{
                if (m_SelectedDirection != null)
                {
                    ResetLine();
                }

                // The grid maps this mirror's rotation and the side the light came in from to an
                // outgoing side, or None.
                Direction outgoingDirection = m_Grid.GetLightDirection(rotationPosition, m_IncommingDirection);

				MirrorBase nextMirror = GetLightPath(outgoingDirection);
				// With a neighbour, the beam continues to that mirror. With no neighbour but a
				// direction, it runs to the canvas edge. With None, the beam stops here.
				if (nextMirror != null)
				{
					transform.SetAsFirstSibling();
					SetLine(nextMirror, outgoingDirection);
				}
				else if (outgoingDirection != Direction.None)
				{
					transform.SetAsFirstSibling();
					SetLine(GetBorderDirection(outgoingDirection));
				}
				else
				{
					transform.SetAsLastSibling();
				}
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (m_CurrentMirror.mirrorType == Mirror.Type.Default && !m_IsBusy)
			{
				m_IsBusy = true;
				rotationPosition++;

                OBTAVEL.AudioController.PlaySound("Povorot linz");

                // m_IsBusy blocks further clicks until the half-second rotation tween finishes;
                // only then is the path re-traced from the Start mirror.
                m_Image.transform.DORotate(new Vector3(0.0f, 0.0f, rotationPosition * 90), 0.5f)
					.OnComplete(() =>
					{
						m_StartMirror.InitLight();
						m_IsBusy = false;
					});
			}
		}

		void ResetLine()
		{
			if (m_SelectedDirection != null)
			{
				m_SelectedDirection.ResetLine();
				m_SelectedDirection = null;
				m_IncommingLight = false;
			}
		}

		void SetLine(MirrorBase mirrorBase, Direction outgoingDirection)
		{			
			m_IncommingLight = true;

			m_Grid.AddLine(mirrorBase.rectTransform.anchoredPosition);

			// A mirror that already has an outgoing link is not entered again, which keeps the
			// trace from cycling between mirrors. Its point is still added to the line.
			if (mirrorBase.m_SelectedDirection == null)
			{
				m_SelectedDirection = mirrorBase;
				mirrorBase.m_IncommingLight = true;
				mirrorBase.m_IncommingDirection = m_Grid.GetIncommingDirection(outgoingDirection);

				mirrorBase.InitLight(false);

				if (mirrorBase.m_CurrentMirror.mirrorType == Mirror.Type.End)
				{
					m_Grid.Check(outgoingDirection);
				}
			}
		}

		void SetLine(Vector2 position)
		{
			m_Grid.AddLine(position);
		}

		Vector2 GetBorderDirection(Direction direction)
		{
			switch (direction)
			{
				case Direction.Top:
					// Border points use the canvas size, so the end point lies at or beyond the
					// canvas edge along the beam's row or column.
					return new Vector2(m_RectTransform.anchoredPosition.x, m_Grid.canvas.sizeDelta.y);
				case Direction.Left:
					return new Vector2(-m_Grid.canvas.sizeDelta.x, m_RectTransform.anchoredPosition.y);
				case Direction.Bottom:
					return new Vector2(m_RectTransform.anchoredPosition.x, - m_Grid.canvas.sizeDelta.y);
				case Direction.Right:
					return new Vector2(m_Grid.canvas.sizeDelta.x, m_RectTransform.anchoredPosition.y);
			}

			return transform.position;
		}

		MirrorBase GetLightPath(Direction direction)
		{
			if (m_AllowedDirections.ContainsKey(direction))
			{
				return m_AllowedDirections[direction];
			}

			return null;
		}

		Transform GetAllowedMirror(Direction direction)
		{
			RaycastHit2D raycastHit = new RaycastHit2D();

			switch (direction)
			{
				case Direction.Top:
					// Each ray runs 100 world units along this object's own axes, not the rotated
					// image's axes. The first collider hit counts only if it is tagged Mirror.
					raycastHit = Physics2D.Raycast(m_RectTransform.transform.position, transform.up, 100.0f);
					break;
				case Direction.Left:
					raycastHit = Physics2D.Raycast(m_RectTransform.transform.position, -transform.right, 100.0f);
					break;
				case Direction.Bottom:
					raycastHit = Physics2D.Raycast(m_RectTransform.transform.position, -transform.up, 100.0f);
					break;
				case Direction.Right:
					raycastHit = Physics2D.Raycast(m_RectTransform.transform.position, transform.right, 100.0f);
					break;
			}

			if (raycastHit.collider != null)
			{
				if (raycastHit.collider.CompareTag("Mirror"))
				{
					return raycastHit.collider.transform;
				}
			}

			return null;
		}
	}
}
