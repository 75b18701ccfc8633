using UnityEngine;

namespace PromoPlugin
{
    /// <summary>
    /// A turning object of the publisher's promo plug-in; the linker's wrapper of the same name
    /// derives from it. src uses no member of it.
    /// </summary>
    public class RotatableObject : MonoBehaviour
    {
    }
}
