// Stand-in for Unity's LayerMask: a set of layers as bits of an int, and the table of layer names.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        int mask;

        /// <summary>
        /// The layer names and numbers: Unity's built-in layers and the one the game names.
        /// </summary>
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
            { "Personage", 8 },
        };

        /// <summary>
        /// The number of the named layer; -1 when there is no such layer.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int layer;
            return layerName != null && layers.TryGetValue(layerName, out layer) ? layer : -1;
        }

        public static implicit operator int(LayerMask layerMask) { return layerMask.mask; }
        public static implicit operator LayerMask(int bits) { return new LayerMask { mask = bits }; }
    }
}
