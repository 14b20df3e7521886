// Stands in for Unity's Instantiate: copies a GameObject tree with its components, remapping references into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Action<Transform> place)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject root = original as GameObject ?? (original as Component)?.gameObject;
			if (ReferenceEquals(root, null))
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject dst = CopyTree(root, null, map);
			dst.name = root.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component c = pair.Key as Component;
				if (c == null || c is Transform) continue;
				if (c is Behaviour b) ((Behaviour)pair.Value).on = b.on;
				CopyFields(c, pair.Value, !(c is MonoBehaviour), map, 0);
			}
			if (place != null) place(dst.transform);
			if (dst.activeSelf) dst.RefreshTree();
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.self = src.activeSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				Component n = c is Transform ? new Transform() : (Component)Activator.CreateInstance(c.GetType(), true);
				dst.Attach(n);
				map[c] = n;
			}
			dst.transform.CopyFrom(src.transform);
			if (!ReferenceEquals(parent, null))
			{
				dst.transform.parentT = parent;
				parent.children.Add(dst.transform);
			}
			foreach (Transform child in src.transform.children) CopyTree(child.go, dst.transform, map);
			return dst;
		}

		// engine: every field but [NonSerialized]; scripts: public and [SerializeField] fields of serializable types.
		static void CopyFields(object src, object dst, bool engine, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = src.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral) continue;
					if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
					f.SetValue(dst, Copy(f.GetValue(src), engine, map, depth));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
			return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t);
		}

		static object Copy(object v, bool engine, Dictionary<Object, Object> map, int depth)
		{
			// Structs are returned as they are, so an object reference inside a serializable
			// struct still points at the original, whereas Unity's Instantiate points it at the
			// copy when the target lies in the cloned tree. A null field of a serializable class
			// also stays null here, where Unity's serializer gives a script's field a new
			// instance.
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), engine, map, depth), i);
				return n;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(Copy(e, engine, map, depth));
				return n;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly || v is Delegate) return v;
			if (depth > 7) return null;
			object c = RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, c, engine, map, depth + 1);
			return c;
		}
	}
}
