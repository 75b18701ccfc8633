/*
 * Holds a colorLimit value and a staticColor, with no behavior of its own.
 */
using UnityEngine;

public class ColorLimit : MonoBehaviour {

    [Header("\u043E\u0433\u0440\u0430\u043D\u0438\u0447\u0435\u043D\u0438\u0435 \u0430\u043B\u044C\u0444\u0430 \u043A\u0430\u043D\u0430\u043B\u0430")]
    public float colorLimit;
    public Color staticColor;
}
