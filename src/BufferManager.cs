using System.Collections.Generic;

/// <summary>
/// Numbers kept across scenes by name.
/// </summary>
public static class BufferManager
{
    static readonly Dictionary<string, int> vars = new Dictionary<string, int>();

    public static void SetVar(string key, int value)
    {
        vars[key] = value;
    }
}
