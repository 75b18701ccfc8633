namespace PromoPlugin.Linker
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Каркас, который создаёт класс-обёртку, наследующий от OpenPublishserAccount
    /// </summary>
    [AddComponentMenu("")]
    public class OpenPublishserAccount : PromoPlugin.OpenPublishserAccount
    {
    }
}
