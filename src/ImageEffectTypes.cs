/// <summary>
/// Option enums for image effects such as bloom, depth of field, edge detection, lens flares and
/// sun shafts. Unity stores enum fields by their integer value, so changing a number here changes
/// what saved scenes and prefabs select.
/// </summary>
[System.Serializable]
public enum BloomScreenBlendMode
{
    Screen = 0,
    Add = 1,
}

[System.Serializable]
public enum BokehDestination
{
    /// <summary>
    /// BackgroundAndForeground is 3, which is the bitwise OR of Background 1 and Foreground 2.
    /// </summary>
    Background = 1,
    Foreground = 2,
    BackgroundAndForeground = 3,
}

[System.Serializable]
public enum ColorCorrectionMode
{
    Simple = 0,
    Advanced = 1,
}

[System.Serializable]
public enum Dof34QualitySetting
{
    OnlyBackground = 1,
    BackgroundAndForeground = 2,
}

[System.Serializable]
public enum DofBlurriness
{
    /// <summary>
    /// The values run 1, 2, 4 rather than from 0 upward, so default(DofBlurriness) is 0 and matches
    /// no member.
    /// </summary>
    Low = 1,
    High = 2,
    VeryHigh = 4,
}

[System.Serializable]
public enum DofResolution
{
    High = 2,
    Medium = 3,
    Low = 4,
}

[System.Serializable]
public enum EdgeDetectMode
{
    TriangleDepthNormals = 0,
    RobertsCrossDepthNormals = 1,
    SobelDepth = 2,
    SobelDepthThin = 3,
    TriangleLuminance = 4,
}

[System.Serializable]
public enum HDRBloomMode
{
    Auto = 0,
    On = 1,
    Off = 2,
}

[System.Serializable]
public enum LensflareStyle34
{
    Ghosting = 0,
    Anamorphic = 1,
    Combined = 2,
}

[System.Serializable]
public enum ShaftsScreenBlendMode
{
    Screen = 0,
    Add = 1,
}

[System.Serializable]
public enum SunShaftsResolution
{
    Low = 0,
    Normal = 1,
    High = 2,
}

[System.Serializable]
public enum TweakMode34
{
    Basic = 0,
    Complex = 1,
}
