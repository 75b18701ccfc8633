/*
 * Adds nothing to the base audio name clip; only declares it in DalmeRa.
 */
using DalmeRa;
using OBTAVEL.Playables;

namespace DalmeRa
{
    public class AudioPlayName : OBTAVEL.Playables.AudioPlayName
    {}
}
