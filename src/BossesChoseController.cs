/*
 * Plays the boss selection intro. SetBossesInPos starts a coroutine that moves the holder to the
 * origin, then sends each boss card to the Transform in posses with the same index, playing a
 * whoosh for each. A second coroutine then plays each card's "turn" animation with a flip sound
 * and finally scales the buttons in. The posses list needs at least as many entries as bosses.
 */
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.Extensions;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using DG.Tweening;

public class BossesChoseController : MonoBehaviour
{
    public GameObject bossHolder;

    public List<GameObject> bosses;
    public List<GameObject> buttons;

    public List<Transform> posses;

    private IEnumerator SetInPosses()
    {
        AudioController.Play("WHOOSH").SetGroup(StreamGroup.FX).Start();
        bossHolder.transform.DOMove(Vector3.zero, 1f);
        // This waits for the holder's one-second move before the cards start.
        yield return new WaitForSeconds(1);
        for (int i = 0; i < bosses.Count; i++)
        {
            AudioController.Play("WHOOSH").SetGroup(StreamGroup.FX).Start();
            bosses[i].transform.DOMove(posses[i].position, 0.7f);
            // Cards start 0.3 s apart while each move takes 0.7 s, so the moves overlap.
            yield return new WaitForSeconds(0.3f);
        }
        StartCoroutine("Rotate");
    }

    IEnumerator Rotate()
    {
        for (int i = 0; i < bosses.Count; i++)
        {
            RotateCard(i);
            yield return new WaitForSeconds(0.3f);
        }
        // Buttons appear one second after the last card starts turning.
        yield return new WaitForSeconds(1);
        ActivateButtons();
    }

    private void ActivateButtons()
    {
        foreach (GameObject b in buttons)
        {
            b.transform.DOScale(0.5f, 0.3f).SetEase(Ease.OutCirc);
        }
    }

    public void SetBossesInPos()
    {
        StartCoroutine("SetInPosses");
    }

    private void RotateCard(int index)
    {
       AudioController.Play("flipcard").SetGroup(StreamGroup.FX).Start();
        bosses[index].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "turn", false);
    }

    void LookAtPoint(Transform obj, Transform point)
    {
        Vector3 pos = point.position - obj.position;
        pos.Normalize();
        float angle = Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg;
        // Subtracting 90 points the object's local up axis at the point. Example: a point straight
        // to the right gives atan2(0, 1) = 0, so the rotation is -90.
        obj.DORotate(new Vector3(0, 0, angle - 90), 0.2f);
    }
}
