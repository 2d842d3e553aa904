// Replacement for the Siaqodb object database: turns stored objects into JSON records and back.
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Sqo
{
	/// <summary>
	/// A record is the JSON object of an entity's public instance fields and public settable
	/// properties (static and get-only members are skipped). Nested objects are written inline;
	/// collections become JSON arrays and are read back as arrays, or lists where the member's
	/// type needs one. Objects are made without running a constructor that takes arguments: a
	/// parameterless constructor runs when the type has one (so field initializers fill members a
	/// record lacks), otherwise the object starts uninitialized. Reading always makes new objects,
	/// so every read is a deep copy.
	/// </summary>
	internal static class SqoSerializer
	{
		const int MaxDepth = 64;
		
		internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions
		{
			IncludeFields = true,
			NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
		};
		
		static readonly JsonWriterOptions writerOptions = new JsonWriterOptions
		{
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			Indented = false
		};
		
		static readonly ConcurrentDictionary<Type, MemberInfo[]> members = new ConcurrentDictionary<Type, MemberInfo[]>();
		static readonly ConcurrentDictionary<Type, MemberInfo> oids = new ConcurrentDictionary<Type, MemberInfo>();
		
		/// <summary>
		/// The record of an object, as a self-contained (cloned) JSON element.
		/// </summary>
		internal static JsonElement ToRecord(object obj)
		{
			return Write(delegate (Utf8JsonWriter writer)
			{
				WriteValue(writer, obj, 0);
			});
		}
		
		/// <summary>
		/// A copy of the record with the named members taken from the object and the others kept.
		/// </summary>
		internal static JsonElement MergeRecord(JsonElement record, object obj, string[] names)
		{
			Type type = obj.GetType();
			Dictionary<string, MemberInfo> chosen = new Dictionary<string, MemberInfo>(StringComparer.Ordinal);
			foreach (string name in names)
			{
				MemberInfo member = FindMember(type, name);
				if (member == null)
				{
					throw new ArgumentException("Siaqodb: " + type.FullName + " has no public field or settable property named '" + name + "'", "fieldNames");
				}
				chosen[name] = member;
			}
			return Write(delegate (Utf8JsonWriter writer)
			{
				writer.WriteStartObject();
				foreach (JsonProperty property in record.EnumerateObject())
				{
					if (chosen.ContainsKey(property.Name))
					{
						continue;
					}
					property.WriteTo(writer);
				}
				foreach (KeyValuePair<string, MemberInfo> pair in chosen)
				{
					writer.WritePropertyName(pair.Key);
					WriteValue(writer, GetValue(pair.Value, obj), 1);
				}
				writer.WriteEndObject();
			});
		}
		
		/// <summary>
		/// A new object of the type made from a record.
		/// </summary>
		internal static object FromRecord(JsonElement record, Type type)
		{
			return ReadValue(record, type, 0);
		}
		
		/// <summary>
		/// The record's OID, read without building the object.
		/// </summary>
		internal static int OidOfRecord(JsonElement record)
		{
			JsonElement oid;
			if (record.ValueKind != JsonValueKind.Object || !record.TryGetProperty("OID", out oid) || oid.ValueKind != JsonValueKind.Number)
			{
				throw new JsonException("Siaqodb: a stored record has no numeric OID");
			}
			return oid.GetInt32();
		}
		
		internal static int GetOid(object obj)
		{
			return (int)GetValue(OidMember(obj.GetType()), obj);
		}
		
		internal static void SetOid(object obj, int oid)
		{
			SetValue(OidMember(obj.GetType()), obj, oid);
		}
		
		/// <summary>
		/// The public int field or settable property named OID that every stored type needs.
		/// </summary>
		static MemberInfo OidMember(Type type)
		{
			MemberInfo member = oids.GetOrAdd(type, delegate (Type t)
			{
				MemberInfo found = FindMember(t, "OID");
				return found != null && MemberType(found) == typeof(int) ? found : null;
			});
			if (member == null)
			{
				throw new ArgumentException("Siaqodb: " + type.FullName + " has no public int OID field or settable property");
			}
			return member;
		}
		
		static JsonElement Write(Action<Utf8JsonWriter> write)
		{
			ArrayBufferWriter<byte> buffer = new ArrayBufferWriter<byte>();
			using (Utf8JsonWriter writer = new Utf8JsonWriter(buffer, writerOptions))
			{
				write(writer);
			}
			using (JsonDocument document = JsonDocument.Parse(buffer.WrittenMemory))
			{
				return document.RootElement.Clone();
			}
		}
		
		static void WriteValue(Utf8JsonWriter writer, object value, int depth)
		{
			if (depth > MaxDepth)
			{
				throw new InvalidOperationException("Siaqodb: objects nested more than " + MaxDepth + " deep (a reference cycle?)");
			}
			if (value == null)
			{
				writer.WriteNullValue();
				return;
			}
			Type type = value.GetType();
			if (IsLeaf(type))
			{
				JsonSerializer.Serialize(writer, value, type, Options);
				return;
			}
			if (value is IDictionary)
			{
				throw new NotSupportedException("Siaqodb: dictionaries are not stored (" + type.FullName + ")");
			}
			IEnumerable items = value as IEnumerable;
			if (items != null)
			{
				writer.WriteStartArray();
				foreach (object item in items)
				{
					WriteValue(writer, item, depth + 1);
				}
				writer.WriteEndArray();
				return;
			}
			writer.WriteStartObject();
			foreach (MemberInfo member in MembersOf(type))
			{
				writer.WritePropertyName(member.Name);
				WriteValue(writer, GetValue(member, value), depth + 1);
			}
			writer.WriteEndObject();
		}
		
		static object ReadValue(JsonElement element, Type type, int depth)
		{
			if (depth > MaxDepth)
			{
				throw new JsonException("Siaqodb: a stored record is nested more than " + MaxDepth + " deep");
			}
			Type underlying = Nullable.GetUnderlyingType(type);
			if (element.ValueKind == JsonValueKind.Null)
			{
				return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
			}
			if (IsLeaf(underlying ?? type) || type == typeof(object))
			{
				return element.Deserialize(type, Options);
			}
			Type itemType = ItemTypeOf(type);
			if (itemType != null)
			{
				if (element.ValueKind != JsonValueKind.Array)
				{
					throw new JsonException("Siaqodb: expected an array for " + type.FullName);
				}
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(ReadValue(item, itemType, depth + 1));
				}
				return MakeCollection(type, itemType, list);
			}
			if (element.ValueKind != JsonValueKind.Object)
			{
				throw new JsonException("Siaqodb: expected an object for " + type.FullName);
			}
			if (type.IsAbstract || type.IsInterface)
			{
				throw new NotSupportedException("Siaqodb: cannot make an instance of " + type.FullName);
			}
			object obj = NewInstance(type);
			foreach (JsonProperty property in element.EnumerateObject())
			{
				MemberInfo member = FindMember(type, property.Name);
				if (member != null)
				{
					SetValue(member, obj, ReadValue(property.Value, MemberType(member), depth + 1));
				}
			}
			return obj;
		}
		
		static object NewInstance(Type type)
		{
			if (type.IsValueType)
			{
				return Activator.CreateInstance(type);
			}
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor != null)
			{
				return ctor.Invoke(null);
			}
			return RuntimeHelpers.GetUninitializedObject(type);
		}
		
		/// <summary>
		/// An array when the member's type takes one (T[], IEnumerable, IList, ICollection,
		/// IReadOnlyList...), else a List, else the member's own collection type filled by Add.
		/// </summary>
		static object MakeCollection(Type type, Type itemType, IList list)
		{
			Type arrayType = itemType.MakeArrayType();
			if (type.IsAssignableFrom(arrayType))
			{
				Array array = Array.CreateInstance(itemType, list.Count);
				list.CopyTo(array, 0);
				return array;
			}
			if (type.IsAssignableFrom(list.GetType()))
			{
				return list;
			}
			MethodInfo add = type.GetMethod("Add", new Type[] { itemType });
			if (!type.IsAbstract && !type.IsInterface && add != null && type.GetConstructor(Type.EmptyTypes) != null)
			{
				object collection = Activator.CreateInstance(type);
				foreach (object item in list)
				{
					add.Invoke(collection, new object[] { item });
				}
				return collection;
			}
			throw new NotSupportedException("Siaqodb: cannot rebuild a collection of type " + type.FullName);
		}
		
		static Type ItemTypeOf(Type type)
		{
			if (type == typeof(string))
			{
				return null;
			}
			if (type.IsArray)
			{
				return type.GetElementType();
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
			{
				return type.GetGenericArguments()[0];
			}
			foreach (Type face in type.GetInterfaces())
			{
				if (face.IsGenericType && face.GetGenericTypeDefinition() == typeof(IEnumerable<>))
				{
					return face.GetGenericArguments()[0];
				}
			}
			if (typeof(IEnumerable).IsAssignableFrom(type))
			{
				return typeof(object);
			}
			return null;
		}
		
		static bool IsLeaf(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
				|| type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan)
				|| type == typeof(Guid);
		}
		
		/// <summary>
		/// Public instance fields, then public properties with a public getter
		/// and setter and no index; a name hidden by a derived member counts once.
		/// </summary>
		static MemberInfo[] MembersOf(Type type)
		{
			return members.GetOrAdd(type, delegate (Type t)
			{
				List<MemberInfo> list = new List<MemberInfo>();
				HashSet<string> names = new HashSet<string>(StringComparer.Ordinal);
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (names.Add(field.Name))
					{
						list.Add(field);
					}
				}
				foreach (PropertyInfo property in t.GetProperties(BindingFlags.Instance | BindingFlags.Public))
				{
					if (property.GetIndexParameters().Length == 0 && property.GetGetMethod() != null
						&& property.GetSetMethod() != null && names.Add(property.Name))
					{
						list.Add(property);
					}
				}
				return list.ToArray();
			});
		}
		
		static MemberInfo FindMember(Type type, string name)
		{
			foreach (MemberInfo member in MembersOf(type))
			{
				if (member.Name == name)
				{
					return member;
				}
			}
			return null;
		}
		
		static Type MemberType(MemberInfo member)
		{
			FieldInfo field = member as FieldInfo;
			return field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
		}
		
		static object GetValue(MemberInfo member, object obj)
		{
			FieldInfo field = member as FieldInfo;
			return field != null ? field.GetValue(obj) : ((PropertyInfo)member).GetValue(obj);
		}
		
		static void SetValue(MemberInfo member, object obj, object value)
		{
			FieldInfo field = member as FieldInfo;
			if (field != null)
			{
				field.SetValue(obj, value);
			}
			else
			{
				((PropertyInfo)member).SetValue(obj, value);
			}
		}
	}
}
