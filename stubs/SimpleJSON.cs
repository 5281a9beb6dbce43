// Replacement for SimpleJSON: only the members RequestDataModel calls; System.Text.Json does the escaping.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly string _value;

        protected JSONNode(string value)
        {
            _value = value;
        }

        public static implicit operator JSONNode(string value)
        {
            return new JSONNode(value);
        }

        public override string ToString()
        {
            return JsonSerializer.Serialize(_value);
        }
    }

    public class JSONObject : JSONNode
    {
        private readonly Dictionary<string, JSONNode> _items = new Dictionary<string, JSONNode>();

        public JSONObject() : base(null)
        {
        }

        /// <summary>
        /// Only a setter here; SimpleJSON's indexer also reads a value back.
        /// </summary>
        public JSONNode this[string key]
        {
            set => _items[key] = value;
        }

        public override string ToString()
        {
            return "{" + string.Join(",", _items.Select(p => JsonSerializer.Serialize(p.Key) + ":" + p.Value)) + "}";
        }
    }
}
