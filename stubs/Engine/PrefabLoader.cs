// Stand-in for Unity's prefab assets and serialization defaults: reads the plain JSON prefab files in
// StreamingAssets/prefabs (one object a node: name, active, components with their serialized values, children;
// references by path inside the prefab or by asset name; UnityEvent persistent calls) and gives script fields
// Unity's defaults (strings "", arrays and lists empty, [Serializable] classes a fresh instance), also inside
// the entries of arrays and lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class PrefabLoader
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static Dictionary<string, Type> s_Types;

		internal static Type FindType(string name)
		{
			if (s_Types == null)
			{
				s_Types = new Dictionary<string, Type>();
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
					foreach (var t in types)
						if (typeof(Component).IsAssignableFrom(t) && (t.Namespace == null || t.Namespace.StartsWith("UnityEngine")))
							if (!s_Types.ContainsKey(t.Name) || t.Namespace == null) s_Types[t.Name] = t;
				}
			}
			if (s_Types.TryGetValue(name, out var type)) return type;
			s_Types = null;
			throw new ArgumentException("Prefab names an unknown component type: " + name);
		}

		/// <summary>A prefab asset: built once, outside the scene, and rebuilt from its source by Instantiate.</summary>
		internal static GameObject Load(string name, JObject source, AssetBundle bundle)
		{
			var go = Build(source, bundle, true);
			go.name = name;
			return go;
		}

		internal static GameObject Build(JObject source, AssetBundle bundle, bool asAsset)
		{
			var paths = new Dictionary<string, GameObject>();
			var pending = new List<(Component, JObject)>();
			var root = Create(source, null, "", paths, pending, asAsset);
			root.m_PrefabSource = source;
			root.m_Bundle = bundle;
			foreach (var (component, values) in pending)
			{
				SerializedDefaults.Apply(component);
				foreach (var p in values.Properties())
					if (p.Name != "type") SetMember(component, p.Name, p.Value, paths, bundle);
			}
			return root;
		}

		static GameObject Create(JObject node, Transform parent, string path, Dictionary<string, GameObject> paths,
			List<(Component, JObject)> pending, bool asAsset)
		{
			var go = new GameObject((string)node["name"] ?? "GameObject", parent == null && !asAsset);
			go.m_IsAsset = asAsset;
			go.m_ActiveSelf = (bool?)node["active"] ?? true;
			if (parent != null) { go.transform.m_Parent = parent; parent.m_Children.Add(go.transform); }
			paths[path] = go;
			if (node["components"] is JArray components)
				foreach (JObject c in components)
					pending.Add((go.AddComponentQuiet(FindType((string)c["type"])), c));
			if (node["children"] is JArray children)
				foreach (JObject child in children)
				{
					string name = (string)child["name"];
					Create(child, go.transform, path.Length == 0 ? name : path + "/" + name, paths, pending, asAsset);
				}
			return go;
		}

		static void SetMember(object target, string name, JToken value, Dictionary<string, GameObject> paths, AssetBundle bundle)
		{
			for (var t = target.GetType(); t != null; t = t.BaseType)
			{
				var field = t.GetField(name, Members | BindingFlags.DeclaredOnly);
				if (field != null)
				{
					field.SetValue(target, Convert(value, field.FieldType, field.GetValue(target), paths, bundle));
					return;
				}
				var prop = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
				if (prop != null && prop.CanWrite)
				{
					prop.SetValue(target, Convert(value, prop.PropertyType, prop.CanRead ? prop.GetValue(target) : null, paths, bundle));
					return;
				}
			}
			throw new ArgumentException("Prefab sets an unknown member " + target.GetType().Name + "." + name);
		}

		static float[] Floats(JToken v) => ((JArray)v).Select(x => (float)x).ToArray();

		internal static object Convert(JToken value, Type type, object existing, Dictionary<string, GameObject> paths, AssetBundle bundle)
		{
			if (value == null || value.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(Vector2)) { var f = Floats(value); return new Vector2(f[0], f[1]); }
			if (type == typeof(Vector3)) { var f = Floats(value); return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f); }
			if (type == typeof(Color)) { var f = Floats(value); return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f); }
			if (type.IsEnum) return value.Type == JTokenType.String ? Enum.Parse(type, (string)value) : Enum.ToObject(type, (int)value);
			if (type == typeof(Sprite)) return Sprite.Blank((string)value);
			// Texture, clip and material references are made as new objects that carry only the
			// given name, not the assets Unity would load.
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(100, 100) { name = (string)value };
			if (type == typeof(AudioClip)) return new AudioClip { name = (string)value };
			if (type == typeof(Material)) return new Material { name = (string)value };
			if (typeof(UnityEventBase).IsAssignableFrom(type))
			{
				var evt = (UnityEventBase)(existing ?? Activator.CreateInstance(type));
				foreach (JObject call in (JArray)value) evt.m_Persistent.Add(PersistentCall(call, paths, bundle));
				return evt;
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return Reference((string)value, type, paths, bundle);
			if (type.IsArray)
			{
				var items = ((JArray)value).Select(x => Convert(x, type.GetElementType(), null, paths, bundle)).ToArray();
				var array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var x in (JArray)value) list.Add(Convert(x, type.GetGenericArguments()[0], null, paths, bundle));
				return list;
			}
			if (value is JObject obj && !type.IsPrimitive && type != typeof(string))
			{
				var instance = existing;
				if (instance == null) { instance = SerializedDefaults.Create(type); SerializedDefaults.Apply(instance); }
				foreach (var p in obj.Properties()) SetMember(instance, p.Name, p.Value, paths, bundle);
				return instance;
			}
			return value.ToObject(type);
		}

		static object Reference(string path, Type type, Dictionary<string, GameObject> paths, AssetBundle bundle)
		{
			if (!paths.TryGetValue(path, out var go))
			{
				go = bundle?.LoadAsset<GameObject>(path);
				if (go == null) throw new ArgumentException("Prefab reference names no object or prefab: " + path);
			}
			if (type == typeof(GameObject)) return go;
			var c = go.GetComponent(type);
			if (c == null) throw new ArgumentException("Prefab reference " + path + " has no " + type.Name);
			return c;
		}

		static Action<object[]> PersistentCall(JObject call, Dictionary<string, GameObject> paths, AssetBundle bundle)
		{
			var go = (GameObject)Reference((string)call["target"] ?? "", typeof(GameObject), paths, bundle);
			string typeName = (string)call["component"] ?? "GameObject";
			object target = typeName == "GameObject" ? go : (object)go.GetComponent(FindType(typeName));
			string method = (string)call["method"];
			if (target == null) throw new ArgumentException("Persistent call target has no " + typeName);
			var methods = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.Name == method).ToList();
			if (methods.Count == 0) throw new ArgumentException("Persistent call names an unknown method " + typeName + "." + method);
			var arg = call["arg"];
			var withArg = methods.FirstOrDefault(m => m.GetParameters().Length == 1);
			if (arg != null && withArg != null)
			{
				object value = Convert(arg, withArg.GetParameters()[0].ParameterType, null, paths, bundle);
				return dynamicArgs => withArg.Invoke(target, new[] { value });
			}
			var none = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (none != null) return dynamicArgs => none.Invoke(target, null);
			return dynamicArgs => withArg.Invoke(target, new[] { dynamicArgs.Length > 0 ? dynamicArgs[0] : null });
		}
	}

	internal static class SerializedDefaults
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static bool IsSerialized(FieldInfo f) =>
			!f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) &&
			(f.IsPublic || f.IsDefined(typeof(SerializeField), false));

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Members)) if (IsSerialized(f)) yield return f;
		}

		static bool IsSerializableClass(Type t) =>
			t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) &&
			!typeof(Delegate).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray &&
			!(t.IsGenericType && t.GetGenericTypeDefinition() != typeof(List<>)) && t.Namespace?.StartsWith("System") != true;

		internal static object Create(Type type)
		{
			object o = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
			return o;
		}

		/// <summary>Gives a script's null serialized fields Unity's defaults; engine components keep theirs.</summary>
		internal static void Apply(object target, int depth = 0)
		{
			// Defaults are filled in only down to depth 7 here, while Unity's serializer nests to
			// a depth limit of 10.
			if (depth > 7 || target.GetType().Assembly == typeof(SerializedDefaults).Assembly) return;
			foreach (var f in Fields(target.GetType()))
			{
				if (f.GetValue(target) != null) continue;
				var t = f.FieldType;
				if (t == typeof(string)) f.SetValue(target, "");
				else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
				else if (typeof(UnityEventBase).IsAssignableFrom(t)) f.SetValue(target, Activator.CreateInstance(t));
				else if (IsSerializableClass(t) && t != target.GetType())
				{
					var value = Create(t);
					Apply(value, depth + 1);
					f.SetValue(target, value);
				}
			}
		}
	}
}
