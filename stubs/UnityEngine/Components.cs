// Stand-in for the game engine's components and assets (GUI, animation, audio, physics parts,
// rendering): the members the scripts call, with placeholder art and no simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	/// <summary>A blank texture of a size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	/// <summary>
	/// Built here without a shader; Unity's Material constructors take a Shader or another
	/// Material.
	/// </summary>
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Vector2 pixelOffset;
		public Font font;
		public Material material = new Material();
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		/// <summary>The element's rectangle on screen: its position times the screen size, plus pixelInset.</summary>
		public Rect screenRect
		{
			get
			{
				Vector3 p = transform.position, s = transform.localScale;
				float w = Screen.width, h = Screen.height;
				return new Rect(p.x * w - s.x * w / 2 + pixelInset.x, p.y * h - s.y * h / 2 + pixelInset.y,
					pixelInset.width + s.x * w, pixelInset.height + s.y * h);
			}
		}

		public bool HitTest(Vector3 screenPosition) { return screenRect.Contains(screenPosition); }
	}

	public enum WrapMode { Default, Once, Loop }

	/// <summary>A clip of a length; a blank clip moves nothing.</summary>
	public class AnimationClip : Object
	{
		/// <summary>
		/// Settable here so the scenes can give blank clips a length; in Unity,
		/// AnimationClip.length is read-only.
		/// </summary>
		public float length { get; set; }
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
	}

	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers }

	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		AnimationState playing;
		double playedAt;
		public AnimationClip clip;
		public bool playAutomatically = true;
		public bool animatePhysics;
		public AnimationCullingType cullingType = AnimationCullingType.BasedOnRenderers;

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) states.Add(s = new AnimationState { name = newName });
			s.clip = clip;
		}

		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

		/// <summary>A clip plays for its length over its speed of scaled time.</summary>
		public bool isPlaying
		{
			get { return playing != null && (playing.clip.wrapMode == WrapMode.Loop || (Time.timeAsDouble - playedAt) * Math.Abs(playing.speed) < playing.clip.length); }
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null || s.clip == null) return false;
			if (s == playing && isPlaying) return true;
			playing = s;
			playedAt = Time.timeAsDouble;
			return true;
		}

		void Start()
		{
			if (clip != null && this[clip.name] == null) AddClip(clip, clip.name);
			if (playAutomatically) Play();
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Settable here, unlike Unity, where AudioClip.length is read-only; AudioSource.isPlaying
		/// in this stub relies on it.
		/// </summary>
		public float length { get; set; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	/// <summary>Each play is printed as one line: the host's speaker.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake;
		float offset;
		double startedAt;
		bool playing;

		public float time
		{
			get { return playing ? offset + (float)(Engine.realTime - startedAt) * pitch : offset; }
			set { offset = value; startedAt = Engine.realTime; }
		}

		public bool isPlaying { get { return playing && (loop || clip == null || time < clip.length); } }

		void Awake() { if (playOnAwake) Play(); }

		public void Play() { Play(0); }
		public void Play(ulong delay)
		{
			if (!playing) time = offset;
			playing = true;
			Engine.Print("[sound] " + Describe(clip) + (delay > 0 ? " after " + delay + " samples" : "") + " from " + offset.ToString("0.00") + " s");
		}
		public void Pause() { offset = time; playing = false; }
		public void Stop() { playing = false; offset = 0; }
		public void PlayOneShot(AudioClip oneShot) { Engine.Print("[sound] one shot " + Describe(oneShot)); }

		string Describe(AudioClip c)
		{
			return (c == null ? "(no clip)" : c.name) + " on " + name + " at volume " + volume.ToString("0.##") + ", pitch " + pitch.ToString("0.##") + (loop ? ", looping" : "");
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>No simulation: forces change the velocity and nothing moves by itself.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		/// <summary>
		/// This stub changes velocity at once, by the force over one fixed step, scaled by mass
		/// according to the mode. Unity applies added forces during the next physics step, so
		/// velocity read right after AddForce is still unchanged there.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float step = Time.fixedDeltaTime;
			switch (mode)
			{
				case ForceMode.Force: velocity = velocity + force * (step / mass); break;
				case ForceMode.Acceleration: velocity = velocity + force * step; break;
				case ForceMode.Impulse: velocity = velocity + force / mass; break;
				default: velocity = velocity + force; break;
			}
		}

		public void Sleep() { velocity = Vector3.zero; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Collision
	{
		public Collider collider;
	}

	/// <summary>A broken joint is destroyed (the host's Break does it).</summary>
	public class HingeJoint : Component
	{
		public float breakForce = float.PositiveInfinity;
		public float breakTorque = float.PositiveInfinity;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class TrailRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fov = 60f;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
