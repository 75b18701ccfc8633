/*
 * Wraps the passed dictionary for typed lookup by name. A missing key gives null or default(T); a
 * stored value of another type makes the cast throw.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ValnoVik
{
	internal sealed class Params
	{
		Dictionary<string, object> m_ParamsDictionary = new Dictionary<string, object>();

		public Params(Dictionary<string, object> parametters)
		{
			m_ParamsDictionary = parametters;
		}

		public T Get<T>(string name) where T : class
		{
			if (m_ParamsDictionary.ContainsKey(name))
			{
				return (T)m_ParamsDictionary[name];
			}

			return null;
		}

		public T GetStruct<T>(string name) where T : struct
		{
			if (m_ParamsDictionary.ContainsKey(name))
			{
				return (T)m_ParamsDictionary[name];
			}

			return default(T);
		}
	}
}
