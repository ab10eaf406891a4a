/*
 * Parses JSON text whose top level is an array and builds one T per element. Bind converts each
 * value recursively by reflection, choosing by the target type in a fixed order: null, string,
 * array, enum, bool, primitive, a class taking one constructor argument, then an object. For an
 * object, its instance fields, public or not, are filled from keys of the same name.
 */
using System;
using System.Globalization;
using System.Reflection;
using calmeno.json;

/// <summary>
/// JSON の配列を T の配列にする。要素のオブジェクトのキーを T のフィールド名 (public でないものも) として値を入れる。
/// </summary>
public class JsonDataBindingImpl<T> where T : new()
{
	public T[] Data;

	public JsonDataBindingImpl(string text)
	{
		JsonData json = JsonParser.Parse(text);
		Data = new T[json.Count];
		for (int i = 0; i < Data.Length; i++)
		{
			Data[i] = (T)Bind(typeof(T), json[i]);
		}
	}

	private static object Bind(Type type, JsonData json)
	{
		if (json.IsNull)
		{
			// JSON null gives the default for value types, such as 0 or false, and null for
			// anything else.
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}
		if (type == typeof(string))
		{
			return (string)json;
		}
		if (type.IsArray)
		{
			Type elem = type.GetElementType();
			Array arr = Array.CreateInstance(elem, json.Count);
			for (int i = 0; i < arr.Length; i++)
			{
				arr.SetValue(Bind(elem, json[i]), i);
			}
			return arr;
		}
		if (type.IsEnum)
		{
			if (json.IsString)
			{
				return Enum.Parse(type, (string)json);
			}
			return Enum.ToObject(type, Bind(Enum.GetUnderlyingType(type), json));
		}
		if (type == typeof(bool))
		{
			return (bool)json;
		}
		if (type.IsPrimitive)
		{
			// Float JSON is read as double, integer JSON as int and anything else as string, then
			// ChangeType converts it. For example, 2.7 bound to an int field rounds to 3.
			object num = json.IsFloat ? (object)(double)json : json.IsInteger ? (object)(int)json : (string)json;
			return Convert.ChangeType(num, type, CultureInfo.InvariantCulture);
		}
		if (!json.IsObject)
		{
			// 値ひとつから作るクラス (ConstValuePaser<T>)
			ConstructorInfo ctor = Array.Find(type.GetConstructors(), c => c.GetParameters().Length == 1);
			return ctor.Invoke(new object[] { Bind(ctor.GetParameters()[0].ParameterType, json) });
		}
		object obj = Activator.CreateInstance(type);
		foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
		{
			// A field whose key gives null keeps the value it had when the object was created.
			JsonData value = json[field.Name];
			if (value != null)
			{
				field.SetValue(obj, Bind(field.FieldType, value));
			}
		}
		return obj;
	}
}
