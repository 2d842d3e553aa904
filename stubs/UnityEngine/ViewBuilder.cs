// Stand-in for Unity's prefab instantiation: reads a view (a JSON description of objects,
// components and field values) and builds live GameObjects from it; not the engine.
//
// A view: {"name": "menu", "active": true, "position": {"x":0,"y":0,"z":0},
// "components": [{"type": "MainMenu", "fields": {"btnNext": "buttons/next", "distance": 10}}],
// "children": [ ...the same shape... ]}
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class ViewBuilder
	{
		/// <summary>
		/// A view as read from its file.
		/// </summary>
		internal sealed class View
		{
			public string path;
			public JsonElement root;
		}

		private sealed class Context
		{
			public View view;
			public GameObject root;
		}

		private const BindingFlags DeclaredInstance = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

		#region loading

		internal static GameObject LoadTemplate(string path, string file)
		{
			JsonElement root;
			try
			{
				JsonDocumentOptions options = new JsonDocumentOptions();
				options.AllowTrailingCommas = true;
				options.CommentHandling = JsonCommentHandling.Skip;
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
				{
					root = doc.RootElement.Clone();
				}
			}
			catch (JsonException e)
			{
				throw new InvalidOperationException("View '" + path + "' (" + file + ") is not valid JSON: " + e.Message, e);
			}
			if (root.ValueKind != JsonValueKind.Object)
			{
				throw new InvalidOperationException("View '" + path + "' must be a JSON object.");
			}

			View view = new View();
			view.path = path;
			view.root = root;

			string fallbackName = path.Substring(path.LastIndexOf('/') + 1);
			GameObject template = new GameObject(StringOf(root, "name", fallbackName), false);
			template.view = view;
			ApplyObject(template, root, view);
			return template;
		}

		#endregion

		#region instantiating

		/// <summary>
		/// Unity's Object.Instantiate can clone any object, including one built in the scene. Here
		/// only an object whose GameObject came from LoadTemplate, and so carries a view, can be
		/// copied; anything else throws NotSupportedException. Passing a component copies its whole
		/// object and returns the copy's component of the same type, as Unity does.
		/// </summary>
		internal static Object Instantiate(Object original, bool usePose, Vector3 position, Quaternion rotation)
		{
			if (original is null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject template = original as GameObject;
			Component component = original as Component;
			if (!(component is null))
			{
				template = component.gameObject;
			}
			if (template is null || template.view is null)
			{
				throw new NotSupportedException("Instantiate(" + original.name + "): only templates from Resources.Load can be instantiated here.");
			}

			// The copy is rebuilt from the view's JSON rather than cloned from the template's
			// current state. Changes made to the template or its components after loading
			// therefore do not carry over as they would in Unity, and the copy keeps the view's
			// names without the "(Clone)" suffix Unity adds.
			GameObject copy = Build(template.view, usePose, position, rotation);
			if (!(component is null))
			{
				return copy.GetComponent(component.GetType());
			}
			return copy;
		}

		/// <summary>
		/// Creates every object, then adds every component without messages, then fills the fields, then
		/// puts the objects in the scene and runs Awake/OnEnable for the active ones in creation order.
		/// </summary>
		private static GameObject Build(View view, bool usePose, Vector3 position, Quaternion rotation)
		{
			List<KeyValuePair<GameObject, JsonElement>> created = new List<KeyValuePair<GameObject, JsonElement>>();
			string fallbackName = view.path.Substring(view.path.LastIndexOf('/') + 1);
			GameObject root = CreateObject(view.root, null, fallbackName, view, created);
			if (usePose)
			{
				root.transform.position = position;
				root.transform.rotation = rotation;
			}

			Context context = new Context();
			context.view = view;
			context.root = root;

			List<KeyValuePair<Component, JsonElement>> components = new List<KeyValuePair<Component, JsonElement>>();
			foreach (KeyValuePair<GameObject, JsonElement> pair in created)
			{
				JsonElement list;
				if (!pair.Value.TryGetProperty("components", out list) || list.ValueKind == JsonValueKind.Null)
				{
					continue;
				}
				if (list.ValueKind != JsonValueKind.Array)
				{
					throw new InvalidOperationException("View '" + view.path + "': \"components\" of '" + pair.Key.name + "' must be an array.");
				}
				foreach (JsonElement entry in list.EnumerateArray())
				{
					string typeName = StringOf(entry, "type", null);
					if (string.IsNullOrEmpty(typeName))
					{
						throw new InvalidOperationException("View '" + view.path + "': a component of '" + pair.Key.name + "' has no \"type\".");
					}
					Type type = FindComponentType(typeName);
					if (type is null)
					{
						throw new InvalidOperationException("View '" + view.path + "': unknown component type '" + typeName + "' on '" + pair.Key.name + "'.");
					}
					Component c = Engine.AddComponent(pair.Key, type, false);
					if (c is null)
					{
						throw new InvalidOperationException("View '" + view.path + "': cannot add component type '" + typeName + "' to '" + pair.Key.name + "'.");
					}
					components.Add(new KeyValuePair<Component, JsonElement>(c, entry));
				}
			}
			foreach (KeyValuePair<Component, JsonElement> pair in components)
			{
				string where = pair.Key.GetType().Name + " on '" + pair.Key.name + "'";
				JsonElement fields;
				if (pair.Value.TryGetProperty("fields", out fields) && fields.ValueKind == JsonValueKind.Object)
				{
					foreach (JsonProperty field in fields.EnumerateObject())
					{
						SetMember(pair.Key, field.Name, field.Value, context, where);
					}
				}
			}

			foreach (KeyValuePair<GameObject, JsonElement> pair in created)
			{
				Engine.Register(pair.Key);
			}
			foreach (KeyValuePair<GameObject, JsonElement> pair in created)
			{
				if (pair.Key.activeInHierarchy)
				{
					Engine.RefreshOne(pair.Key);
				}
			}
			return root;
		}

		private static GameObject CreateObject(JsonElement desc, Transform parent, string fallbackName, View view, List<KeyValuePair<GameObject, JsonElement>> created)
		{
			if (desc.ValueKind != JsonValueKind.Object)
			{
				throw new InvalidOperationException("View '" + view.path + "': every object must be a JSON object.");
			}
			GameObject go = new GameObject(StringOf(desc, "name", fallbackName), false);
			if (!(parent is null))
			{
				go.transform.SetParent(parent, false);
			}
			ApplyObject(go, desc, view);
			created.Add(new KeyValuePair<GameObject, JsonElement>(go, desc));

			JsonElement children;
			if (desc.TryGetProperty("children", out children) && children.ValueKind == JsonValueKind.Array)
			{
				foreach (JsonElement child in children.EnumerateArray())
				{
					CreateObject(child, go.transform, "GameObject", view, created);
				}
			}
			return go;
		}

		/// <summary>
		/// The object's own settings: active flag and local position.
		/// </summary>
		private static void ApplyObject(GameObject go, JsonElement desc, View view)
		{
			JsonElement value;
			if (desc.TryGetProperty("active", out value) && value.ValueKind == JsonValueKind.False)
			{
				go.SetActive(false);
			}
			if (desc.TryGetProperty("position", out value))
			{
				go.transform.localPosition = (Vector3)Convert(value, typeof(Vector3), null, "position of '" + go.name + "'", view);
			}
		}

		private static string StringOf(JsonElement desc, string property, string fallback)
		{
			JsonElement value;
			if (desc.ValueKind == JsonValueKind.Object && desc.TryGetProperty(property, out value) && value.ValueKind == JsonValueKind.String)
			{
				return value.GetString();
			}
			return fallback;
		}

		#endregion

		#region types

		/// <summary>
		/// A component type by short (or full) name across the loaded assemblies; the game's own
		/// assembly ("Game") wins a tie.
		/// </summary>
		internal static Type FindComponentType(string name)
		{
			Type found;
			lock (componentTypes)
			{
				if (componentTypes.TryGetValue(name, out found))
				{
					return found;
				}
			}
			found = Scan(name);
			if (found is null)
			{
				try
				{
					Assembly.Load(new AssemblyName("Game"));
				}
				catch (Exception)
				{
				}
				found = Scan(name);
			}
			if (!(found is null))
			{
				lock (componentTypes)
				{
					componentTypes[name] = found;
				}
			}
			return found;
		}

		private static Type Scan(string name)
		{
			Type best = null;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				string assemblyName = assembly.GetName().Name ?? string.Empty;
				if (assembly.IsDynamic || assemblyName.StartsWith("System", StringComparison.Ordinal) || assemblyName.StartsWith("Microsoft", StringComparison.Ordinal) || assemblyName == "netstandard" || assemblyName == "mscorlib")
				{
					continue;
				}
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t is null || t.IsAbstract || t.ContainsGenericParameters || !typeof(Component).IsAssignableFrom(t))
					{
						continue;
					}
					if (t.Name != name && t.FullName != name)
					{
						continue;
					}
					if (assemblyName == "Game")
					{
						return t;
					}
					if (best is null)
					{
						best = t;
					}
				}
			}
			return best;
		}

		#endregion

		#region fields

		/// <summary>
		/// Sets a field (public or private, walking base types) or a property with a setter.
		/// </summary>
		private static void SetMember(object target, string name, JsonElement value, Context context, string where)
		{
			// Unlike Unity's serializer, which fills only public or [SerializeField] fields and
			// never properties, this fills any instance field, private or not, and any settable
			// property. The most derived declaring type is checked first, and a field is checked
			// before a property.
			for (Type t = target.GetType(); !(t is null); t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, DeclaredInstance);
				if (!(field is null))
				{
					field.SetValue(target, Convert(value, field.FieldType, context, where + "." + name, context.view));
					return;
				}
				PropertyInfo property = null;
				foreach (PropertyInfo p in t.GetProperties(DeclaredInstance))
				{
					if (p.Name == name && p.GetIndexParameters().Length == 0 && !(p.SetMethod is null))
					{
						property = p;
						break;
					}
				}
				if (!(property is null))
				{
					property.SetValue(target, Convert(value, property.PropertyType, context, where + "." + name, context.view));
					return;
				}
			}
			throw new InvalidOperationException("View '" + context.view.path + "': " + where + " has no field or settable property '" + name + "'.");
		}

		private static InvalidOperationException Error(View view, string where, string message)
		{
			return new InvalidOperationException("View '" + (view is null ? "?" : view.path) + "': " + where + ": " + message);
		}

		private static object Convert(JsonElement value, Type type, Context context, string where, View view)
		{
			if (value.ValueKind == JsonValueKind.Null)
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type == typeof(string))
			{
				return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
			}
			if (type == typeof(bool))
			{
				if (value.ValueKind == JsonValueKind.True || value.ValueKind == JsonValueKind.False)
				{
					return value.GetBoolean();
				}
				if (value.ValueKind == JsonValueKind.String)
				{
					return bool.Parse(value.GetString());
				}
				throw Error(view, where, "expected true or false, got " + value.GetRawText());
			}
			if (type.IsEnum)
			{
				if (value.ValueKind == JsonValueKind.String)
				{
					return Enum.Parse(type, value.GetString(), true);
				}
				if (value.ValueKind == JsonValueKind.Number)
				{
					return Enum.ToObject(type, value.GetInt64());
				}
				throw Error(view, where, "expected a name or a number of " + type.Name + ", got " + value.GetRawText());
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				if (value.ValueKind == JsonValueKind.Number)
				{
					long whole;
					if (type != typeof(float) && type != typeof(double) && type != typeof(decimal) && value.TryGetInt64(out whole))
					{
						return System.Convert.ChangeType(whole, type, CultureInfo.InvariantCulture);
					}
					return System.Convert.ChangeType(value.GetDouble(), type, CultureInfo.InvariantCulture);
				}
				if (value.ValueKind == JsonValueKind.String)
				{
					return System.Convert.ChangeType(value.GetString(), type, CultureInfo.InvariantCulture);
				}
				throw Error(view, where, "expected a number, got " + value.GetRawText());
			}
			if (type == typeof(Vector3))
			{
				RequireObject(value, view, where);
				return new Vector3(FloatOf(value, "x", 0f), FloatOf(value, "y", 0f), FloatOf(value, "z", 0f));
			}
			if (type.IsArray)
			{
				JsonElement[] items = Items(value, view, where);
				Type element = type.GetElementType();
				Array array = Array.CreateInstance(element, items.Length);
				for (int i = 0; i < items.Length; i++)
				{
					array.SetValue(Convert(items[i], element, context, where + "[" + i + "]", view), i);
				}
				return array;
			}
			if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type) || (type.IsInterface && value.ValueKind == JsonValueKind.String))
			{
				return Reference(value, type, context, where, view);
			}
			if (typeof(Material).IsAssignableFrom(type))
			{
				Material material = new Material();
				if (value.ValueKind == JsonValueKind.String)
				{
					material.name = value.GetString();
				}
				return material;
			}
			if (typeof(Object).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract || typeof(Delegate).IsAssignableFrom(type))
			{
				throw Error(view, where, "cannot fill a " + type.Name + " from a view");
			}
			throw Error(view, where, "cannot make a " + type.Name + " from " + value.GetRawText());
		}

		/// <summary>
		/// A path from the view's root ("" is the root, "a/b" is child a's child b) to the object, its
		/// Transform, or its component of the field's type.
		/// </summary>
		private static object Reference(JsonElement value, Type type, Context context, string where, View view)
		{
			if (value.ValueKind != JsonValueKind.String)
			{
				throw Error(view, where, "expected a path in the view, got " + value.GetRawText());
			}
			if (context is null)
			{
				throw Error(view, where, "object references are not allowed here");
			}
			string path = value.GetString();
			GameObject target = Resolve(context.root, path);
			if (target is null)
			{
				throw Error(view, where, "no object at path '" + path + "'");
			}
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				return target;
			}
			if (type == typeof(Transform))
			{
				return target.transform;
			}
			Component c = target.GetComponent(type);
			if (c is null)
			{
				throw Error(view, where, "no " + type.Name + " on the object at path '" + path + "'");
			}
			return c;
		}

		private static GameObject Resolve(GameObject root, string path)
		{
			path = path.Trim('/');
			if (path.Length == 0)
			{
				return root;
			}
			Transform t = root.transform.Find(path);
			if (t is null && path == root.name)
			{
				return root;
			}
			if (t is null && path.StartsWith(root.name + "/", StringComparison.Ordinal))
			{
				t = root.transform.Find(path.Substring(root.name.Length + 1));
			}
			return t is null ? null : t.gameObject;
		}

		private static void RequireObject(JsonElement value, View view, string where)
		{
			if (value.ValueKind != JsonValueKind.Object)
			{
				throw Error(view, where, "expected an object, got " + value.GetRawText());
			}
		}

		private static JsonElement[] Items(JsonElement value, View view, string where)
		{
			if (value.ValueKind != JsonValueKind.Array)
			{
				throw Error(view, where, "expected an array, got " + value.GetRawText());
			}
			List<JsonElement> items = new List<JsonElement>();
			foreach (JsonElement item in value.EnumerateArray())
			{
				items.Add(item);
			}
			return items.ToArray();
		}

		private static float FloatOf(JsonElement value, string property, float fallback)
		{
			JsonElement v;
			if (value.TryGetProperty(property, out v) && v.ValueKind == JsonValueKind.Number)
			{
				return v.GetSingle();
			}
			return fallback;
		}

		#endregion
	}
}
