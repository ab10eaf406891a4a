// Stand-in for the UCSS plug-in's AMF encoding: the body the UCSS stand-in and the server stand-in
// (stubs/GameServer) exchange. JSON; an object is tagged with its class's simple name in "__class"
// and carries its public fields and settable properties; enums are numbers, dictionaries plain objects,
// DateTime a "yyyy-MM-dd HH:mm:ss" string (local time; Unix seconds are read too).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using LitJson;

public static class UcssCodec
{
	public const string ClassKey = "__class";

	static readonly Dictionary<string, Type> types = new Dictionary<string, Type> ();

	public static string Encode (object value)
	{
		var writer = new JsonWriter ();
		writer.Validate = false;
		Write (writer, value);
		return writer.ToString ();
	}

	/// <summary>Decodes a body (a JSON object or array): tagged objects become the loaded class of that name.</summary>
	public static object Decode (string json)
	{
		var reader = new JsonReader (json);
		reader.Read ();
		return ToType (ReadValue (reader), typeof(object));
	}

	/// <summary>Converts a decoded value (or a value read from an untyped container) to the given type.</summary>
	public static object ToType (object raw, Type type)
	{
		if (raw == null) {
			return type.IsValueType && Nullable.GetUnderlyingType (type) == null ? Activator.CreateInstance (type) : null;
		}
		type = Nullable.GetUnderlyingType (type) ?? type;
		var dict = raw as Dictionary<string, object>;
		var list = raw as List<object>;
		if (dict != null) {
			object tag;
			Type tagged = dict.TryGetValue (ClassKey, out tag) ? FindType (tag as string) : null;
			if (tagged != null && type.IsAssignableFrom (tagged)) {
				return ToObject (dict, tagged);
			}
			if (type == typeof(object) || type.IsAssignableFrom (typeof(Dictionary<string, object>))) {
				var d = new Dictionary<string, object> ();
				foreach (var kv in dict) {
					d [kv.Key] = ToType (kv.Value, typeof(object));
				}
				return d;
			}
			if (typeof(IDictionary).IsAssignableFrom (type)) {
				Type[] kvTypes = type.IsGenericType ? type.GetGenericArguments () : new[] { typeof(string), typeof(object) };
				var d = (IDictionary)Activator.CreateInstance (type);
				foreach (var kv in dict) {
					d [ToType (kv.Key, kvTypes [0])] = ToType (kv.Value, kvTypes [1]);
				}
				return d;
			}
			return ToObject (dict, type);
		}
		if (list != null) {
			if (type == typeof(object) || type.IsArray) {
				Type elem = type.IsArray ? type.GetElementType () : typeof(object);
				Array a = Array.CreateInstance (elem, list.Count);
				for (int i = 0; i < list.Count; i++) {
					a.SetValue (ToType (list [i], elem), i);
				}
				return a;
			}
			Type itemType = type.IsGenericType ? type.GetGenericArguments () [0] : typeof(object);
			var l = (IList)Activator.CreateInstance (type);
			foreach (var item in list) {
				l.Add (ToType (item, itemType));
			}
			return l;
		}
		if (type.IsInstanceOfType (raw)) {
			return raw;
		}
		if (type.IsEnum) {
			return raw is string ? Enum.Parse (type, (string)raw) : Enum.ToObject (type, Convert.ToInt64 (raw, CultureInfo.InvariantCulture));
		}
		if (type == typeof(DateTime)) {	// "yyyy-MM-dd HH:mm:ss" local time, or Unix seconds
			return raw is string ? DateTime.Parse ((string)raw, CultureInfo.InvariantCulture)
				: DateTimeOffset.FromUnixTimeSeconds (Convert.ToInt64 (raw, CultureInfo.InvariantCulture)).LocalDateTime;
		}
		return Convert.ChangeType (raw, type, CultureInfo.InvariantCulture);
	}

	static object ToObject (Dictionary<string, object> dict, Type type)
	{
		object o = type.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
			? Activator.CreateInstance (type, true)
			: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject (type);
		foreach (var kv in dict) {
			FieldInfo f = type.GetField (kv.Key, BindingFlags.Instance | BindingFlags.Public);
			if (f != null) {
				f.SetValue (o, ToType (kv.Value, f.FieldType));
				continue;
			}
			PropertyInfo p = type.GetProperty (kv.Key, BindingFlags.Instance | BindingFlags.Public);
			if (p != null && p.GetSetMethod () != null && p.GetIndexParameters ().Length == 0) {
				p.SetValue (o, ToType (kv.Value, p.PropertyType));
			}
		}
		return o;
	}

	static Type FindType (string name)
	{
		if (name == null) {
			return null;
		}
		lock (types) {
			Type t;
			if (types.TryGetValue (name, out t)) {
				return t;
			}
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies ()) {
				string asmName = asm.GetName ().Name;
				if (asmName.StartsWith ("System") || asmName.StartsWith ("Microsoft")) {
					continue;
				}
				Type[] all;
				try {
					all = asm.GetTypes ();
				} catch (ReflectionTypeLoadException e) {
					all = e.Types;
				}
				foreach (Type c in all) {
					if (c != null && c.Name == name && !c.IsGenericTypeDefinition && !c.IsAbstract) {
						t = c;
						break;
					}
				}
				if (t != null) {
					break;
				}
			}
			if (t != null) {
				types [name] = t;
			}
			return t;
		}
	}

	// Reads one value at the reader's current token: objects as Dictionary<string,object> (keeping
	// "__class"), arrays as List<object>, numbers as int, long or double.
	static object ReadValue (JsonReader reader)
	{
		switch (reader.Token) {
		case JsonToken.ObjectStart:
			var dict = new Dictionary<string, object> ();
			while (reader.Read () && reader.Token == JsonToken.PropertyName) {
				string key = (string)reader.Value;
				reader.Read ();
				dict [key] = ReadValue (reader);
			}
			return dict;
		case JsonToken.ArrayStart:
			var list = new List<object> ();
			while (reader.Read () && reader.Token != JsonToken.ArrayEnd) {
				list.Add (ReadValue (reader));
			}
			return list;
		case JsonToken.Null:
			return null;
		default:
			return reader.Value;
		}
	}

	static void Write (JsonWriter w, object value)
	{
		if (value == null) {
			w.Write ((string)null);
		} else if (value is string || value is char) {
			w.Write (value.ToString ());
		} else if (value is bool) {
			w.Write ((bool)value);
		} else if (value is Enum) {
			w.Write (Convert.ToInt64 (value, CultureInfo.InvariantCulture));
		} else if (value is double || value is float || value is decimal) {
			w.Write (double.Parse (Convert.ToString (value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
		} else if (value is ulong) {
			w.Write ((ulong)value);
		} else if (value.GetType ().IsPrimitive) {
			w.Write (Convert.ToInt64 (value, CultureInfo.InvariantCulture));
		} else if (value is DateTime) {
			w.Write (((DateTime)value).ToString ("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
		} else if (value is IDictionary) {
			w.WriteObjectStart ();
			foreach (DictionaryEntry e in (IDictionary)value) {
				w.WritePropertyName (Convert.ToString (e.Key, CultureInfo.InvariantCulture));
				Write (w, e.Value);
			}
			w.WriteObjectEnd ();
		} else if (value is IEnumerable) {
			w.WriteArrayStart ();
			foreach (object item in (IEnumerable)value) {
				Write (w, item);
			}
			w.WriteArrayEnd ();
		} else {
			Type type = value.GetType ();
			w.WriteObjectStart ();
			w.WritePropertyName (ClassKey);
			w.Write (type.Name);
			foreach (FieldInfo f in type.GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				w.WritePropertyName (f.Name);
				Write (w, f.GetValue (value));
			}
			foreach (PropertyInfo p in type.GetProperties (BindingFlags.Instance | BindingFlags.Public)) {
				if (p.GetSetMethod () != null && p.GetGetMethod () != null && p.GetIndexParameters ().Length == 0) {
					w.WritePropertyName (p.Name);
					Write (w, p.GetValue (value));
				}
			}
			w.WriteObjectEnd ();
		}
	}
}
