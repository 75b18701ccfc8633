/*
 * Holds the star count for a finished level and plays the results panel animation. SetStars stores
 * the count, and ShowPanel starts the coroutine only when that count is nonzero. The coroutine
 * slides the listed elements up, turns on the blocker and slides this panel to y 0. It then
 * reveals one star every half second with a sound and an optional firework, and invokes onComplete
 * three seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using DG.Tweening;

public class LevelProgress : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened copy.
    /// </summary>
    public static LevelProgress instance;

    public GameObject blocker;
    public RectTransform[] objectToHide;
    public RectTransform[] stars;
    public ParticleSystem[] fireworks;
    public UnityEvent onComplete;
    /// <summary>
    /// Zero means unset, and ShowPanel will not run then.
    /// </summary>
    int starsCount;

    void Awake()
    {
        instance = this;
    }

    public void SetStars(int stars)
    {
        starsCount = stars;
        Debug.Log("<color=black>MapProgressController.SetSceneCompleted(stars</color>");
        Debug.Log("<color=blue>Сохраняем звёзды </color>" + stars);
    }

    public int GetStars()
    {
        return starsCount;
    }

    public void ShowPanel()
    {
        if (starsCount != 0)
        {
            StartCoroutine(ShowPanelCoroutine(starsCount));
        }
        else
        {
            Debug.LogWarning("'StarsCount' is null. Call 'SetStars' method in the end of scene");
        }
    }

    /// <summary>
    /// With 3 stars the sequence takes 1 + 3 × 0.5 + 3 = 5.5 seconds before onComplete.
    /// </summary>
    IEnumerator ShowPanelCoroutine(int starsCount)
    {
        if (objectToHide.Length != 0)
        {
            for (int i = 0; i < objectToHide.Length; i++)
            {
                objectToHide[i].DOMoveY(10, 0.5f).SetEase(Ease.InCubic);
            }
        }

        float time = 1;

        blocker.SetActive(true);

        GetComponent<RectTransform>().DOMoveY(0, time).SetEase(Ease.OutCubic);

        // Matches the panel tween's length, so the stars start once the panel has arrived.
        yield return new WaitForSeconds(time);
        for (int i = 0; i < starsCount; i++)
        {
            yield return new WaitForSeconds(0.5f);
            OBTAVEL.Audio.AudioControllerBase.Play("звездочки за пройденый уровень").Start();
            // Indexed by the star count, so stars, and fireworks when non-empty, need at least
            // that many entries.
            stars[i].DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
            if (fireworks.Length > 0)
            {
                fireworks[i].Play();
            }
        }
        yield return new WaitForSeconds(3);

        onComplete.Invoke();
    }
}
