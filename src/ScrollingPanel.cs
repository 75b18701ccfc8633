/*
 * Eases a horizontal UI carousel so that the item nearest the center marker settles in place. Each
 * frame Update finds the nearest item, clamps its index to 1..12 and toggles the arrow buttons at
 * those ends. Unless a drag is in progress, it then eases the panel's anchored x toward minus that
 * index times the item spacing. Arrow taps pick the neighbouring index and set goToPos for a
 * faster ease, which StartDrag and EndDrag clear. Drags and taps raise startScroll, and a true
 * panelShow event snaps the panel to startPosPanel.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScrollingPanel : MonoBehaviour
{
    public delegate void Callback();
    public static event Callback startScroll;

	public RectTransform panel;
	public RectTransform center;
	public GameObject[] items;
    public GameObject btnRight;
    public GameObject btnLeft;
    public int startPosPanel;


	private RectTransform newPos;
	private float[] distance;
	private bool drugging;
	private int objDistance;
	private int minObjNum;
    private int indexItem;
    private bool goToPos;

	void Start ()
    {
		int itemLenght = items.Length;
		distance = new float[itemLenght];
		// Spacing comes from the first two items' anchored x, truncated to int, so items needs at
		// least two entries; x 0 and 320 give 320.
		objDistance = (int)Mathf.Abs(items [1].GetComponent<RectTransform>().anchoredPosition.x - items [0].GetComponent<RectTransform>().anchoredPosition.x);
    }

    void OnEnable()
    {
        BossesScrollPanelController.panelShow += OnStartPos;
    }

    void OnDisable()
    {
        BossesScrollPanelController.panelShow -= OnStartPos;
    }

    void Update()
    { 
		for (int i = 0; i < items.Length; i++)
        {		
			distance [i] = Mathf.Abs (center.transform.position.x - items [i].transform.position.x);			
		}
		float minDistance = Mathf.Min (distance);

		for (int i = 0; i < items.Length; i++) 
        {
            // When two items are equally near, the later index wins because the loop keeps
            // overwriting minObjNum.
            if (minDistance == distance[i])
            {
                if (i >= 12)
                {
                    minObjNum = 12;
                }
                else if (i <= 1)
                {
                    minObjNum = 1;
                }
                else
                {
                    minObjNum = i;
                }
			}
		}

        // At either end, its button is hidden only while still active; between the ends both are
        // shown.
        if (minObjNum <= 1 && btnLeft.activeInHierarchy)
        {
            btnLeft.SetActive(false);
        }
        else if (minObjNum >= 12 && btnRight.activeInHierarchy)
        {
            btnRight.SetActive(false);
        }
        else if (minObjNum > 1 && minObjNum < 12)
        {
            btnLeft.SetActive(true);
            btnRight.SetActive(true);
        }

        if (!drugging) 
        {
			// The target is index times negative spacing, so index 3 at spacing 320 eases toward
			// -960. A factor of deltaTime × 2 closes about 3% of the gap per frame at 60 fps.
			LerpToObj(minObjNum * -objDistance);
		}
        if (goToPos)
        {
            // This runs after LerpToObj in the same frame with factor 10, so the tapped index
            // outweighs the nearest-item pull until a drag clears goToPos.
            LerpToPos(indexItem * -objDistance);
        }
	}

	void LerpToObj(int position)
    {
		float newX = Mathf.Lerp (panel.anchoredPosition.x, position, Time.deltaTime * 2.0f);
		Vector2 newPosition = new Vector2 (newX, panel.anchoredPosition.y);

		panel.anchoredPosition = newPosition;
	}

    void LerpToPos(int position)
    {
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 10.0f);
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);

        panel.anchoredPosition = newPosition;
    }

	public void StartDrag()
    {
        if (startScroll != null)
        {
            startScroll();
        }
        goToPos = false;
        drugging = true;
	}

	public void EndDrag()
    {
        goToPos = false;
        drugging = false;
	}

    public void ToLeftScrollTap()
    {
        if (startScroll != null)
        {
            startScroll();
        }
        for (int i = 0; i < items.Length; i++)
        {
            distance[i] = Mathf.Abs(center.transform.position.x - items[i].transform.position.x);
        }
        float minDistance = Mathf.Min(distance);

        for (int i = 0; i < items.Length; i++)
        {
            if (minDistance == distance[i])
            {   
                // Clamping to at least 1 keeps the left target at index 0 or above.
                if (i <= 1)
                {
                    minObjNum = 1;
                }
                else
                {
                    minObjNum = i;
                }
            }
        }
        if (minObjNum > 0)
        {
            indexItem = minObjNum - 1;
            goToPos = true;
        }
        else
        {
            indexItem = 0;
            goToPos = true;
        }
    }

    public void ToRightScrollTap()
    {
        if (startScroll != null)
        {
            startScroll();
        }
        for (int i = 0; i < items.Length; i++)
        {
            distance[i] = Mathf.Abs(center.transform.position.x - items[i].transform.position.x);
        }
        float minDistance = Mathf.Min(distance);

        for (int i = 0; i < items.Length; i++)
        {
            if (minDistance == distance[i])
            {
                if (i >= 12)
                {
                    minObjNum = 12;
                }
                else
                {
                    minObjNum = i;
                }
            }
        }

        // With nearest index 5 the target becomes 6; once the nearest index reaches the last item,
        // the target stays there.
        if (minObjNum < items.Length-1)
        {
            indexItem =  minObjNum + 1;
            goToPos = true;
        }
        else
        {
            indexItem = items.Length - 1;
            goToPos = true;
        }
    }

    public void OnStartPos(bool show)
    {
        if (show)
        {
            // Snaps with no easing; Update then pulls from here toward the nearest item.
            Vector2 newPosition = new Vector2(startPosPanel, panel.anchoredPosition.y);
            panel.anchoredPosition = newPosition;
            btnRight.SetActive(true);
        }
    }
}
