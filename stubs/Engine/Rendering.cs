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
		/// <summary>
		/// This stub has no mesh to measure, so a plain Renderer, MeshRenderer included, gets a
		/// zero-size box at the transform's position, while Unity gives the world-space box of what
		/// it draws.
		/// </summary>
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
				// Only scale and position are applied, so a rotated sprite keeps an unrotated box
				// here, whereas Unity's bounds enclose the rotated sprite.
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
		public void SetInteger(string name, int value) { parameters[name] = value; }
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

		public void AddClip(AnimationClip clip, string newName) { clips.Add(new AnimationClip(newName, clip.length)); }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			AnimationClip c = clip != null && clip.name == animation ? clip : clips.FirstOrDefault(x => x.name == animation);
			return c != null;
		}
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

		public void Play()
		{
			if (clip != null) Host.Log("sound: " + clip.name + (loop ? " (loop)" : ""));
		}
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Host.Log("sound: " + clip.name); }
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Both do nothing in this stub; Unity starts and stops emission.
		/// </summary>
		public void Play(bool withChildren = true) { }
		public void Stop() { }
	}
}
