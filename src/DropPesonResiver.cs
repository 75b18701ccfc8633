/*
 * Drop slot, tagged "Body" or "Head", for the pieces dragged through DragablePers. A drop onto an
 * empty slot is matched by the piece's exact name and the slot's tag. On a match the piece is
 * hidden and parented here, and the matching Activate event is raised, then HideBody or HideHead
 * where used, then RacconOneItemDressed with the piece's name. Tapping the slot while a
 * TapablePers piece of the same name is selected hides that piece and the slot sprite instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropPesonResiver : MonoBehaviour, IDropHandler, IPointerDownHandler
{
	public delegate void Callback();
	public delegate void Callback2(string item);

	public static event Callback2 RacconOneItemDressed;
	public static event Callback DogOneItemDressed;

	public static event Callback ActivateSuper;
	public static event Callback ActivateSpider;
	public static event Callback ActivateIron;
	public static event Callback ActivateHulk;
	public static event Callback ActivateBat;

	public static event Callback ActivateIronMask;
	public static event Callback ActivateBatMask;
	public static event Callback ActivateSpiderMask;
	public static event Callback ActivateHulkMask;
	public static event Callback ActivateSuperMask;

	public static event Callback HideBody;
	public static event Callback HideHead;

	private Animator anim;
	
	private GameObject player;

	public GameObject itemPosition
	{
		get
		{
			// The item dropped here is reparented under the slot, so a child means the slot is
			// taken and the "!itemPosition" checks turn further items away.
			if (transform.childCount > 0)
			{
				return transform.GetChild(0).gameObject;
			}

			return null;
		}
	}

	private void Awake()
	{
		
		
	}

	private void Update()
	{
		
			
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!itemPosition && TapablePers.itemBeginTapable != null)
		{
			if (name.Equals(TapablePers.itemBeginTapable.name))
			{
				TapablePers.itemBeginTapable.SetActive(false);
				// The tapped piece is not reparented, so itemPosition stays null and the slot
				// still counts as empty afterwards.
				gameObject.GetComponent<SpriteRenderer>().enabled = false;
			}
		}
	}

	public void OnDrop(PointerEventData eventData)
	{
		if (!itemPosition)
		{
			// A piece whose name is not listed below, or that lands on a slot with the other tag,
			// changes nothing and leaves the slot empty.
			if (DragablePers.itemBeginDragged != null)
			{
				// Names are distinct, so at most one of these separate if checks matches a drop.
				if (DragablePers.itemBeginDragged.name.Equals("super") && gameObject.CompareTag("Body"))
				{
					// SetParent runs before the events, so listeners already see the piece under
					// this slot.
					SetParent();
					if(ActivateSuper!=null)
					{
						ActivateSuper();
					}
					if (HideBody != null)
					{
						HideBody();
					}
					
					if(RacconOneItemDressed!=null)
					{
						RacconOneItemDressed("super");
					}
				}


				if (DragablePers.itemBeginDragged.name.Equals("spider") && gameObject.CompareTag("Body"))
				{
					SetParent();
					if(ActivateSpider!=null)
					{
						ActivateSpider();
					}
					if (HideBody != null)
					{
						HideBody();
					}
					if(RacconOneItemDressed!=null)
					{
						RacconOneItemDressed("spider");
					}
				}

				if (DragablePers.itemBeginDragged.name.Equals("bat") && gameObject.CompareTag("Body"))
				{
					SetParent();
					if(ActivateBat!=null)
					{
						ActivateBat();
					}
					if (HideBody != null)
					{
						HideBody();
					}
					if(RacconOneItemDressed!=null)
					{
						RacconOneItemDressed("bat");
					}
				}

				if (DragablePers.itemBeginDragged.name.Equals("hulk") && gameObject.CompareTag("Body"))
				{
					SetParent();
					if(ActivateHulk!=null)
					{
						ActivateHulk();
					}
					if (HideBody != null)
					{
						HideBody();
					}
					
					if(RacconOneItemDressed!=null)
					{
						RacconOneItemDressed("hulk");
					}
				}

				if (DragablePers.itemBeginDragged.name.Equals("iron") && gameObject.CompareTag("Body"))
				{
					SetParent();
					if(ActivateIron!=null)
					{
						ActivateIron();
					}
					if (HideBody != null)
					{
						HideBody();
					}
					if(RacconOneItemDressed!=null)
					{
						RacconOneItemDressed("iron");
					}
				}

				if (DragablePers.itemBeginDragged.name.Equals("Maskbat") && gameObject.CompareTag("Head"))
				{
					SetParent();
					if(ActivateBatMask!=null)
					{
						ActivateBatMask();
					}
					if(RacconOneItemDressed!=null)
					{
						RacconOneItemDressed("Maskbat");
					}
				}

				if (DragablePers.itemBeginDragged.name.Equals("Maskiron") && gameObject.CompareTag("Head"))
				{
					SetParent();
					if(ActivateIronMask!=null)
					{
						ActivateIronMask();
					}
					if(RacconOneItemDressed!=null)
					{
						RacconOneItemDressed("Maskiron");
					}
				}

				// Of the five masks, only Maskspider and Maskhulk also raise HideHead, while every
				// body costume raises HideBody.
				if (DragablePers.itemBeginDragged.name.Equals("Maskspider") && gameObject.CompareTag("Head"))
				{
					SetParent();
					if(ActivateSpiderMask!=null)
					{
						ActivateSpiderMask();
					}
					if (HideHead != null)
					{
						HideHead();
					}
					if(RacconOneItemDressed!=null)
					{
						RacconOneItemDressed("Maskspider");
					}
				}

				if (DragablePers.itemBeginDragged.name.Equals("Maskhulk") && gameObject.CompareTag("Head"))
				{
					SetParent();
					if(ActivateHulkMask!=null)
					{
						ActivateHulkMask();
					}
					if (HideHead != null)
					{
						HideHead();
					}
					if(RacconOneItemDressed!=null)
					{
						RacconOneItemDressed("Maskhulk");
					}
				}

				if (DragablePers.itemBeginDragged.name.Equals("Masksuper") && gameObject.CompareTag("Head"))
				{
					SetParent();
					if(ActivateSuperMask!=null)
					{
						ActivateSuperMask();
					}
					if(RacconOneItemDressed!=null)
					{
						RacconOneItemDressed("Masksuper");
					}
				}
			}
		}
	}

	/// <summary>
	/// Reparenting the piece here makes itemPosition return it, which turns away later drops and
	/// taps on this slot. Tapping is re-enabled through C_LevelController.Instance.canTap.
	/// </summary>
	private void SetParent()
	{
		C_LevelController.Instance.canTap = true;
		DragablePers.itemBeginDragged.SetActive(false);
		DragablePers.itemBeginDragged.transform.SetParent(transform);
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
	}
}
