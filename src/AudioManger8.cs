using UnityEngine;

/// <summary>
/// Empty component; the constructor does nothing, and Unity creates MonoBehaviours itself.
/// </summary>
public class AudioManger8 : MonoBehaviour
{
    public AudioManger8()
    {
    }
}
