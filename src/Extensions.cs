/*
 * Extension helpers for lists and sequences: shuffled copies, filtered copies, null removal,
 * picking a random or last element, reading a number in parentheses from a name, and a random
 * float for any MonoBehaviour. Each list helper builds a new collection and leaves its input
 * unchanged. All randomness comes from Unity's Random, so results follow its global seed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Extensions
{
    public static List<T> Shuffle<T>(this List<T> _List)
    {
        // Works on a copy, so the caller's list keeps its order.
        List<T> newList = new List<T>(_List);
        for (int i = 0; i < newList.Count; i++)
        {
            T tmp = newList[i];
            // Fisher–Yates step: the int overload of Random.Range excludes its upper bound, so r
            // runs from i to Count-1, and each element is placed once.
            int r = Random.Range(i, newList.Count);
            newList[i] = newList[r];
            newList[r] = tmp;
        }
        return newList;
    }

    public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> _List)
    {
        // ToArray copies the sequence, so the source is never reordered.
        T[] newList = _List.ToArray();
        for (int i = 0; i < newList.Length; i++)
        {
            T tmp = newList[i];
            int r = Random.Range(i, newList.Length);
            newList[i] = newList[r];
            newList[r] = tmp;
        }
        return newList;
    }

    public static List<T> Except<T>(this List<T> _List, List<T> _except)
    {
        List<T> newList = new List<T>();
        foreach (T item in _List)
        {
            // Contains scans _except once per item, so the cost grows with the product of both
            // list lengths.
            if (!_except.Contains(item))
            {
                newList.Add(item);
            }
        }
        return newList;
    }

    public static List<T> Except<T>(this List<T> _List, T _except)
    {
        List<T> newList = new List<T>();
        foreach (T item in _List)
        {
            if (!item.Equals(_except))
            {
                newList.Add(item);
            }
        }
        return newList;
    }

    public static T RandomOne<T>(this IEnumerable<T> _List)
    {
        // An empty sequence gives default(T), not an exception; the sequence is enumerated up to
        // three times here.
        if (_List.Count() == 0)
            return default(T);

        return _List.ElementAt<T>(Random.Range(0, _List.Count()));

    }

    public static IEnumerable<T> ClearNulls<T>(this IEnumerable<T> _List)
    {
        return _List.Where(item => item != null);
    }

    public static List<T> ClearNulls<T>(this List<T> _List)
    {
        List<T> result = new List<T>();

        foreach (var item in _List)
        {
            // Each null item is logged once and dropped.
            if(item == null)
                Debug.Log("NULLL");
            else
                result.Add(item);
        }

        return result;
    }

    public static T Last<T>(this IEnumerable<T> _List)
    {
        // Count()-1 is -1 on an empty sequence, and ElementAt then throws.
        return _List.ElementAt<T>(_List.Count()-1);
    }

    public static int GetNumberFromName(this string _name)
    {
        int numb = 0;

        // For "Enemy (3)", IndexOf gives 6, Substring(7) gives "3)", the Replace leaves "3", and
        // the result is 3. With no "(" IndexOf is -1, so the whole name is parsed; a failed parse
        // leaves numb at 0.
        string numberString = _name.Substring(_name.IndexOf("(") + 1);

        numberString = numberString.Replace(")", string.Empty);

        int.TryParse(numberString, out numb);

        return numb;
    }

    public static float DoRandomValue(this MonoBehaviour cur, float min, float max)
    {
        return Random.Range(min, max);
    }
}
