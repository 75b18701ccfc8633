using UnityEngine;
using DG.Tweening;
/// <summary>
/// A per-slot flag for whether a star sits here. StarsController sets it from the saved statuses.
/// </summary>
public class StarsTaker : MonoBehaviour {

	public bool ExistStar;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public bool IsExistStar() {

		return ExistStar;

	}

	public void SetExistStarStatus(bool isExistStar) {

		ExistStar = isExistStar;
	
	}


}
