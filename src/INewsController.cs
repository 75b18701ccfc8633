/// <summary>
/// Shared types: a per-language audio clip pair, show, hide and index contracts, a banner side enum
/// and a no-argument callback.
/// </summary>
[System.Serializable]
public struct AudioClips
{
    public Languages.Language language;
    public UnityEngine.AudioClip clip;
}

public interface IHideItem
{
    void On_Deactivate();
}

public enum BannerType
{
    Bottom, Top
}
public interface IShowItem
{
    void On_Activate();
}

public delegate void Callback();

public interface IIndex
{
    int Index { set; get; }
}
