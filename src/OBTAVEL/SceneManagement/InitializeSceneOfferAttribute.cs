using System;

namespace OBTAVEL.SceneManagement
{
    /// <summary>
    /// Marks a scene offer that the scene loader makes when it starts and asks on each switch.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InitializeSceneOfferAttribute : Attribute
    {
    }
}
