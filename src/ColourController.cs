using UnityEngine;

/// <summary>
/// A hero's slot in the all-fight: its own place in the upper row, where its last drag started,
/// which fighting position it stands on, the pulsing that marks the slot the boss is about to
/// attack, and the placeholder ("Peppa") left in its place while the hero is away.
/// </summary>
public class ColourController : MonoBehaviour
{
    public int IDpos;
    public bool isStandOnPos;
    public bool startHit;
    public bool startTimerScale;
    public bool isFirstDrag = true;
    public Vector3 startPosition;
    public Transform startParentUp;
    public Transform startParentRoad;
    public GameObject Peppa;

    Vector3 normalScale;
    Vector3 upPosition;
    GameObject peppaCopy;
    float scaleTime;

    void Awake()
    {
        normalScale = transform.localScale;
        upPosition = transform.localPosition;
    }

    /// <summary>
    /// While the timer runs the slot pulses, up to a tenth bigger twice a second.
    /// </summary>
    void Update()
    {
        if (startTimerScale)
        {
            scaleTime += Time.deltaTime;
            transform.localScale = normalScale * (1 + 0.1f * Mathf.Abs(Mathf.Sin(scaleTime * Mathf.PI * 2)));
        }
    }

    public void StopScale()
    {
        if (startTimerScale)
        {
            startTimerScale = false;
            scaleTime = 0;
            ResetScale();
        }
    }

    public void ResetScale()
    {
        transform.localScale = normalScale;
    }

    public void CreatePeppa()
    {
        peppaCopy = Instantiate(Peppa, startParentUp);
        peppaCopy.transform.localPosition = upPosition;
    }

    public void DestroyPeppa()
    {
        if (peppaCopy != null)
        {
            Destroy(peppaCopy);
        }
    }

    /// <summary>
    /// The hero goes back to its own place in the upper row, off the road, to be dragged anew.
    /// </summary>
    public void ReturnToUpPosition()
    {
        if (startParentUp != null)
        {
            transform.SetParent(startParentUp);
        }
        transform.localPosition = upPosition;
        isStandOnPos = false;
        isFirstDrag = true;
        DestroyPeppa();
    }
}
