/*
 * Marker property attribute for fields; it carries no data or behaviour of its own.
 */
using UnityEngine;

namespace ValnoVik
{
    public sealed class EnumFlagsAttribute : PropertyAttribute
    {}
}
