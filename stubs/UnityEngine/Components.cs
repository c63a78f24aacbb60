// Stand-in for Unity 4's built-in components and assets: plain holders of what is set
// (cameras, renderers, audio, colliders, particles, lights), animation with blank clips,
// physics that finds nothing, and the editor attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }

	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }
		public byte[] bytes { get { return m_bytes; } }
	}

	public class Shader : Object
	{
		public int maximumLOD;
		/// <summary>
		/// Never null: any name gives a new Shader, where Unity returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;
		readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
		public Material() { }
		/// <summary>
		/// Copies only shader, color, main texture and name; Unity copies every property, so values
		/// set through SetColor, SetFloat or SetTextureOffset start empty here.
		/// </summary>
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
		public Material(Shader shader) { this.shader = shader; }
		public void SetColor(string prop, Color c) { m_props[prop] = c; }
		public Color GetColor(string prop) { object v; return m_props.TryGetValue(prop, out v) ? (Color)v : Color.white; }
		public void SetFloat(string prop, float f) { m_props[prop] = f; }
		public float GetFloat(string prop) { object v; return m_props.TryGetValue(prop, out v) ? (float)v : 0; }
		public void SetTexture(string prop, Texture t) { m_props[prop] = t; }
		/// <summary>
		/// Kept under its own key only, so mainTextureOffset does not change, unlike Unity, where
		/// setting the _MainTex offset moves it.
		/// </summary>
		public void SetTextureOffset(string prop, Vector2 o) { m_props[prop + "_ST"] = o; }
		/// <summary>
		/// Always true; Unity answers false for a property the material's shader lacks.
		/// </summary>
		public bool HasProperty(string prop) { return true; }
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Always 0, where Unity gives the clip's length in seconds.
		/// </summary>
		public float length { get { return 0; } }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		/// <summary>
		/// Leaves colors as they were; Unity's Clear empties them too.
		/// </summary>
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
		/// <summary>
		/// Leaves normals as set; Unity computes them from the triangles.
		/// </summary>
		public void RecalculateNormals() { }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_material, m_sharedMaterial;
		/// <summary>
		/// Not made from sharedMaterial: the first read gives a blank new Material, where Unity
		/// hands back a copy of the shared one.
		/// </summary>
		public Material material { get { if (m_material == null) m_material = new Material(); return m_material; } set { m_material = value; } }
		public Material sharedMaterial { get { if (m_sharedMaterial == null) m_sharedMaterial = new Material(); return m_sharedMaterial; } set { m_sharedMaterial = value; } }
		/// <summary>
		/// Kept apart from material and sharedMaterial, while in Unity materials[0] is material.
		/// </summary>
		public Material[] materials = new Material[0];
		public Material[] sharedMaterials = new Material[0];
		public bool castShadows, receiveShadows;
		/// <summary>
		/// Unity's isVisible is true when some camera sees the renderer; here only enabled and
		/// active count.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// Always a zero-size box at the object's position, not the world bounds Unity gives.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { public Mesh mesh; }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform[] bones = new Transform[0]; public void BakeMesh(Mesh m) { } }
	public class TrailRenderer : Renderer { public float time, startWidth, endWidth; }
	public class LineRenderer : Renderer
	{
		public void SetVertexCount(int n) { }
		public void SetPosition(int i, Vector3 p) { }
		public void SetWidth(float a, float b) { }
		public void SetColors(Color a, Color b) { }
	}
	public class MeshFilter : Component { public Mesh mesh; public Mesh sharedMesh; }
	public class TextMesh : Component { public string text; public Color color; }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		/// <summary>
		/// Never hits.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
		/// <summary>
		/// Gives the object's position for any point, where Unity gives the nearest point on the
		/// collider's bounds.
		/// </summary>
		public Vector3 ClosestPointOnBounds(Vector3 p) { return transform.position; }
	}
	public class BoxCollider : Collider { public Vector3 center; public Vector3 size = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f; public float height = 2; public int direction = 1; }
	public class MeshCollider : Collider { public Mesh sharedMesh; }

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public bool isKinematic, useGravity = true;
		public float mass = 1;
		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		/// <summary>
		/// ForceMode.Force adds f times the frame time without dividing by mass, so it acts like
		/// Acceleration; Unity divides a Force by mass.
		/// </summary>
		public void AddForce(Vector3 f, ForceMode mode) { if (!isKinematic) velocity += mode == ForceMode.VelocityChange || mode == ForceMode.Impulse ? f / (mode == ForceMode.Impulse ? mass : 1) : f * Time.deltaTime; }
		public void AddTorque(Vector3 t) { }
		public void Sleep() { }
		public void WakeUp() { }
	}

	public class ParticleSystem : Component
	{
		bool m_playing;
		public bool loop = true;
		public float duration = 1, startSpeed, startSize = 1, startLifetime = 1, emissionRate, playbackSpeed = 1;
		public Color startColor = Color.white;
		public bool enableEmission = true;
		public bool isPlaying { get { return m_playing; } }
		/// <summary>
		/// Stays playing until Stop even when loop is false, where Unity stops a non-looping system
		/// after its duration.
		/// </summary>
		public void Play() { m_playing = true; }
		public void Play(bool withChildren) { m_playing = true; }
		public void Stop() { m_playing = false; }
		public void Stop(bool withChildren) { m_playing = false; }
		public void Clear() { }
		/// <summary>
		/// Emits nothing.
		/// </summary>
		public void Emit(int count) { }
		public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color32 color) { }
	}

	public enum LightType { Spot, Directional, Point, Area }
	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1, range = 10; public LightType type; }
	public class AudioListener : Behaviour { public static float volume = 1; }

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public class Camera : Behaviour
	{
		/// <summary>
		/// Aspect is fixed at 480/800 instead of following the screen as in Unity, and rect is
		/// ignored by the conversions below, which map the viewport onto the whole screen.
		/// </summary>
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth, aspect = 480f / 800f;
		public bool orthographic;
		public int cullingMask = -1;
		public Color backgroundColor;
		public CameraClearFlags clearFlags;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main { get { foreach (Camera c in (Camera[])FindObjectsOfType<Camera>()) if (c.tag == "MainCamera") return c; return null; } }
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }
		Matrix4x4 Projection()
		{
			Matrix4x4 p = Matrix4x4.identity;
			if (orthographic) { p[0, 0] = 1 / (orthographicSize * aspect); p[1, 1] = 1 / orthographicSize; return p; }
			float f = 1 / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			p[0, 0] = f / aspect; p[1, 1] = f; p[2, 2] = 1; p[3, 2] = 1; p[3, 3] = 0;
			return p;
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = transform.InverseTransformPoint(p);
			Vector3 v = Projection().MultiplyPoint(local);
			return new Vector3(v.x * 0.5f + 0.5f, v.y * 0.5f + 0.5f, local.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Matrix4x4 inv = Projection().inverse;
			Vector3 ndc = new Vector3(v.x * 2 - 1, v.y * 2 - 1, 0);
			Vector3 local = orthographic ? new Vector3(inv.MultiplyPoint(ndc).x, inv.MultiplyPoint(ndc).y, v.z)
				: new Vector3(inv[0, 0] * ndc.x * v.z, inv[1, 1] * ndc.y * v.z, v.z);
			return transform.TransformPoint(local);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Ray ScreenPointToRay(Vector3 s)
		{
			// Starts at the camera's position, for orthographic cameras too, so their rays fan
			// out; Unity starts each ray on the near plane and keeps orthographic rays parallel.
			Vector3 far = ScreenToWorldPoint(new Vector3(s.x, s.y, 1));
			return new Ray(transform.position, far - transform.position);
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend, Additive }

	/// <summary>
	/// Length 0 for every clip.
	/// </summary>
	public class AnimationClip : Object { public float length { get { return 0; } } public WrapMode wrapMode; }

	public class AnimationState
	{
		public string name;
		public float speed = 1, time, normalizedTime, weight, length;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public AnimationClip clip = new AnimationClip();
		public void AddMixingTransform(Transform t) { }
	}

	// Clips are blank: any name plays, and playing ends with the frame.
	public class Animation : Behaviour, IEnumerable
	{
		static readonly List<Animation> s_playing = new List<Animation>();
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		bool m_playing;
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// An unknown name makes a new state, where Unity returns null; such lookups also
				// raise GetClipCount.
				if (!m_states.TryGetValue(name, out s)) { s = new AnimationState { name = name }; m_states[name] = s; }
				return s;
			}
		}
		public bool isPlaying { get { return m_playing; } }
		/// <summary>
		/// Ignores the name: true while any clip is playing.
		/// </summary>
		public bool IsPlaying(string name) { return m_playing; }
		public bool Play() { return Play(clip != null ? clip.name : ""); }
		/// <summary>
		/// Always true, even for a clip never added, where Unity's Play returns false for a missing
		/// clip.
		/// </summary>
		public bool Play(string name) { AnimationState s = this[name]; Engine.Print("Animation " + gameObject.name + ": " + name); m_playing = true; s_playing.Add(this); return true; }
		public bool Play(string name, PlayMode mode) { return Play(name); }
		public bool Play(PlayMode mode) { return Play(); }
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fade) { Play(name); }
		public void CrossFade(string name, float fade, PlayMode mode) { Play(name); }
		public AnimationState CrossFadeQueued(string name, float fade, QueueMode q) { Play(name); return this[name]; }
		public AnimationState PlayQueued(string name, QueueMode q) { Play(name); return this[name]; }
		public void Blend(string name, float weight, float fade) { }
		public void Stop() { m_playing = false; }
		public void Stop(string name) { m_playing = false; }
		public void Sample() { }
		public void AddClip(AnimationClip c, string name) { this[name].clip = c; }
		public AnimationClip GetClip(string name) { return this[name].clip; }
		public int GetClipCount() { return m_states.Count; }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_states.Values).GetEnumerator(); }
		internal static void EndFrame() { foreach (Animation a in s_playing) a.m_playing = false; s_playing.Clear(); }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		/// <summary>
		/// These Animator calls do nothing, where Unity drives the animator's state machine.
		/// </summary>
		public void SetBool(string n, bool v) { }
		public void SetFloat(string n, float v) { }
		public void SetTrigger(string n) { }
		public void SetInteger(string n, int v) { }
		public void Play(string n) { }
	}

	public class AudioSource : Behaviour
	{
		bool m_playing;
		public AudioClip clip;
		public float volume = 1, pitch = 1, time;
		public bool loop, mute, playOnAwake = true;
		// Clips are blank (length 0): only a looping source keeps playing.
		public bool isPlaying { get { return m_playing && (loop || (clip != null && clip.length > 0)); } }
		public void Play() { m_playing = true; Engine.Print("Audio play: " + (clip != null ? clip.name : "(none)") + (loop ? " (loop)" : "")); }
		public void Stop() { if (m_playing) Engine.Print("Audio stop: " + (clip != null ? clip.name : "(none)")); m_playing = false; }
		public void Pause() { m_playing = false; }
		public void PlayOneShot(AudioClip c) { Engine.Print("Audio one shot: " + (c != null ? c.name : "(none)")); }
		public void PlayOneShot(AudioClip c, float v) { PlayOneShot(c); }
		/// <summary>
		/// Always silence, where Unity fills the array with the playing sound's data.
		/// </summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }
		public void GetOutputData(float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
	}
	public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.rigidbody : null; } }
		public Vector2 textureCoord { get; set; }
		public int triangleIndex { get; set; }
	}

	// The engine's physics is not rebuilt: casts find nothing.
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int mask) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int mask) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int mask) { hit = new RaycastHit(); return false; }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int mask) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int mask) { return new RaycastHit[0]; }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance, int mask) { hit = new RaycastHit(); return false; }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float distance, int mask) { hit = new RaycastHit(); return false; }
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance) { return new RaycastHit[0]; }
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance, int mask) { return new RaycastHit[0]; }
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance, int mask) { return new RaycastHit[0]; }
		public static RaycastHit[] CapsuleCastAll(Vector3 p1, Vector3 p2, float radius, Vector3 direction, float distance) { return new RaycastHit[0]; }
		public static RaycastHit[] CapsuleCastAll(Vector3 p1, Vector3 p2, float radius, Vector3 direction, float distance, int mask) { return new RaycastHit[0]; }
		public static void IgnoreCollision(Collider a, Collider b) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawSphere(Vector3 c, float r) { }
		public static void DrawWireSphere(Vector3 c, float r) { }
		public static void DrawCube(Vector3 c, Vector3 s) { }
		public static void DrawWireCube(Vector3 c, Vector3 s) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawIcon(Vector3 c, string n) { }
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static FogMode fogMode { get; set; }
		public static float fogDensity { get; set; }
		public static Color fogColor { get; set; }
		public static Material skybox { get; set; }
		public static Color ambientLight { get; set; }
	}

	public class GUIStyle { }
	public class GUILayoutOption { }
	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void Space(float px) { }
		public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
	}
	public static class GUI
	{
		public static Color color { get; set; }
		public static bool Button(Rect r, string text) { return false; }
		public static void Label(Rect r, string text) { }
		public static void Box(Rect r, string text) { }
	}

	public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4, iPodTouch4Gen, iPad2Gen, iPhone4S, iPad3Gen, iPhone5, iPodTouch5Gen, iPadMini1Gen, iPad4Gen }
	/// <summary>
	/// Always Unknown.
	/// </summary>
	public static class iPhone { public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } } }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}
}
