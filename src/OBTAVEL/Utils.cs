using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Small helpers: logging an exception, time stamps kept in PlayerPrefs, an MD5 sum and
    /// array copies.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Logs the exception after the tag, as an error; never throws.
        /// </summary>
        public static void LogException(Exception e, string tag)
        {
            try
            {
                Debug.LogError(tag + e);
            }
            catch
            {
            }
        }

        /// <summary>
        /// True when the time stored under the key by SetCurrentTimeToPref is more than span ago;
        /// with nothing stored, the answer is if_missing.
        /// </summary>
        public static bool HasTimePassed(string prefs_key, TimeSpan span, bool if_missing)
        {
            if (!long.TryParse(PlayerPrefs.GetString(prefs_key), NumberStyles.Integer, CultureInfo.InvariantCulture, out long ticks)) return if_missing;
            return DateTime.UtcNow - new DateTime(ticks, DateTimeKind.Utc) > span;
        }

        public static void SetCurrentTimeToPref(string prefs_key)
        {
            PlayerPrefs.SetString(prefs_key, DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The MD5 sum of the text's UTF-8 bytes, in lower-case hex.
        /// </summary>
        public static string Md5Sum(string text)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>
        /// A new array: the items of the old one (none for null), then the item.
        /// </summary>
        public static T[] CopyAndAddToEnd<T>(T[] array, T item)
        {
            int length = array == null ? 0 : array.Length;
            T[] copy = new T[length + 1];
            if (length > 0) Array.Copy(array, copy, length);
            copy[length] = item;
            return copy;
        }

        public static T[] CopyArray<T>(T[] array)
        {
            return (T[])array.Clone();
        }

        /// <summary>
        /// The items in a random order (Fisher-Yates on UnityEngine.Random); with copy the order
        /// is made on a copy and the array given stays as it was. Null items move like any other.
        /// </summary>
        public static T[] Shuffle<T>(T[] array, bool copy)
        {
            T[] result = copy ? CopyArray(array) : array;
            for (int i = result.Length - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T item = result[i];
                result[i] = result[j];
                result[j] = item;
            }
            return result;
        }
    }
}
