// Stand-in for the SimpleJSON plug-in: a small working replacement written from its caller in src/
// (ColorHelper.cs). Parsing is handed on to System.Text.Json; a node reads its members by name, gives
// its text as Value, and enumerates as key/value pairs (an array's keys are its indices).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode : IEnumerable<KeyValuePair<string, JSONNode>>
    {
        readonly JsonNode node;

        protected JSONNode(JsonNode node)
        {
            this.node = node;
        }

        static JSONNode Wrap(JsonNode node)
        {
            if (node == null) return null;
            return node is JsonArray ? new JSONArray(node) : new JSONNode(node);
        }

        public static JSONNode Parse(string json)
        {
            return Wrap(JsonNode.Parse(json));
        }

        /// <summary>The member of that name of an object node; null when there is none.</summary>
        public JSONNode this[string key]
        {
            get { return node is JsonObject obj && obj.TryGetPropertyValue(key, out JsonNode member) ? Wrap(member) : null; }
        }

        /// <summary>A string's text, or a number's or literal's JSON text; empty for objects and arrays.</summary>
        public string Value
        {
            get
            {
                if (!(node is JsonValue value)) return string.Empty;
                return value.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : value.ToJsonString();
            }
        }

        public JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            if (node is JsonObject obj)
            {
                foreach (KeyValuePair<string, JsonNode> member in obj)
                    yield return new KeyValuePair<string, JSONNode>(member.Key, Wrap(member.Value));
            }
            else if (node is JsonArray array)
            {
                for (int i = 0; i < array.Count; i++)
                    yield return new KeyValuePair<string, JSONNode>(i.ToString(CultureInfo.InvariantCulture), Wrap(array[i]));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonNode node) : base(node)
        {
        }
    }
}
