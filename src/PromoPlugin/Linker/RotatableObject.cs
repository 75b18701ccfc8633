namespace PromoPlugin.Linker
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Каркас, который создаёт класс-обёртку, наследующий от RotatableObject
    /// </summary>
    [AddComponentMenu("")]
    public class RotatableObject : PromoPlugin.RotatableObject
    {
    }
}
