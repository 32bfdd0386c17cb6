// Stand-in for the SimpleJSON library: JSON.Parse, JSONNode and JSONArray over System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON {

	/// <summary>A node of a parsed document; a missing key or index gives an empty node.</summary>
	public class JSONNode : IEnumerable {
		protected JsonElement element;
		protected bool exists;

		internal JSONNode(JsonElement element, bool exists) {
			this.element = element;
			this.exists = exists;
		}

		public JSONNode this[int index] {
			get {
				bool ok = exists && element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength();
				// A missing index or key gives a node that is never null here. SimpleJSON's
				// placeholder for one compares equal to null.
				return ok ? Wrap(element[index]) : new JSONNode(default(JsonElement), false);
			}
		}

		public JSONNode this[string key] {
			get {
				JsonElement child = default(JsonElement);
				bool ok = exists && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child);
				return ok ? Wrap(child) : new JSONNode(default(JsonElement), false);
			}
		}

		static JSONNode Wrap(JsonElement e) { return e.ValueKind == JsonValueKind.Array ? new JSONArray(e) : new JSONNode(e, true); }

		public string Value {
			get {
				if (!exists) return string.Empty;
				switch (element.ValueKind) {
				case JsonValueKind.String: return element.GetString();
				case JsonValueKind.Null: return string.Empty;
				case JsonValueKind.True: return "true";
				case JsonValueKind.False: return "false";
				}
				return element.GetRawText();
			}
		}

		public float AsFloat { get { float f; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f; } }
		/// <summary>
		/// The float value is truncated, so "2.7" gives 2. SimpleJSON's AsInt parses an integer
		/// only and gives 0 for that text.
		/// </summary>
		public int AsInt { get { return (int)AsFloat; } }
		public bool AsBool { get { bool b; return bool.TryParse(Value, out b) ? b : Value.Length > 0; } }
		public JSONArray AsArray { get { return this as JSONArray; } }

		public int Count {
			get {
				if (!exists) return 0;
				if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
				return element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Count() : 0;
			}
		}

		public IEnumerator GetEnumerator() {
			List<JSONNode> nodes = new List<JSONNode>();
			if (exists && element.ValueKind == JsonValueKind.Array) nodes.AddRange(element.EnumerateArray().Select(Wrap));
			else if (exists && element.ValueKind == JsonValueKind.Object) nodes.AddRange(element.EnumerateObject().Select(p => Wrap(p.Value)));
			return nodes.GetEnumerator();
		}

		public static implicit operator string(JSONNode node) { return node == null ? null : node.Value; }
		public override string ToString() { return exists ? element.GetRawText() : string.Empty; }
	}

	public class JSONArray : JSONNode {
		internal JSONArray(JsonElement element) : base(element, true) { }
	}

	public static class JSON {
		public static JSONNode Parse(string text) {
			using (JsonDocument doc = JsonDocument.Parse(text)) {
				JsonElement root = doc.RootElement.Clone();
				return root.ValueKind == JsonValueKind.Array ? new JSONArray(root) : new JSONNode(root, true);
			}
		}
	}
}
