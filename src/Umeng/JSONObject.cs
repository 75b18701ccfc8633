/*
 * A JSON object node that stores named child JSONNodes in a dictionary and implements the JSONNode
 * members for keyed and positional access, removal, text output and binary serialization. Null
 * values are stored as JSONNull, and positional access and iteration follow the dictionary's
 * enumeration order. JSON.Parse only forwards to JSONNode.Parse.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Umeng
{
    public class JSONObject : JSONNode, IEnumerable
    {
        private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

        public JSONObject()
        {
        }

        public override JSONNodeType Tag { get { return JSONNodeType.Object; } }
        public override bool IsObject { get { return true; } }

        public override JSONNode this[string aKey]
        {
            get
            {
                // A missing key yields a JSONLazyCreator tied to this object and key instead of
                // null.
                if (m_Dict.ContainsKey(aKey))
                    return m_Dict[aKey];
                else
                    return new JSONLazyCreator(this, aKey);
            }
            set
            {
                if (value == null)
                    value = new JSONNull();
                if (m_Dict.ContainsKey(aKey))
                    m_Dict[aKey] = value;
                else
                    m_Dict.Add(aKey, value);
            }
        }

        public override JSONNode this[int aIndex]
        {
            get
            {
                // An out-of-range index returns null here, and the setter ignores it instead of
                // adding an entry.
                if (aIndex < 0 || aIndex >= m_Dict.Count)
                    return null;
                // ElementAt walks the dictionary, so positional access costs time in proportion to
                // the index.
                return m_Dict.ElementAt(aIndex).Value;
            }
            set
            {
                if (value == null)
                    value = new JSONNull();
                if (aIndex < 0 || aIndex >= m_Dict.Count)
                    return;
                string key = m_Dict.ElementAt(aIndex).Key;
                m_Dict[key] = value;
            }
        }

        public override int Count
        {
            get { return m_Dict.Count; }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            if (aItem == null)
                aItem = new JSONNull();
            // A null or empty key is stored under a fresh GUID string so the item is never
            // dropped; an existing key is overwritten.
            if (!string.IsNullOrEmpty(aKey))
            {
                if (m_Dict.ContainsKey(aKey))
                    m_Dict[aKey] = aItem;
                else
                    m_Dict.Add(aKey, aItem);
            }
            else
                m_Dict.Add(Guid.NewGuid().ToString(), aItem);
        }

        public override JSONNode Remove(string aKey)
        {
            // Returns the removed node, or null when the key is absent.
            if (!m_Dict.ContainsKey(aKey))
                return null;
            JSONNode tmp = m_Dict[aKey];
            m_Dict.Remove(aKey);
            return tmp;
        }

        public override JSONNode Remove(int aIndex)
        {
            if (aIndex < 0 || aIndex >= m_Dict.Count)
                return null;
            var item = m_Dict.ElementAt(aIndex);
            m_Dict.Remove(item.Key);
            return item.Value;
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            try
            {
                // First throws when no value compares equal with ==, and the catch turns that into
                // a null result; only the first match is removed.
                var item = m_Dict.Where(k => k.Value == aNode).First();
                m_Dict.Remove(item.Key);
                return aNode;
            }
            catch
            {
                return null;
            }
        }

        public override IEnumerable<JSONNode> Children
        {
            get
            {
                foreach (KeyValuePair<string, JSONNode> N in m_Dict)
                    yield return N.Value;
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (KeyValuePair<string, JSONNode> N in m_Dict)
                yield return N;
        }

        public override string ToString()
        {
            string tmp = "{";
            foreach (KeyValuePair<string, JSONNode> N in m_Dict)
            {
                // After "{" the length is 1, and any entry adds more than one character, so a
                // comma goes before every entry but the first; for example, a=1 and b=2 give
                // {"a":1, "b":2}.
                if (tmp.Length > 2)
                    tmp += ", ";
                tmp += "\"" + Escape(N.Key) + "\":" + N.Value.ToString();
            }
            tmp += "}";
            return tmp;
        }

        internal override string ToString(string aIndent, string aPrefix)
        {
            string tmp = "{ ";
            foreach (KeyValuePair<string, JSONNode> N in m_Dict)
            {
                // The same check works with the 2-character "{ " start; each entry goes on its own
                // line, indented by aPrefix plus aIndent, and the closing brace goes back to
                // aPrefix.
                if (tmp.Length > 3)
                    tmp += ", ";
                tmp += "\n" + aPrefix + aIndent + "\"" + Escape(N.Key) + "\" : ";
                tmp += N.Value.ToString(aIndent, aPrefix + aIndent);
            }
            tmp += "\n" + aPrefix + "}";
            return tmp;
        }
        public override void Serialize(System.IO.BinaryWriter aWriter)
        {
            // The layout is the Object tag byte, then the entry count as a 4-byte int, then each
            // key as a length-prefixed string followed by its value's own serialization.
            aWriter.Write((byte)JSONBinaryTag.Object);
            aWriter.Write(m_Dict.Count);
            foreach (string K in m_Dict.Keys)
            {
                aWriter.Write(K);
                m_Dict[K].Serialize(aWriter);
            }
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }

}
