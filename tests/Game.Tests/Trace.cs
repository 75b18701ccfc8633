using System.Collections.Generic;
using System.Globalization;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Reads the engine's trace: the sounds started, as "clip (group)", with their times.
/// </summary>
static class Trace
{
    public static List<(float time, string sound)> Sounds(int from = 0)
    {
        List<(float time, string sound)> sounds = new List<(float time, string sound)>();
        for (int i = from; i < Host.Trace.Count; i++)
        {
            string[] parts = Host.Trace[i].Trim().Split(' ', 3);
            if (parts[1] == "sound") sounds.Add((float.Parse(parts[0], CultureInfo.InvariantCulture), parts[2]));
        }
        return sounds;
    }
}
