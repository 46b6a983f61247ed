// Stand-in for the Unity 4 engine's assets and scene components: Resources, textures, clips,
// animation, materials and renderers, cameras, audio, colliders and lightmaps. No pixels are drawn
// and no sound is played: each is a plain data holder, as the game's scripts read it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Player.loadResource(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			return Player.loadResource(path, systemTypeInstance);
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Nothing is unloaded here; Unity frees the assets that are no longer referenced.
			return new AsyncOperation();
		}
	}

	public class TextAsset : Object
	{
		internal string _text = string.Empty;

		public string text { get { return _text; } }
		public override string ToString() { return _text; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}
	}

	public class Shader : Object
	{
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// This can be set and is one second unless set; in Unity a clip's length is read-only and
		/// comes from its data.
		/// </summary>
		public float length = 1f;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt)
		{
			events.Add(evt);
		}
	}

	public class AnimationEvent
	{
		public string functionName;
		public float time;
		public SendMessageOptions messageOptions = SendMessageOptions.RequireReceiver;
	}

	public class AnimationState
	{
		internal AnimationClip _clip;
		internal string _name;
		internal bool playing;

		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;

		public AnimationClip clip { get { return _clip; } }
		public float length { get { return _clip.length; } }
	}

	public class Animation : Behaviour
	{
		private readonly List<AnimationState> states = new List<AnimationState>();

		public bool playAutomatically = true;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get { return states.Find(s => s._name == name); }
		}

		public bool isPlaying
		{
			get { return states.Exists(s => s.playing); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (dead(clip)) throw new NullReferenceException("Animation.AddClip: the clip " + newName + " is null");
			RemoveClip(newName);
			AnimationState s = new AnimationState();
			s._clip = clip;
			s._name = newName;
			s.wrapMode = wrapMode;
			states.Add(s);
		}

		public void RemoveClip(string clipName)
		{
			states.RemoveAll(s => s._name == clipName);
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) {
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states) s.playing = false;
			state.playing = true;
			state.time = 0f;
			return true;
		}

		/// <summary>
		/// fadeLength is ignored: the state switches at once and keeps its time if it was already
		/// playing, where Unity blends the weights over fadeLength.
		/// </summary>
		public void CrossFade(string animation, float fadeLength)
		{
			AnimationState state = this[animation];
			if (state == null) {
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return;
			}
			bool was = state.playing;
			foreach (AnimationState s in states) s.playing = false;
			state.playing = true;
			if (!was) state.time = 0f;
		}

		public void Stop()
		{
			foreach (AnimationState s in states) {
				s.playing = false;
				s.time = 0f;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		// Advances the playing states one frame and sends the clip events they pass.
		internal void tick(float dt)
		{
			foreach (AnimationState s in states.ToArray()) {
				if (!s.playing) continue;
				float before = s.time;
				float after = before + dt * s.speed;
				float len = s.length;
				fire(s, before, Math.Min(after, len));
				if (after < len) {
					s.time = after;
				} else if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) {
					s.time = len > 0f ? after % len : 0f;
					fire(s, -1f, s.time);
				} else if (s.wrapMode == WrapMode.ClampForever) {
					s.time = len;
				} else {
					s.playing = false;
					s.time = 0f;
				}
			}
		}

		private void fire(AnimationState s, float from, float to)
		{
			foreach (AnimationEvent e in s._clip.events.ToArray()) {
				if (e.time > from && e.time <= to && gameObject != null && !gameObject.destroyed) {
					Player.sendMessage(gameObject, e.functionName, null, false, e.messageOptions);
				}
			}
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			foreach (KeyValuePair<string, Texture> p in source.textures) textures[p.Key] = p.Value;
			foreach (KeyValuePair<string, Color> p in source.colors) colors[p.Key] = p.Value;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
	}

	public class MaterialPropertyBlock
	{
		internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void AddColor(string name, Color value) { colors[name] = value; }
		public void Clear() { colors.Clear(); }
	}

	public class Renderer : Component
	{
		public Material[] materials;
		public bool enabled = true;
		internal MaterialPropertyBlock propertyBlock;

		public Material material
		{
			// The stored material itself is returned; Unity's material getter first copies a
			// shared material, so that the renderer gets its own instance.
			get {
				if (materials == null || materials.Length == 0) {
					Material m = new Material();
					m.name = name;
					materials = new Material[] { m };
				}
				return materials[0];
			}
			set {
				if (materials == null || materials.Length == 0) materials = new Material[] { value };
				else materials[0] = value;
			}
		}

		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			propertyBlock = properties;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
	}

	public class Light : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 1f;

		public float aspect
		{
			// This is read-only and taken from the screen; in Unity, aspect can be set and
			// otherwise follows the camera's pixel rect.
			get { return (float)Screen.width / Screen.height; }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f;
			float ny = position.y / Screen.height * 2f - 1f;
			Transform t = transform;
			if (orthographic) {
				Vector3 o = t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize);
				return new Ray(o, t.forward);
			}
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 d = t.forward + t.right * (nx * tan * aspect) + t.up * (ny * tan);
			return new Ray(t.position, d);
		}
	}

	public class AudioListener : Behaviour
	{
	}

	// Plays for the clip's length; nothing is heard.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		private bool playing;
		private float startTime;

		public bool isPlaying
		{
			get {
				if (!playing) return false;
				if (loop) return true;
				float len = clip == null ? 0f : clip.length / Math.Max(Math.Abs(pitch), 0.01f);
				return Time.time - startTime < len;
			}
		}

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity);
		}

		// Hits the nearest enabled BoxCollider of an active object, in the box's own space.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool hit = false;
			foreach (GameObject go in Player.allObjects()) {
				if (!go.activeInHierarchy) continue;
				foreach (BoxCollider box in go.GetComponents<BoxCollider>()) {
					if (!box.enabled) continue;
					Transform t = box.transform;
					Vector3 o = t.InverseTransformPoint(ray.origin);
					Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
					Vector3 min = box.center - box.size * 0.5f, max = box.center + box.size * 0.5f;
					// tmin starts at 0, so a ray that starts inside a box hits it at distance 0;
					// Unity's raycast does not report colliders the ray starts inside.
					float tmin = 0f, tmax = float.PositiveInfinity;
					bool miss = false;
					for (int i = 0; i < 3 && !miss; i++) {
						if (Math.Abs(d[i]) < 1e-9f) {
							if (o[i] < min[i] || o[i] > max[i]) miss = true;
							continue;
						}
						float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
						tmin = Math.Max(tmin, Math.Min(t1, t2));
						tmax = Math.Min(tmax, Math.Max(t1, t2));
						if (tmin > tmax) miss = true;
					}
					if (miss) continue;
					Vector3 p = t.TransformPoint(o + d * tmin);
					float dist = Vector3.Distance(ray.origin, p);
					if (dist <= best) {
						best = dist;
						hit = true;
						// Only the collider is recorded; Unity also fills in point, normal and
						// distance.
						hitInfo._collider = box;
					}
				}
			}
			return hit;
		}
	}

	public class LightmapData
	{
		public Texture2D lightmapFar;
	}

	public class LightmapSettings : Object
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class AsyncOperation : YieldInstruction
	{
	}
}
