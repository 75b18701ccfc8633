/*
 * Shared extension helpers: random sign and bool, null-or-empty checks, per-element logging and
 * element-by-element equality for arrays and lists. Others flip a transform's scale by sign, pick
 * random Spine skins, start a Spine animation at a set or random time, look up a child with a
 * range check, and get or add a component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine;

namespace ValnoVik
{
	static class CustomExtensions
	{
		public static void Set<T>(this T obj, Action<T> action) where T : class
		{
			// Just calls action with obj, so settings can be applied inline in one expression.
			action(obj);
		}

		public static bool IsNullOrEmpty(this string value)
		{
			return string.IsNullOrEmpty(value);
		}

		public static int SetRandomSign(this int value)
		{
			// The value keeps its size and takes a random sign, e.g. 5 gives 5 or -5.
			return value * (UnityEngine.Random.value <= 0.5f ? -1 : 1);
		}

		public static bool RandomBool()
		{
			// True only above 0.5, so a value of exactly 0.5 gives false.
			return UnityEngine.Random.value > 0.5f;
		}

		public static bool IsNullOrEmpty<T>(this T[] array)
		{
			return array == null || array.Length == 0;
		}

		public static bool IsNullOrEmpty<T>(this List<T> list)
		{
			return list == null || list.Count == 0;
		}

		public static void Display<T>(this T[] array, Func<T, string> function)
		{
			// Logs one line per element, formatted by function; a null array throws.
			for (int i = 0; i < array.Length; i++)
			{
				Debug.Log(function(array[i]));
			}
		}

		public static void Display<T>(this List<T> array, Func<T, string> function)
		{
			for (int i = 0; i < array.Count; i++)
			{
				Debug.Log(function(array[i]));
			}
		}

		/// <summary>
		/// Check if rray are equal. 
		/// </summary>
		public static bool ArraysEqual<T>(this T[] a1, T[] a2)
		{
			// The same reference, including both null, counts as equal; otherwise one null or
			// different lengths count as unequal before any element is compared.
			if (ReferenceEquals(a1, a2))
				return true;

			if (a1 == null || a2 == null)
				return false;

			if (a1.Length != a2.Length)
				return false;

			var comparer = EqualityComparer<T>.Default; // or pass in as a parameter
			for (int i = 0; i < a1.Length; i++)
			{
				// Compares by position with the default comparer, so {1, 2} against {2, 1} fails
				// at index 0.
				if (!comparer.Equals(a1[i], a2[i])) 
				return false;
			}
			return true;
		}

		/// <summary>
		/// Check if rray are equal. 
		/// </summary>
		public static bool ArraysEqual<T>(this List<T> a1, List<T> a2)
		{
			if (ReferenceEquals(a1, a2))
				return true;

			if (a1 == null || a2 == null)
				return false;

			if (a1.Count != a2.Count)
				return false;

			var comparer = EqualityComparer<T>.Default; // or pass in as a parameter
			for (int i = 0; i < a1.Count; i++)
			{
				if (!comparer.Equals(a1[i], a2[i])) 
					return false;
			}
			return true;
		}


		public static void FlipX(this Transform transform, bool flip)
		{
			// Sets the sign from flip using the absolute value, so repeated calls are stable: x of
			// -2 becomes 2 with flip false and stays -2 with true.
			transform.localScale = new Vector3 (flip ? -Mathf.Abs (transform.localScale.x) : Mathf.Abs (transform.localScale.x), transform.localScale.y, transform.localScale.z);
		}

		public static void FlipY(this Transform transform, bool flip)
		{
			transform.localScale = new Vector3 (transform.localScale.x, flip ? -Mathf.Abs (transform.localScale.y) : Mathf.Abs (transform.localScale.y), transform.localScale.z);
		}

		public static void SetRandomSkin(this Skeleton skeleton, bool useDefaultSkin = false)
		{
			// With more than one skin, index 0 is skipped unless useDefaultSkin is true, since the
			// integer Range excludes its upper bound. For example, 3 skins give index 1 or 2, or 0
			// to 2 with the flag. With one skin or none, DefaultSkin is used.
			if (skeleton.Data.Skins.Items.Length > 1)
			{
				if (useDefaultSkin)
					skeleton.SetSkin(skeleton.Data.Skins.Items[UnityEngine.Random.Range(0, skeleton.Data.Skins.Items.Length)]);
				else
					skeleton.SetSkin(skeleton.Data.Skins.Items[UnityEngine.Random.Range(1, skeleton.Data.Skins.Items.Length)]);
			}
			else
				skeleton.SetSkin(skeleton.Data.DefaultSkin);
		}

		public static string GetRandomSkinName(this Skeleton skeleton, bool useDefaultSkin = false)
		{
			// Same choice as SetRandomSkin, but returns the skin's Name.
			if (skeleton.Data.Skins.Items.Length > 1)
			{
				if (useDefaultSkin)
					return skeleton.Data.Skins.Items[UnityEngine.Random.Range(0, skeleton.Data.Skins.Items.Length)].Name;
				else
					return skeleton.Data.Skins.Items[UnityEngine.Random.Range(1, skeleton.Data.Skins.Items.Length)].Name;
			}
			else
				return skeleton.Data.DefaultSkin.Name;
		}

		public static Spine.Skin GetRandomSkin(this Skeleton skeleton, bool useDefaultSkin = false)
		{
			if (skeleton.Data.Skins.Items.Length > 1)
			{
				if (useDefaultSkin)
					return skeleton.Data.Skins.Items[UnityEngine.Random.Range(0, skeleton.Data.Skins.Items.Length)];
				else
					return skeleton.Data.Skins.Items[UnityEngine.Random.Range(1, skeleton.Data.Skins.Items.Length)];
			}
			else
				return skeleton.Data.DefaultSkin;
		}

		public static TrackEntry SetAnimationAtFrame(this Spine.AnimationState state, int trackIndex, string animationName, bool loop, float frame)
		{
			TrackEntry entry = state.SetAnimation(trackIndex, animationName, loop);
			// The given frame is clamped to 0..Duration and used as TrackTime, e.g. 5 on an
			// animation of duration 2 starts at 2.
			entry.TrackTime = Mathf.Clamp(frame, 0, entry.Animation.Duration);
			return entry;
		}

		public static TrackEntry SetAnimationAtRandomFrame(this Spine.AnimationState state, int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = state.SetAnimation(trackIndex, animationName, loop);
			// Float Range, so any time from 0 up to the full Duration can be picked.
			entry.TrackTime = UnityEngine.Random.Range(0, entry.Animation.Duration);
			return entry;
		}

		public static Transform TryGetChild(this Transform transform, int index)
		{
			// An index that is negative or past the last child gives null without calling
			// GetChild.
			if(index >= 0 && index < transform.childCount)
			{
				return transform.GetChild(index);
			}

			return null;
		}

		//Unity Documentations GetOrAddComponent for GameObjects
		public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
		{
			// An existing T is reused; a new one is added only when none is found.
			T component = gameObject.GetComponent<T>();
			if (component != null)
			{
				// it has the component
				return component;
			}

			return gameObject.AddComponent<T>();
		}
	}
}
