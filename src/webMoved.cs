/*
 * On a 2D collision with a Personage-tagged object, plays a sound unless
 * Fight_Controller.isAuraActive is set, raises ShotInPlayer and hides the Web on its parent.
 */
using UnityEngine;
using OBTAVEL;
using OBTAVEL.Audio;

public class webMoved : MonoBehaviour {

    public delegate void Callback();
    public static event Callback ShotInPlayer;

    void Start () {
        
    }

    void Update () {

    }

    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Personage"))
        {
            if(!Fight_Controller.isAuraActive) { AudioController.PlaySound("pautina 2"); }
            if (ShotInPlayer != null) {ShotInPlayer();}
            // Requires a Web component on the parent.
            transform.parent.GetComponent<Web>().HideWeb();
        }
    }
}
