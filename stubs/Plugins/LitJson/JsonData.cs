// Stand-in for LitJson.JsonData (LitJson plug-in): a JSON value over a Newtonsoft JToken; an object reads as a
// non-generic IDictionary whose values are JsonData (null for JSON null); ToString gives a plain value's text.
using System;
using System.Collections;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
	public class JsonData : IDictionary
	{
		JToken token;

		public JsonData()
		{
		}

		public JsonData(JToken token)
		{
			this.token = token;
		}

		JObject Object {
			get { return (JObject)token; }
		}

		Hashtable Table {
			get {
				Hashtable table = new Hashtable();
				foreach (JProperty property in Object.Properties())
					table[property.Name] = this[property.Name];
				return table;
			}
		}

		public object this[object key] {
			get {
				JToken value = Object[(string)key];
				return value == null || value.Type == JTokenType.Null ? null : new JsonData(value);
			}
			set { Object[(string)key] = value == null ? JValue.CreateNull() : ((JsonData)value).token; }
		}

		// A blank JsonData (new JsonData()) writes nothing, as in LitJson.
		public string ToJson()
		{
			return token == null ? "" : token.ToString(Formatting.None);
		}

		public override string ToString()
		{
			JValue value = token as JValue;
			if (value == null)
				return "JsonData " + (token == null ? "" : token.Type.ToString().ToLowerInvariant());
			return Convert.ToString(value.Value, CultureInfo.InvariantCulture);
		}

		public bool Contains(object key)
		{
			return Object.ContainsKey((string)key);
		}

		public void Add(object key, object value)
		{
			this[key] = value;
		}

		public void Remove(object key)
		{
			Object.Remove((string)key);
		}

		public void Clear()
		{
			Object.RemoveAll();
		}

		public ICollection Keys { get { return Table.Keys; } }
		public ICollection Values { get { return Table.Values; } }
		public int Count { get { return Object.Count; } }
		public bool IsFixedSize { get { return false; } }
		public bool IsReadOnly { get { return false; } }
		public bool IsSynchronized { get { return false; } }
		public object SyncRoot { get { return this; } }
		public void CopyTo(Array array, int index) { Table.CopyTo(array, index); }
		public IDictionaryEnumerator GetEnumerator() { return Table.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
