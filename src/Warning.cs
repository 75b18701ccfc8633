/*
 * Shows the landscape or portrait warning panel to match the screen's shape, then hides this whole
 * object after 2.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Warning : MonoBehaviour
{
    public GameObject warningLand;
    public GameObject warningPort;
    public Text ruanzhu_text;
    public Text gongsi_text;
    void Start()
    {
        
        // A square screen counts as portrait, since only a width strictly greater than the height
        // picks landscape.
        if (Screen.width > Screen.height)
        {
            warningLand.SetActive(true);
            warningPort.SetActive(false);
        }
        else
        {
            warningLand.SetActive(false);
            warningPort.SetActive(true);
        }
        StartCoroutine(delayHide());
    }
    
    void Update()
    {

    }
    IEnumerator delayHide()
    {
        yield return new WaitForSeconds(2.5f);
        this.gameObject.SetActive(false);
    }
}
