// Stand-in for the engine's renderers, animation, audio and particles (UnityEngine). Nothing is
// drawn or heard: each keeps the state the scripts set, sounds started print a line, and
// animators keep their parameters so that the host can show them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Bounds bounds { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			float w = rect.width / pixelsPerUnit, h = rect.height / pixelsPerUnit;
			return new Sprite
			{
				texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit,
				bounds = new Bounds(new Vector3((0.5f - pivot.x) * w, (0.5f - pivot.y) * h, 0), new Vector3(w, h, 0))
			};
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Vector3 s = transform.lossyScale;
				Vector3 size = Vector3.Scale(sprite.bounds.size, s);
				return new Bounds(transform.position + Vector3.Scale(sprite.bounds.center, s),
					new Vector3(System.Math.Abs(size.x), System.Math.Abs(size.y), 0));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AnimationClip : Object
	{
		public float length { get; private set; }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; private set; }
		public RuntimeAnimatorController(params AnimationClip[] clips) { animationClips = clips; }
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		internal Dictionary<string, object> parameters = new Dictionary<string, object>();
		internal string state = "";

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void Play(string stateName) { state = stateName; }

		/// <summary>The state played and the parameters that are set, for the host's show.</summary>
		public string Describe()
		{
			var parts = parameters.Where(p => !(p.Value is bool) || (bool)p.Value).Select(p => p.Value is bool ? p.Key : p.Key + "=" + p.Value);
			if (state != "") parts = new[] { "play " + state }.Concat(parts);
			return string.Join(",", parts);
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		internal List<AnimationClip> clips = new List<AnimationClip>();
		internal string playing = "";
		float endTime;

		public void AddClip(AnimationClip clip, string newName) { clips.Add(new AnimationClip(newName, clip.length)); }
		public bool isPlaying { get { return playing != "" && Time.time < endTime; } }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			AnimationClip c = clip != null && clip.name == animation ? clip : clips.FirstOrDefault(x => x.name == animation);
			if (c == null) return false;
			playing = animation;
			endTime = Time.time + c.length;
			return true;
		}
		public void Stop() { playing = ""; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		float endTime = -1f;

		public bool isPlaying { get { return clip != null && (loop ? endTime >= 0 : Time.time < endTime); } }
		public void Play()
		{
			if (clip == null) return;
			endTime = Time.time + clip.length;
			Host.Log("sound: " + clip.name + (loop ? " (loop)" : ""));
		}
		public void Stop() { endTime = -1f; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Host.Log("sound: " + clip.name); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play(bool withChildren = true) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}
}
