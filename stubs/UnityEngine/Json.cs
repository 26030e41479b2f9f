// Part of the stand-in for the game engine: the serialized-field rules and the JSON utility built on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	// The fields the engine serializes: public or [SerializeField], not static, readonly or
	// [NonSerialized], of a serializable type, declared below the engine's own base classes.
	internal static class Serialization
	{
		private static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] result;
			if (cache.TryGetValue(type, out result))
			{
				return result;
			}
			List<FieldInfo> fields = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				List<FieldInfo> declared = new List<FieldInfo>();
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && IsSerializable(f.FieldType))
					{
						declared.Add(f);
					}
				}
				fields.InsertRange(0, declared);
			}
			result = fields.ToArray();
			cache[type] = result;
			return result;
		}

		internal static bool IsSerializable(Type t)
		{
			Type element = ElementType(t);
			if (element != null)
			{
				return ElementType(element) == null && IsSerializable(element);
			}
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			return !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
		}

		// The element type of an array or a List<T>, else null.
		internal static Type ElementType(Type t)
		{
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 ? t.GetElementType() : null;
			}
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		// By the parameterless constructor, public or not, else without one.
		internal static object New(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return t.IsValueType ? Activator.CreateInstance(t) : (ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t));
		}

		internal static IList NewList(Type type, Type element, int count)
		{
			if (type.IsArray)
			{
				return Array.CreateInstance(element, count);
			}
			IList list = (IList)Activator.CreateInstance(type);
			for (int i = 0; i < count; i++)
			{
				list.Add(element.IsValueType ? Activator.CreateInstance(element) : null);
			}
			return list;
		}
	}

	// Works on the serialized fields; engine objects are left out, enums are numbers, a null string
	// is written as "" and a null list as [].
	public static class JsonUtility
	{
		public static string ToJson(object obj)
		{
			if (obj == null)
			{
				return string.Empty;
			}
			MemoryStream stream = new MemoryStream();
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions() { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				WriteObject(writer, obj, 0);
			}
			return System.Text.Encoding.UTF8.GetString(stream.ToArray());
		}

		private static bool IsData(Type type)
		{
			return !typeof(Object).IsAssignableFrom(Serialization.ElementType(type) ?? type);
		}

		private static void WriteObject(Utf8JsonWriter writer, object obj, int depth)
		{
			writer.WriteStartObject();
			foreach (FieldInfo f in Serialization.Fields(obj.GetType()))
			{
				// Engine object fields are skipped both when writing and when reading, whereas
				// Unity writes such a reference as an object holding its instance ID.
				if (IsData(f.FieldType))
				{
					writer.WritePropertyName(f.Name);
					WriteValue(writer, f.FieldType, f.GetValue(obj), depth);
				}
			}
			writer.WriteEndObject();
		}

		private static void WriteValue(Utf8JsonWriter writer, Type type, object value, int depth)
		{
			Type element = Serialization.ElementType(type);
			if (type == typeof(string))
			{
				writer.WriteStringValue((string)value ?? string.Empty);
			}
			else if (type == typeof(bool))
			{
				writer.WriteBooleanValue((bool)value);
			}
			else if (type == typeof(float))
			{
				writer.WriteNumberValue((float)value);
			}
			else if (type == typeof(double))
			{
				writer.WriteNumberValue((double)value);
			}
			else if (type.IsPrimitive || type.IsEnum)
			{
				writer.WriteNumberValue(System.Convert.ToInt64(value));
			}
			else if (element != null)
			{
				writer.WriteStartArray();
				foreach (object item in (IList)value ?? new object[0])
				{
					WriteValue(writer, element, item, depth);
				}
				writer.WriteEndArray();
			}
			else if (value == null || depth > 10)
			{
				// A null nested object is written as null, whereas Unity's serializer keeps no
				// nulls for such classes and writes one with default values.
				writer.WriteNullValue();
			}
			else
			{
				WriteObject(writer, value, depth + 1);
			}
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

		// Keys that match no field are ignored; fields without a key keep their defaults.
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json))
			{
				throw new ArgumentException("JSON parse error: The document is empty.");
			}
			JsonObject node;
			try
			{
				node = JsonNode.Parse(json) as JsonObject;
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message);
			}
			if (node == null)
			{
				throw new ArgumentException("JSON must represent an object type.");
			}
			object obj = Serialization.New(type);
			Fill(node, obj);
			return obj;
		}

		private static void Fill(JsonObject node, object obj)
		{
			foreach (FieldInfo f in Serialization.Fields(obj.GetType()))
			{
				JsonNode value;
				object result;
				if (IsData(f.FieldType) && node.TryGetPropertyValue(f.Name, out value) && TryRead(value, f.FieldType, out result))
				{
					f.SetValue(obj, result);
				}
			}
		}

		// False when the JSON holds something of another kind.
		private static bool TryRead(JsonNode node, Type type, out object result)
		{
			result = null;
			JsonValueKind kind = node == null ? JsonValueKind.Null : node.GetValueKind();
			Type element = Serialization.ElementType(type);
			if (kind == JsonValueKind.Null)
			{
				return !type.IsValueType;
			}
			if (type == typeof(string))
			{
				result = kind == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
			}
			else if (type == typeof(bool))
			{
				result = kind == JsonValueKind.True;
				return kind == JsonValueKind.True || kind == JsonValueKind.False;
			}
			else if (type.IsPrimitive || type.IsEnum)
			{
				if (kind != JsonValueKind.Number)
				{
					return false;
				}
				long whole;
				double d = node.GetValue<double>();
				object number = type == typeof(float) || type == typeof(double) ? (object)d : (node.AsValue().TryGetValue<long>(out whole) ? whole : (long)d);
				result = type.IsEnum ? Enum.ToObject(type, number) : System.Convert.ChangeType(number, type);
			}
			else if (element != null)
			{
				JsonArray array = node as JsonArray;
				if (array == null)
				{
					return false;
				}
				IList list = Serialization.NewList(type, element, array.Count);
				for (int i = 0; i < array.Count; i++)
				{
					object item;
					if (TryRead(array[i], element, out item) && item != null)
					{
						list[i] = item;
					}
				}
				result = list;
			}
			else
			{
				if (!(node is JsonObject))
				{
					return false;
				}
				result = Serialization.New(type);
				Fill((JsonObject)node, result);
			}
			return true;
		}
	}
}
