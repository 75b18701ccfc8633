/*
 * Whitens the background, blinks the message, then drifts and enlarges the cloud.
 */
using UnityEngine;
using OBTAVEL;
using DG.Tweening;

public class MessageReciver : MonoBehaviour
{
    public SpriteRenderer Back;
    public SpriteRenderer Message;
    public Transform Cloud;

    void ReciveMessage ()
    {
        Back.color = Color.white;
        // Six yoyo loops of a 0.5 s fade are three out-and-in blinks, 3 s in all. The message ends
        // fully visible before the cloud moves.
        Message.DOFade(0, 0.5f).SetLoops(6, LoopType.Yoyo).OnComplete(() =>
        {
            CloudAppear();
        });
    }

    void CloudAppear()
    {
        Vector3 pos1 = new Vector3(Cloud.localPosition.x - 4, Cloud.localPosition.y + 1.5f, 0.2f);
        Cloud.DOLocalMove(pos1, 2);
        Cloud.DOScale(Vector3.one * 1.5f, 2);
    }
}
