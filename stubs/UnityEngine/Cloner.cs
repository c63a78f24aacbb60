// Stand-in for Unity's Instantiate: a deep copy of a GameObject tree with its components'
// serialized fields, references inside the tree pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (src == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool was = Engine.BuildingAsset;
			Engine.BuildingAsset = false;
			GameObject root = CopyTree(src, map);
			Engine.BuildingAsset = was;
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position ?? src.transform.position;
			root.transform.localRotation = rotation ?? src.transform.rotation;
			Engine.Refresh(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.m_activeSelf = src.m_activeSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = go;
				if (c is Behaviour) ((Behaviour)copy).m_enabled = ((Behaviour)c).m_enabled;
				go.m_components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_children)
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.m_parent = go.transform;
				go.transform.m_children.Add(cc.transform);
			}
			return go;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object);
		}

		// The fields Unity serializes: public or [SerializeField], not [NonSerialized] or readonly;
		// a stand-in's own fields all count.
		internal static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] found;
			if (s_fields.TryGetValue(type, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Assembly == typeof(Cloner).Assembly) list.Add(f);
				}
			found = list.ToArray();
			s_fields[type] = found;
			return found;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				bool ok;
				object v = CloneValue(f.GetValue(src), map, 0, out ok);
				if (ok) f.SetValue(dst, v);
			}
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, int depth, out bool ok)
		{
			ok = true;
			if (v == null) return null;
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (depth > 8) { ok = false; return null; }
			if (v is Array)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map, depth + 1, out ok), i);
				ok = true;
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) copy.Add(CloneValue(e, map, depth + 1, out ok));
				ok = true;
				return copy;
			}
			// A serializable class of the game's own needs no default constructor, as in Unity.
			bool constructible = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
			if (t.IsSerializable && (constructible || t.Assembly != typeof(object).Assembly))
			{
				object copy = constructible ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				// Every instance field is copied, private ones too; Unity keeps only the public
				// and [SerializeField] fields of a nested serializable class, so its other fields
				// would come back at their constructed values there.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					bool fok;
					object fv = CloneValue(f.GetValue(v), map, depth + 1, out fok);
					if (fok) f.SetValue(copy, fv);
				}
				return copy;
			}
			ok = false;
			return null;
		}
	}
}
