/*
 * Fills star slots one at a time. GetNextFreeStaticStar picks the first empty slot and appends
 * true to the game controller's starsStatuses, then DetermainationMovedStar flies the star named
 * after the current hero into it. Each arrival, reported through StarsMove.StarInPosition, runs
 * CheckCountFilledStars, which activates the level and raises AllStarsInPosition once five
 * statuses are recorded. CheckFilledStars restores slot states and star sprites from those
 * statuses.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarsController : MonoBehaviour {
    public List<GameObject> movedStars;
    public List<GameObject> staticStars;
    public delegate void CallBack();
    public static event CallBack AllStarsInPosition;
    public GameObject parentToStar;
    GameObject currentStaticStar;
    GameObject currentMovedStar;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnEnable()
    {
        StarsMove.StarInPosition += CheckCountFilledStars;
    }
    private void OnDisable()
    {
        StarsMove.StarInPosition -= CheckCountFilledStars;
    }
    /// <summary>
    /// Must run before DetermainationMovedStar, which reads currentStaticStar. If every slot is
    /// full, nothing is added and currentStaticStar is null.
    /// </summary>
    public void GetNextFreeStaticStar()
    {
        currentStaticStar = null;
        // The slot's own flag is not set here; only the shared list grows, by one for each call
        // that finds a free slot.
        for (int i = 0; i < staticStars.Count; i++)
        {
            if (!staticStars[i].gameObject.GetComponent<StarsTaker>().IsExistStar())
            {
                currentStaticStar = staticStars[i];

                C_Game_Controller.Instance.starsStatuses.Add(true);
                break;        
            }
        }
    }

    public void DetermainationMovedStar()
    {
        foreach (GameObject movedStar in movedStars)
        {
            if (movedStar.gameObject.name.Equals(C_Game_Controller.Instance.currentHero.ToString()))
            {
                if (currentStaticStar != null)
                {
                    currentMovedStar = movedStar;
                    currentMovedStar.SetActive(true);
                    currentMovedStar.gameObject.transform.SetParent(parentToStar.transform);
                    currentMovedStar.gameObject.GetComponent<StarsMove>().MoveStar(currentStaticStar.transform);
                }
                else
                {
                    Debug.Log("AllStarsFilled!!!!!");
                    // No star will fly, so the count check runs directly instead of waiting for
                    // StarInPosition.
                    CheckCountFilledStars();
                }
            }
        }
  
    }

    private void CheckCountFilledStars()
    {
        if (C_Game_Controller.Instance.starsStatuses.Count == 5)
        {
            C_Game_Controller.Instance.levelActivated = true;
            AllStarsInPosition?.Invoke();
        }
    }

    public void CheckFilledStars()
    {      

        // Status i is applied to slot i, so the list order has to match the order of staticStars.
        for (int i = 0; i < C_Game_Controller.Instance.starsStatuses.Count; i++)
        {
            staticStars[i].gameObject.GetComponent<StarsTaker>().SetExistStarStatus(C_Game_Controller.Instance.starsStatuses[i]);
        }

        for (int i = 0; i < staticStars.Count; i++)
        {
            if (staticStars[i].gameObject.GetComponent<StarsTaker>().IsExistStar())
            {    
                // The first child of each filled slot is the star sprite that gets shown.
                GameObject child = staticStars[i].transform.GetChild(0).gameObject;
                child.gameObject.GetComponent<SpriteRenderer>().enabled = true;              
            }
        }
    }

}
