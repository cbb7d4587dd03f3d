/*
 * Stores one save file as a dictionary of int slots. Each setter overwrites its slot, and the
 * getters convert between types: GetInt parses strings, and GetString turns ints into text.
 * WriteToJson and the JSON constructor convert to and from JSON, recursing into nested objects.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace VELVADOR.Save_Data
{
    /// <summary>
    /// One save file: int-keyed slots holding ints, strings or nested objects. Stored as JSON with
    /// the keys written as decimal strings.
    /// </summary>
    public class SyncDataObject
    {
        /// <summary>
        /// The slots only ever hold int, string or SyncDataObject, because the three setters and
        /// Read only store those types.
        /// </summary>
        private Dictionary<int, object> _values = new Dictionary<int, object>();

        public SyncDataObject() { }

        public SyncDataObject(string json)
        {
            // Parse throws on malformed JSON, and Read then throws unless the root value is an
            // object.
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                Read(doc.RootElement);
            }
        }

        public void SetValue(int key, int value) { _values[key] = value; }
        public void SetValue(int key, string value) { _values[key] = value; }
        public void SetValue(int key, SyncDataObject value) { _values[key] = value; }

        public int GetInt(int key)
        {
            if (!_values.TryGetValue(key, out object value))
                return 0;
            if (value is int i)
                return i;
            // A missing slot, a nested object or text that is not a number all give 0. For
            // example, "42" gives 42 and "abc" gives 0.
            return value is string s && int.TryParse(s, out int parsed) ? parsed : 0;
        }

        public string GetString(int key)
        {
            if (!_values.TryGetValue(key, out object value))
                return null;
            if (value is int i)
                return IntToString.Get(i);
            return value as string;
        }

        public bool TryGetSyncObject(int key, out SyncDataObject value)
        {
            // The result of TryGetValue can be ignored here. A missing key leaves obj null, and
            // the as-cast also gives null for int and string slots.
            _values.TryGetValue(key, out object obj);
            value = obj as SyncDataObject;
            return value != null;
        }

        /// <summary>
        /// Every object-valued slot, copied into a new T; the slot keys are dropped.
        /// </summary>
        public List<T> GetUnorderedList<T>() where T : SyncDataObject, new()
        {
            List<T> list = new List<T>();
            foreach (object value in _values.Values)
            {
                if (value is SyncDataObject obj)
                {
                    T item = new T();
                    // Each new T gets a shallow copy of the slot's dictionary. Objects nested
                    // inside it are shared with this file, not copied. The order of the list
                    // follows the dictionary's enumeration.
                    item._values = new Dictionary<int, object>(obj._values);
                    list.Add(item);
                }
            }
            return list;
        }

        public bool IsEmpty()
        {
            return _values.Count == 0;
        }

        public string WriteToJson()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // Disposing the writer flushes it, so all the bytes are already in the stream
                // before ToArray runs.
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
                {
                    Write(writer);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private void Write(Utf8JsonWriter writer)
        {
            writer.WriteStartObject();
            foreach (KeyValuePair<int, object> entry in _values)
            {
                // For example, slot 3 holding 7 and slot 5 holding "a" are written as
                // {"3":7,"5":"a"}.
                writer.WritePropertyName(IntToString.Get(entry.Key));
                if (entry.Value is int i)
                    writer.WriteNumberValue(i);
                else if (entry.Value is SyncDataObject obj)
                    obj.Write(writer);
                else
                    writer.WriteStringValue((string)entry.Value);
            }
            writer.WriteEndObject();
        }

        private void Read(JsonElement element)
        {
            foreach (JsonProperty property in element.EnumerateObject())
            {
                // int.Parse throws on a property name that is not an integer, such as {"a":1}.
                int key = int.Parse(property.Name);
                // JSON arrays, true, false and null match no case and are dropped without making a
                // slot.
                switch (property.Value.ValueKind)
                {
                    // GetInt32 throws for 1.5 or 3000000000, since only whole numbers in int range
                    // fit.
                    case JsonValueKind.Number: _values[key] = property.Value.GetInt32(); break;
                    case JsonValueKind.String: _values[key] = property.Value.GetString(); break;
                    case JsonValueKind.Object:
                        SyncDataObject obj = new SyncDataObject();
                        obj.Read(property.Value);
                        _values[key] = obj;
                        break;
                }
            }
        }
    }
}
