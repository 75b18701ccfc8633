// Stand-in for SimpleJSON as Umeng's Unity plug-in carries it (namespace Umeng): the node base
// class that src's Umeng/JSONObject derives from, the null and lazy nodes it makes, and the
// parser, which hands on to System.Text.Json. In Unity SimpleJSON is compiled with the game, so
// src overrides its internal members: this library shares its internals with the game's assembly.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;

[assembly: InternalsVisibleTo("Game")]

namespace Umeng
{
    public enum JSONNodeType
    {
        Array = 1,
        Object = 2,
        String = 3,
        Number = 4,
        NullValue = 5,
        Boolean = 6,
        None = 7
    }

    public enum JSONBinaryTag
    {
        Object = 2,
        Value = 3
    }

    public abstract class JSONNode
    {
        public abstract JSONNodeType Tag { get; }

        public virtual bool IsObject
        {
            get { return false; }
        }

        public virtual JSONNode this[string aKey]
        {
            get { return null; }
            set { }
        }

        public virtual JSONNode this[int aIndex]
        {
            get { return null; }
            set { }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual IEnumerable<JSONNode> Children
        {
            get { yield break; }
        }

        public virtual void Add(string aKey, JSONNode aItem)
        {
        }

        public virtual JSONNode Remove(string aKey)
        {
            return null;
        }

        public virtual JSONNode Remove(int aIndex)
        {
            return null;
        }

        public virtual JSONNode Remove(JSONNode aNode)
        {
            return aNode;
        }

        internal virtual string ToString(string aIndent, string aPrefix)
        {
            return ToString();
        }

        /// <summary>
        /// A node other than an object is written as a value: its tag and its JSON text.
        /// </summary>
        public virtual void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Value);
            aWriter.Write(ToString());
        }

        /// <summary>
        /// The text of a JSON string without its quotes.
        /// </summary>
        internal static string Escape(string aText)
        {
            return JsonEncodedText.Encode(aText, JavaScriptEncoder.UnsafeRelaxedJsonEscaping).ToString();
        }

        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument document = JsonDocument.Parse(aJSON))
            {
                return new JSONParsed(document.RootElement.Clone());
            }
        }
    }

    /// <summary>
    /// A parsed node: a read-only view of System.Text.Json's element.
    /// </summary>
    class JSONParsed : JSONNode
    {
        readonly JsonElement element;

        public JSONParsed(JsonElement element)
        {
            this.element = element;
        }

        public override JSONNodeType Tag
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.Object: return JSONNodeType.Object;
                    case JsonValueKind.Array: return JSONNodeType.Array;
                    case JsonValueKind.String: return JSONNodeType.String;
                    case JsonValueKind.Number: return JSONNodeType.Number;
                    case JsonValueKind.True:
                    case JsonValueKind.False: return JSONNodeType.Boolean;
                    default: return JSONNodeType.NullValue;
                }
            }
        }

        public override bool IsObject
        {
            get { return element.ValueKind == JsonValueKind.Object; }
        }

        public override JSONNode this[string aKey]
        {
            get
            {
                if (IsObject && element.TryGetProperty(aKey, out JsonElement found)) return new JSONParsed(found);
                return new JSONLazyCreator(this, aKey);
            }
            set { }
        }

        public override JSONNode this[int aIndex]
        {
            get { return aIndex < 0 || aIndex >= Count ? null : Children.ElementAt(aIndex); }
            set { }
        }

        public override int Count
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
                int count = 0;
                if (IsObject)
                {
                    foreach (JsonProperty p in element.EnumerateObject()) count++;
                }
                return count;
            }
        }

        public override IEnumerable<JSONNode> Children
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement e in element.EnumerateArray()) yield return new JSONParsed(e);
                }
                else if (IsObject)
                {
                    foreach (JsonProperty p in element.EnumerateObject()) yield return new JSONParsed(p.Value);
                }
            }
        }

        public override string ToString()
        {
            return element.GetRawText();
        }
    }

    public class JSONNull : JSONNode
    {
        public override JSONNodeType Tag
        {
            get { return JSONNodeType.NullValue; }
        }

        public override string ToString()
        {
            return "null";
        }
    }

    /// <summary>
    /// What an object gives for a key it does not hold: no value. Nothing in src writes through it,
    /// so it does not keep where it was asked.
    /// </summary>
    public class JSONLazyCreator : JSONNode
    {
        public JSONLazyCreator(JSONNode aNode, string aKey)
        {
        }

        public override JSONNodeType Tag
        {
            get { return JSONNodeType.None; }
        }

        public override string ToString()
        {
            return "";
        }
    }
}
