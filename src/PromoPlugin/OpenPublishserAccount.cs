using UnityEngine;

namespace PromoPlugin
{
    /// <summary>
    /// The promo plug-in's link to the publisher's account in the store; the linker's wrapper of
    /// the same name derives from it. src uses no member of it.
    /// </summary>
    public class OpenPublishserAccount : MonoBehaviour
    {
    }
}
