namespace OBTAVEL.SceneManagement
{
    /// <summary>
    /// What the scene loader asks of a scene offer once each switch has loaded its scene.
    /// </summary>
    public abstract class SceneOffer
    {
        internal abstract void Apply(string scene);
    }
}
