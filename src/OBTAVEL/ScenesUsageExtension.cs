/*
 * Lets a LoadableObject be marked as needed for scenes given as Scenes enum values. It turns them
 * into a set of names for the string-based overload.
 */
using System.Collections.Generic;

namespace OBTAVEL
{
    public static class ScenesUsageExtension
    {
        public static LoadableObject SetNecessaryFor(
            this LoadableObject loadable, 
            Scenes[] necessary_for_scenes) 
        {
            // Once the object is done, it is returned unchanged and the array is never read.
            if (!loadable.isDone)
            {
                HashSet<string> scenes = new HashSet<string>();
                for (int i = 0; i < necessary_for_scenes.Length; i++)
                {
                    scenes.Add(necessary_for_scenes[i].ToString());
                }
                return loadable.SetNecessaryFor(scenes);
            }
            return loadable;
        }
    }
}
