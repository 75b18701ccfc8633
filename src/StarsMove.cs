/*
 * Flies this star to a slot's local position over one second while its first child, the shine
 * object, is shown. On arrival it hides both and raises StarInPosition, which StarsController
 * counts.
 */
using DG.Tweening;
using UnityEngine;

public class StarsMove : MonoBehaviour
{
    public delegate void CallBack();

    public static event CallBack StarInPosition;
    Transform transf;
    GameObject shine;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void MoveStar(Transform destination)
    {
        transf = gameObject.GetComponent<Transform>();
        shine = gameObject.transform.GetChild(0).gameObject;
        shine.SetActive(true);
        transf.DOLocalMove(destination.localPosition, 1f).OnComplete(() =>
        {
            shine.SetActive(false);
            gameObject.SetActive(false);
            StarInPosition?.Invoke();
        });
    }
}
