// Stand-ins for Unity's animation and audio, not rebuilt: they record what plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public float length = 1f;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The clip playing, or null.</summary>
		public string playing { get; private set; }

		public AnimationState this[string name] {
			get {
				AnimationState state;
				if (!states.TryGetValue(name, out state)) {
					state = new AnimationState { name = name, length = clip != null && clip.name == name ? clip.length : 1f };
					states[name] = state;
				}
				return state;
			}
		}

		/// <summary>
		/// Stays true until Stop, since nothing advances time here; in Unity it turns false once a
		/// non-looping clip ends.
		/// </summary>
		public bool isPlaying {
			get { return playing != null; }
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string name)
		{
			playing = name;
			this[name].time = 0f;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}
}
