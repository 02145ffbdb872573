// Stand-in for the Unity engine: sound, animation and rendering. The speaker prints each sound
// played with the time; animations and materials only keep their state.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Sounds are logged with the time instead of played, animations only record one playing name,
	/// and materials keep set values in dictionaries.
	/// </summary>
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Empty here; Unity's stops the source playing.
		/// </summary>
		public void Stop() { }

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null) Debug.Log(Time.stamp + " sound " + clip.name);
		}
	}

	public enum PlayMode { StopAll }

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> _states;
		string _playing;

		public AnimationState this[string name]
		{
			get
			{
				if (_states == null) _states = new Dictionary<string, AnimationState>();
				if (!_states.ContainsKey(name)) _states[name] = new AnimationState();
				return _states[name];
			}
		}

		public void Play(string animation, PlayMode mode) { _playing = animation; }

		public void CrossFade(string animation) { _playing = animation; }

		public void Stop() { _playing = null; }

		public bool IsPlaying(string name) { return _playing == name; }
	}

	public class Material
	{
		Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();

		public void SetColor(string propertyName, Color color) { _colors[propertyName] = color; }

		public Color GetColor(string propertyName) { return _colors[propertyName]; }

		public void SetTextureOffset(string propertyName, Vector2 offset) { _offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName) { return _offsets[propertyName]; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] _materials;

		public Material[] materials { get { return _materials ?? (_materials = new[] { new Material() }); } }

		public Material material { get { return materials[0]; } }
	}

	public class MeshRenderer : Renderer
	{
	}
}
