// Stands in for the Unity engine's animation, sound and particle components (Animation, AnimationState,
// AnimationClip, AudioSource, AudioClip, AudioListener, ParticleSystem). They keep their state and play
// nothing: whatever is asked "is it playing?" answers no, so wait loops end. A clip a part file names gets the state
// the engine gives a clip it plays from the start (enabled, weight 1, time 0), which a paused effect advances by hand.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Loop = 2
	}

	public enum AnimationCullingType
	{
		AlwaysAnimate = 0,
		BasedOnRenderers = 1
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		public string name { get; set; }
		public AnimationClip clip { get; set; }
		public bool enabled { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float time { get; set; }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		public float speed { get; set; } = 1f;
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_states = new List<AnimationState>();

		AnimationClip m_clip = new AnimationClip();

		/// <summary>The default clip; its art is missing, so a blank one. One a prefab's part names is among its states and
		/// plays from the start, as the engine plays it (playAutomatically): enabled, weight 1, time 0.</summary>
		public AnimationClip clip { get { return m_clip; } set { m_clip = value; AddClip(value, value.name); PlayAutomatically(); } }
		public AnimationCullingType cullingType { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool isPlaying { get { return false; } }

		public AnimationState this[string name] { get { return m_states.Find(s => s.name == name); } }

		public IEnumerator GetEnumerator() { return m_states.GetEnumerator(); }
		public int GetClipCount() { return m_states.Count; }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = new AnimationState();
			s.name = newName;
			s.clip = clip;
			m_states.Add(s);
		}

		public bool IsPlaying(string name) { return false; }
		public bool Play(string animation) { return this[animation] != null; }
		public AnimationState PlayQueued(string animation) { return this[animation]; }
		public void Stop() { }

		void PlayAutomatically()
		{
			AnimationState s = this[clip.name];
			if (s != null)
			{
				s.enabled = true;
				s.weight = 1f;
				s.time = 0f;
			}
		}

		internal override Component CloneFor(GameObject go)
		{
			Animation a = (Animation)base.CloneFor(go);
			a.m_states = new List<AnimationState>();
			foreach (AnimationState s in m_states)
			{
				a.AddClip(s.clip, s.name);
			}
			a.PlayAutomatically();
			return a;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float time { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get { return false; } }
		public void Play() { }
		public void Pause() { }
		public void Stop() { time = 0f; }
	}

	public class AudioListener : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
		public bool loop { get; set; } = true;
		public float playbackSpeed { get; set; } = 1f;
		public float time { get; set; }
		public bool isPlaying { get { return false; } }
		public void Play() { }
		public void Play(bool withChildren) { }
		public void Stop() { }
		public void Clear() { }
	}
}
