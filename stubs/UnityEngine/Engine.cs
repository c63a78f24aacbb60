// Stand-in for the Unity player loop: the one global world of objects, their life cycle
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke,
// SendMessage, frame-end destruction, scene loading through a registry, and the frame step
// that the start program and the tests drive. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances game time by exactly this fixed 1/60 second, unlike Unity, where
		/// the frame time follows real elapsed time and varies from frame to frame.
		/// </summary>
		public const float FrameStep = 1f / 60f;

		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> s_pending = new List<GameObject>();
		static readonly Dictionary<string, MethodInfo[]> s_methods = new Dictionary<string, MethodInfo[]>();
		static int s_defer;
		static string s_pendingLevel;
		static bool s_pendingAdditive;
		static readonly List<string> s_output = new List<string>();

		class InvokeEntry { public MonoBehaviour target; public string method; public float due, repeat; }

		/// <summary>Every line the stand-ins printed since the last Reset.</summary>
		public static List<string> Output { get { return s_output; } }
		public static event Action<string> Printed;
		public static string PrefsFolder = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
		public static SystemLanguage Language = Setting("GAME_LANGUAGE", SystemLanguage.English);

		static SystemLanguage Setting(string name, SystemLanguage fallback)
		{
			SystemLanguage value;
			return Enum.TryParse(Environment.GetEnvironmentVariable(name), out value) ? value : fallback;
		}
		internal static bool BuildingAsset;

		static readonly HashSet<string> s_seen = new HashSet<string>();
		internal static bool FirstTime(string text) { return s_seen.Add(text); }

		public static void Print(string line)
		{
			s_output.Add(line);
			Console.WriteLine(line);
			if (Printed != null) Printed(line);
		}

		/// <summary>Clears the world: every object counts as destroyed, time starts again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components) c.m_destroyed = true;
			}
			s_objects.Clear(); s_destroyQueue.Clear(); s_invokes.Clear(); s_pending.Clear();
			s_defer = 0; s_pendingLevel = null; s_output.Clear(); s_seen.Clear();
			Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); Resources.Reset(); Application.s_loadedLevel = "";
		}

		public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }

		/// <summary>Builds a scene now, as the player does for its first one.</summary>
		public static void LoadScene(string name, bool additive)
		{
			if (!Registered(name)) return;
			if (!additive)
			{
				foreach (GameObject go in s_objects.ToArray())
					if (!go.m_destroyed && go.transform.parent == null && !go.m_dontDestroyOnLoad) DestroyNow(go);
				Application.s_loadedLevel = name;
			}
			Defer(s_scenes[name]);
		}

		// An unknown level prints Unity's error.
		static bool Registered(string name)
		{
			if (s_scenes.ContainsKey(name)) return true;
			Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			return false;
		}

		/// <summary>Runs build with every Awake/OnEnable held back until it ends, as a scene loads.</summary>
		public static void Defer(Action build)
		{
			s_defer++;
			try { build(); }
			finally { s_defer--; }
			if (s_defer == 0)
			{
				GameObject[] pending = s_pending.ToArray();
				s_pending.Clear();
				foreach (GameObject go in pending) if (!go.m_destroyed) Refresh(go);
			}
		}

		static readonly Dictionary<string, Action<GameObject>> s_prefabs = new Dictionary<string, Action<GameObject>>();

		/// <summary>What the prefab at a Resources path holds, for Resources.Load to build.</summary>
		public static void RegisterPrefab(string path, Action<GameObject> build) { s_prefabs[path] = build; }
		internal static Action<GameObject> PrefabContent(string path)
		{
			Action<GameObject> build;
			return s_prefabs.TryGetValue(path, out build) ? build : null;
		}

		/// <summary>Builds a prefab: an asset that lives outside the world until instantiated.</summary>
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			bool was = BuildingAsset;
			BuildingAsset = true;
			try
			{
				GameObject go = new GameObject(name);
				if (build != null) build(go);
				return go;
			}
			finally { BuildingAsset = was; }
		}

		internal static void Register(GameObject go) { if (!go.m_asset) s_objects.Add(go); }
		internal static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject go in s_objects.ToArray()) if (!go.m_destroyed) yield return go;
		}

		internal static void Refresh(GameObject go)
		{
			if (go.m_asset || go.m_destroyed) return;
			if (s_defer > 0) { if (!s_pending.Contains(go)) s_pending.Add(go); return; }
			foreach (Transform t in go.transform.Subtree())
			{
				GameObject g = t.gameObject;
				foreach (Component c in g.m_components.ToArray())
				{
					if (c.m_destroyed) continue;
					if (!c.m_awoken && g.activeInHierarchy) { c.m_awoken = true; CallIfAny(c, "Awake"); }
					bool on = g.activeInHierarchy && !c.m_destroyed;
					bool want = on && c.m_awoken && (!(c is Behaviour) || ((Behaviour)c).m_enabled);
					if (want && !c.m_onEnabled) { c.m_onEnabled = true; CallIfAny(c, "OnEnable"); }
					else if (!want && c.m_onEnabled) { c.m_onEnabled = false; CallIfAny(c, "OnDisable"); }
					if (!on && c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
				}
			}
		}

		internal static void QueueDestroy(Object obj, float t) { s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.Subtree())
					foreach (Component c in t.gameObject.m_components.ToArray()) DestroyComponent(c);
				foreach (Transform t in go.transform.Subtree()) { t.gameObject.m_destroyed = true; s_objects.Remove(t.gameObject); }
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			// Destroying a Transform here destroys its whole GameObject and every child, unlike
			// Unity, which refuses to destroy a Transform component and logs an error instead.
			if (comp is Transform) { DestroyNow(comp.gameObject); return; }
			if (comp != null) { DestroyComponent(comp); comp.gameObject.m_components.Remove(comp); return; }
			obj.m_destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_destroyed) return;
			if (c.m_onEnabled) { c.m_onEnabled = false; CallIfAny(c, "OnDisable"); }
			if (c.m_awoken) CallIfAny(c, "OnDestroy");
			c.m_destroyed = true;
			if (c is MonoBehaviour) { ((MonoBehaviour)c).StopAllCoroutines(); CancelInvoke((MonoBehaviour)c, null); }
		}

		/// <summary>One frame of the player loop.</summary>
		public static void Step()
		{
			Time.Advance(FrameStep);
			Input.NextFrame();
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all)
			{
				if (b.m_started || !b.m_onEnabled || b.m_destroyed) continue;
				b.m_started = true;
				object r = CallIfAny(b, "Start");
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
			foreach (MonoBehaviour b in all) if (b.m_started && b.m_onEnabled && !b.m_destroyed) CallIfAny(b, "Update");
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (e.due > Time.time) continue;
				if (e.repeat >= 0) e.due += Math.Max(e.repeat, FrameStep); else s_invokes.Remove(e);
				if (!e.target.m_destroyed) Call(e.target, e.method, null);
			}
			foreach (MonoBehaviour b in Behaviours())
				foreach (Coroutine c in b.m_coroutines.ToArray())
					if (!c.m_done && c.Ready()) c.Step();
			foreach (MonoBehaviour b in Behaviours()) if (b.m_started && b.m_onEnabled && !b.m_destroyed) CallIfAny(b, "LateUpdate");
			foreach (KeyValuePair<Object, float> d in s_destroyQueue.ToArray())
			{
				if (d.Value > Time.time) continue;
				s_destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			Animation.EndFrame();
			while (s_pendingLevel != null)
			{
				string level = s_pendingLevel;
				s_pendingLevel = null;
				LoadScene(level, s_pendingAdditive);
			}
		}

		/// <summary>Runs frames for this many seconds of real time.</summary>
		public static void Run(float seconds)
		{
			// The frame count is the requested seconds divided by the fixed step, rounded and
			// never below one; for example, 0.5 seconds gives 30 frames, and 0.001 seconds still
			// runs a single frame.
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
			for (int i = 0; i < frames; i++) Step();
		}

		internal static void RequestLevel(string name, bool additive)
		{
			if (!Registered(name)) return;
			s_pendingLevel = name;
			s_pendingAdditive = additive;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects())
				foreach (Component c in go.m_components)
					if (c is MonoBehaviour && !c.m_destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		// Methods by name, whatever their access, as Unity finds its messages.
		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (s_methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			found = list.ToArray();
			s_methods[key] = found;
			return found;
		}

		internal static object CallIfAny(object target, string name)
		{
			foreach (MethodInfo m in Methods(target.GetType(), name))
				if (m.GetParameters().Length == 0) return Invoke(m, target, new object[0]);
			return null;
		}

		internal static object Call(object target, string name, object value)
		{
			MethodInfo[] ms = Methods(target.GetType(), name);
			if (ms.Length == 0)
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
				return null;
			}
			object result;
			TryCall(target, ms, value, out result);
			return result;
		}

		internal static bool CallMessage(object target, string name, object value)
		{
			object result;
			return TryCall(target, Methods(target.GetType(), name), value, out result);
		}

		static bool TryCall(object target, MethodInfo[] ms, object value, out object result)
		{
			result = null;
			MethodInfo best = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { best = m; break; }
				if (ps.Length == 0 && best == null) best = m;
			}
			if (best == null) return false;
			result = Invoke(best, target, best.GetParameters().Length == 1 ? new object[] { value } : new object[0]);
			return true;
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			s_invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return s_invokes.Exists(e => e.target == (object)target && e.method == method);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name);
				if (t != null) return t;
			}
			return null;
		}

		/// <summary>
		/// Gives every null serialized Component or GameObject field (and null array element) of c
		/// a blank child carrying that type, as a scene would have wired it; a null array is empty.
		/// </summary>
		public static void Wire(Component c) { Wire(c, 3); }

		static void Wire(Component c, int depth)
		{
			if (depth <= 0) return;
			foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
			{
				Type ft = f.FieldType;
				if (ft.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				if (ft.IsArray && Wirable(ft.GetElementType()))
				{
					Array a = (Array)f.GetValue(c);
					for (int i = 0; i < a.Length; i++)
						if ((Object)a.GetValue(i) == null) a.SetValue(Blank(c, f.Name + i, ft.GetElementType(), depth), i);
				}
				else if (Wirable(ft) && (Object)f.GetValue(c) == null)
				{
					f.SetValue(c, Blank(c, f.Name, ft, depth));
				}
			}
		}

		static bool Wirable(Type t)
		{
			return t == typeof(GameObject) || t == typeof(Transform) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters);
		}

		static Object Blank(Component owner, string name, Type type, int depth)
		{
			bool was = BuildingAsset;
			BuildingAsset = owner.gameObject.m_asset;
			GameObject go = new GameObject(name.StartsWith("m_") ? name.Substring(2) : name);
			BuildingAsset = was;
			go.transform.parent = owner.transform;
			if (type == typeof(GameObject)) return go;
			if (type == typeof(Transform)) return go.transform;
			Component c = go.AddComponent(type);
			Wire(c, depth - 1);
			return c;
		}
	}
}
